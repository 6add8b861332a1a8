/*
 * Shows a popup that grants a prop in return for watching a video ad. Show opens the view, fills
 * its texts through RefreshMenu and then stores the callback. ViewOpen subscribes to the
 * OnViewVideo trigger and pauses the player, and ViewClose undoes both. The video button starts an
 * ad, and OnViewVideo_Box receives its result; on a reward it adds the prop and swaps to btn_Full.
 * Closing through btn_Full reports true to the callback, and the close button reports false.
 */
using UnityEngine;

public class CustomspassVideoViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	public GameObject UIRoot;

	private System.Collections.Generic.Dictionary<string, GameObject> UIObjDic;

	public GameObject closeBtn;

	public UILabel title;

	public UILabel desLabel;

	public UISprite icon;

	public UILabel addStarLabel;

	public GameObject videoBtn;

	public GameObject btn_Full;

	public UILabel lbl_tool_num;

	private bool isViewVideo;

	public int needGold;

	public string umeng;

	public PropsDataModule.PropType PType;

	public System.Action<bool> callBack;

	public static void Show(string title, string desc, string spriteName, int goldNum = 0, System.Action<bool> callBack = null, PropsDataModule.PropType PType = PropsDataModule.PropType.NONE)
	{
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.CustomspassUI_Video);
		CustomspassVideoViewModule viewModule = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<CustomspassVideoViewModule>(ViewNames.CustomspassUI_Video);
		viewModule.RefreshMenu(title, desc, spriteName, goldNum, PType);
		viewModule.callBack = callBack;
	}

	public string GetName()
	{
		return ViewNames.CustomspassUI_Video;
	}

	public GameObject ViewInit()
	{
		GameObject initRoot = (this.UIRoot = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UICustomspassUI_VideoView")));
		UIObjDic = ViewTools.collectAllGameObjects(initRoot);
		closeBtn = UIObjDic["btn_Close"];
		title = UIObjDic["Title"].GetComponent<UILabel>();
		desLabel = UIObjDic["lbl_desc"].GetComponent<UILabel>();
		icon = UIObjDic["icon_1"].GetComponent<UISprite>();
		addStarLabel = UIObjDic["lbl_NumLabel_Money"].GetComponent<UILabel>();
		videoBtn = UIObjDic["btn_BuyB"];
		btn_Full = UIObjDic["btn_Full"];
		UIEventListener.Get(videoBtn.gameObject).onClick = OnClickvideoBtn;
		UIEventListener.Get(btn_Full.gameObject).onClick = delegate(GameObject obj)
		{
			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
			if (callBack != null)
			{
				callBack(obj: true);
			}
		};
		UIEventListener.Get(closeBtn.gameObject).onClick = delegate(GameObject obj)
		{
			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
			if (callBack != null)
			{
				callBack(obj: false);
			}
		};
		lbl_tool_num = UIObjDic["lbl_tool_num"].GetComponent<UILabel>();
		return initRoot;
	}

	public void ViewOpen()
	{
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
		// The reward label is fixed at +500 here; the needGold value set in RefreshMenu is not
		// used for it.
		addStarLabel.text = "+" + 500;
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);
		// ShowOk leaves btn_Full showing, so each open restores the video button first.
		btn_Full.SetActive(false);
		videoBtn.SetActive(true);
	}

	public void ViewClose()
	{
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);
	}

	public void RefreshMenu(string title, string desc, string spriteName, int goldNum, PropsDataModule.PropType PType)
	{
		this.title.text = title;
		desLabel.text = desc;
		icon.spriteName = spriteName;
		// The icon is resized to the atlas sprite's own pixel size, so different sprites keep
		// their proportions.
		int width = icon.GetAtlasSprite().width;
		int height = icon.GetAtlasSprite().height;
		icon.width = width;
		icon.height = height;
		needGold = goldNum;
		// The analytics tag is the enum's integer written as text; for example, a PropType with
		// value 3 gives "3".
		umeng = ((int)PType).ToString();
		this.PType = PType;
		lbl_tool_num.text = "x" + ViewTools.GetAddPropOnVideo(PType);
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
	}

	public void OnLanguageChange(LanguageType languageType)
	{
	}

	private void OnClickvideoBtn(GameObject obj)
	{
		// isViewVideo blocks repeat clicks until a result arrives. If no ad is ready, the click
		// does nothing and the flag stays false.
		if (!isViewVideo)
		{
			if (IronSourceEvents.Instance.isReadyVideoAd())
			{
				isViewVideo = true;
				UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_TOOLS, umeng);
				IronSourceEvents.Instance.showVideoAD();
			}
		}
	}

	private void OnViewVideo_Box(object mValue)
	{
		if (mValue == null)
		{
			return;
		}
		VideoCallBack videoCallBack = (VideoCallBack)mValue;
		if (videoCallBack == VideoCallBack.Reward)
		{
			DoReward();
		}
		// Any non-null result, rewarded or not, lets the button start another ad.
		isViewVideo = false;
	}

	private void DoReward()
	{
		// Grants the same amount shown in lbl_tool_num; for example, "x2" passes 2.
		PropsDataModule.GetInstance.SetPropCount(PType, ViewTools.GetAddPropOnVideo(PType));
		ShowOk();
	}

	private void ShowOk()
	{
		desLabel.text = LanguageManager.GetInfoByID(1244);
		btn_Full.SetActive(true);
		videoBtn.SetActive(false);
	}

	public void ViewDestory()
	{
	}
}
