/*
 * Shows a popup that offers stars for watching a rewarded video. ViewInit builds the prefab and
 * binds its labels and two buttons. ViewOpen fills the labels and subscribes to the video result,
 * and ViewClose unsubscribes. A reward, accepted only if this popup started the ad, waits a
 * second, sends the raised star total as an event and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsUIViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{
	public TipsUIViewModule(){
	}

	private GameObject m_gameObject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	private UILabel titleLabel;
	private UILabel numLabel;
	private GameObject videoBtn;
	private GameObject closeBtn;
	public GameObject Self{
		get{
			return m_gameObject;
		}
	}
	GameDataModule GetGameDataModule{
		get{
			return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
		}
	}

	//销毁界面隔离资源
	public void ViewDestory()
	{}
	//初始化界面隔离资源
	public GameObject ViewInit()
	{
		m_gameObject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UITipsUIView")) as GameObject;
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
		titleLabel = m_gameobjectDic["TitleLabel"].GetComponent<UILabel>();
		numLabel = m_gameobjectDic["NumLabel"].GetComponent<UILabel>();
		videoBtn = m_gameobjectDic["ViewVideo"];
		closeBtn = m_gameobjectDic["CloseButton"];
		UIEventListener.Get(videoBtn).onClick = OnClickVideoBtn;
		UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
		return m_gameObject;
	}
	
	public string GetName(){
		return ViewNames.TipsUI;
	}
	//打开界面
	public void ViewOpen()
	{
		titleLabel.text = LanguageManager.GetInfoByID(22);
		// The 100 shown here matches the amount added in YieldDoVideoReward.
		numLabel.text = 100.ToString();
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo,OnVideoBack);
	}

	//关闭界面
	public void ViewClose()
	{
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.OnViewVideo,OnVideoBack);
	}
	//注册事件
	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem){
		// Routes language changes to OperateEvent, which passes them to the empty
		// OnLanguageChange.
		eventSystem.EventRegister((int)EventNameList.e_LanguageTypeChange, this);
	}
	//执行事件
	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		// Events that arrive before ViewInit are dropped.
		if (m_gameObject == null) {
			return;
		}
		switch (eventObject.m_eventId)
		{
		case (int)EventNameList.e_LanguageTypeChange:
			LanguageType currType = (LanguageType)eventObject.m_eventObject;
			OnLanguageChange(currType);
			break;
		default :break;
		}
	}
	private void OnClickVideoBtn(GameObject obj)
	{
		if (IronSourceEvents.Instance.isReadyVideoAd ())
		{
			isVideo = true;
			IronSourceEvents.Instance.showVideoAD();
			UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo);
			UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold);

		}
		else
		{
			Debug.Log("loading video ......");
			ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
		}
	}

	/// <summary>
	/// Set only when this popup started the ad, because OnViewVideo is shared with the theme
	/// screen.
	/// </summary>
	private bool isVideo;

	void OnVideoBack(object v){
		if (v == null || !isVideo) { return; }
		VideoCallBack callBack = (VideoCallBack)v;
		if (callBack == VideoCallBack.Reward)
		{
			isVideo = false;
			DoVideoReward();
		}
	}

	void DoVideoReward()
	{

		//记录播放数据
		UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo_Succs);
		UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold_complete);		
		// Runs through KEngine's coroutine helper, since this class is not a MonoBehaviour and
		// cannot start coroutines itself.
		KEngine.KAsync.Start().Coroutine(YieldDoVideoReward());
	}

	IEnumerator YieldDoVideoReward()
	{
		// 广告播放完成后等待1秒显示奖励
		yield return new WaitForSeconds(1);
		// For example, 250 stars gives 350 in the event payload. LocalDatabase is not written
		// here.
		int _starCount = LocalDatabase.StarCount + 100;
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(26,_starCount));
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
	}

	private void OnClickCloseBtn(GameObject obj)
	{
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
	}


	public void OnLanguageChange(LanguageType languageType)
	{
		
	}
}
