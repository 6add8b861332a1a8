/*
 * Builds the warning and tips overlay from a prefab and drives its parts: pooled text tips and
 * ladder tips, a tutorial board whose continue button appears after a delay, a fatigue panel with
 * video and buy buttons, and a loading blocker with a timeout. ViewInit must run first, because
 * every other method reads the fields it fills from the prefab's named children. The fatigue panel
 * subscribes to the video event when opened and unsubscribes when closed, so a closed video grants
 * fatigue and shuts the panel. The loading blocker uses one coroutine slot, and starting or
 * cancelling it always stops the previous timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;
using KEngine;

public class WarningViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	private Transform Group_NormalTxtTips;

	private GameObject m_Board_1;
	private GameObject m_Board_2;
	private UILabel lbl_Tutorial_1;
	private UILabel lbl_Tutorial_2;
	private UIButton btn_TutorialStep;

	private GameObject Group_Fatigue;
	private GameObject Group_Fatigue_Full;
	private GameObject Group_Fatigue_NotFull;
	private GameObject Group_Fatigue_Empty;
	private UILabel lbl_FatigueTime;
	private UILabel lbl_FatigueTime_Empty;
	private UILabel lbl_Fatigue_Video;
	private UILabel lbl_Fatigue_Buy;
	private UIButton btn_closeFatigue;
	private UIButton btn_Fatigue_Video;
    private UIButton btn_Fatigue_Buy;

    //公共界面等待
    private GameObject group_Loading;
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private TweenElement te_NormalTxt;
    private TweenElement te_NormalTxt_Effect;

    Action<bool> ladder_TaskStep_CallBack = null;
  

    /// <summary>
    /// Guards the OnViewVideo subscription so repeated opens add the listener only once.
    /// </summary>
    private bool isAddViewVideo=false;

    private bool isClickRespawn = false;
    //没有视频观看时不显示复活图标
    private bool canViewVideo = false;

    /// <summary>
    /// Seconds left before the loading blocker gives up; OnLoadingView sets it to 4.
    /// </summary>
    private int m_LoadingTime;

    public string GetName()
	{
		return ViewNames.WarningViewModule;
	}

	public void ViewDestory()
	{  
	}

	/// <summary>
	/// Instantiates the prefab and looks up each part by its object name in the collected
	/// dictionary; a missing name throws, and button callbacks are wired here once.
	/// </summary>
	public GameObject ViewInit()
	{
         
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIWarningUIView"));
        //收集指定层级的GO
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        Group_NormalTxtTips = m_gameobjectDic["Group_NormalTxtTips"].transform;

        Group_Fatigue = m_gameobjectDic["Group_Fatigue"];
        Group_Fatigue_Full = m_gameobjectDic["Group_Fatigue_Full"];
        Group_Fatigue_NotFull = m_gameobjectDic["Group_Fatigue_NotFull"];
        Group_Fatigue_Empty = m_gameobjectDic["Group_Fatigue_Empty"];
        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();
        lbl_FatigueTime_Empty = m_gameobjectDic["lbl_FatigueTime_Empty"].GetComponent<UILabel>();
        lbl_Fatigue_Video = m_gameobjectDic["lbl_Fatigue_Video"].GetComponent<UILabel>();
        lbl_Fatigue_Buy = m_gameobjectDic["lbl_Fatigue_Buy"].GetComponent<UILabel>();
        btn_closeFatigue = m_gameobjectDic["btn_closeFatigue"].GetComponent<UIButton>();
        btn_closeFatigue.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClick_closeFatigue)));
        btn_Fatigue_Video = m_gameobjectDic["btn_Fatigue_Video"].GetComponent<UIButton>();
        btn_Fatigue_Video.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClick_Fatigue_Video)));
        btn_Fatigue_Buy = m_gameobjectDic["btn_Fatigue_Buy"].GetComponent<UIButton>();
        btn_Fatigue_Buy.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClick_Fatigue_Buy)));

        m_Board_1 = m_gameobjectDic["m_Board_1"];
        m_Board_2 = m_gameobjectDic["m_Board_2"];
        lbl_Tutorial_1 = m_gameobjectDic["lbl_Tutorial_1"].GetComponent<UILabel>();
        lbl_Tutorial_2 = m_gameobjectDic["lbl_Tutorial_2"].GetComponent<UILabel>();
        btn_TutorialStep = m_gameobjectDic["btn_TutorialStep"].GetComponent<UIButton>();
        btn_TutorialStep.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClick_TaskStep)));

        group_Loading = m_gameobjectDic["Group_Loading"];

        return m_gameobject;
    }

    /// <summary>
    /// 开始梯子界面
    /// </summary>
    /// <param name="mLadder">Ladder.</param>
    /// <param name="mFrom">From.</param>
    /// <param name="mTo">To.</param>
    /// <param name="mFieldResources">Field resources.</param>
    public void TipsStartLadder(Ladder_Ladder mLadder,Vector3 mFrom,Vector3 mTo,string mFieldResources)
    {
       
        // Both points are world positions, so the tip is moved to each in turn to read its local
        // position under the parent for the tween. It is left at mFrom, where the tween starts.
        // ladderName must parse as an integer language id.
        Transform mUITipsBase = PoolManager.instance.poolEffect.DoSpawnNew(mFieldResources, m_gameobject.transform, 5f);

        mUITipsBase.Find("pic_Ladder_Icon").GetComponent<UILabel>().text = mLadder.icon_lv;
        mUITipsBase.Find("pic_Ladder_IconBG").GetComponent<UISprite>().spriteName = mLadder.icon;
        mUITipsBase.Find("lbl_LadderName").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(int.Parse(mLadder.ladderName));

        TweenPosition tweenPosition = mUITipsBase.GetComponent<TweenPosition>();
        mUITipsBase.position = mTo;
        tweenPosition.to = mUITipsBase.localPosition;
        mUITipsBase.position = mFrom;
        tweenPosition.from = mUITipsBase.localPosition;
        TweenElement tweenElement = null;
        ViewTools.PlayTweenElement(tweenElement, mUITipsBase, TweentriggerType._onRefresh);
    }

	public Transform Tips_NormalTxt(string mInfo,bool mAutoClose=true)
	{
		Transform mUITipsBase = null;
		if (mAutoClose) {
			// The third argument is 5 when auto-closing and 0 otherwise; both branches spawn the
			// same prefab.
			mUITipsBase = PoolManager.instance.poolEffect.DoSpawnNew ("UIEffect_UI_TxtTips", Group_NormalTxtTips, 5f);
		} else {
			mUITipsBase = PoolManager.instance.poolEffect.DoSpawnNew ("UIEffect_UI_TxtTips", Group_NormalTxtTips, 0);
		}
		mUITipsBase.Find ("lbl_Txt").GetComponent<UILabel> ().text = mInfo;

        // The element returned by PlayTweenElement is stored and passed back on the next call, so
        // tips reuse it.
        te_NormalTxt= ViewTools.PlayTweenElement(te_NormalTxt,mUITipsBase, TweentriggerType._onRefresh);
		return mUITipsBase;
	}

	public Transform UIEffect_TxtTips_Effect1(string mInfo)
	{
        Transform mUITipsBase =  PoolManager.instance.poolEffect.DoSpawnNew ("UIEffect_UI_TxtTips_Effect1", Group_NormalTxtTips, 0);
		mUITipsBase.Find ("lbl_Txt").GetComponent<UILabel> ().text = mInfo;

	
        te_NormalTxt_Effect = ViewTools.PlayTweenElement(te_NormalTxt_Effect, mUITipsBase, TweentriggerType._onRefresh);
		return mUITipsBase;
	}

	/// <summary>
	/// mBoard 1 or 2 picks a board; any other value shows no board but still stores the callback
	/// and hides the button. For example, with mCanClickDelay 2 the continue button stays hidden
	/// for two seconds, then reappears.
	/// </summary>
	public void Ladder_TaskStep(string mField, int mBoard, float mCanClickDelay, Action<bool> callBack)
	{
		ladder_TaskStep_CallBack = callBack;

		if (mBoard == 1) {
			m_Board_1.SetActive (true);
			lbl_Tutorial_1.text = mField;
		} else if (mBoard == 2) {
			m_Board_2.SetActive (true);
			lbl_Tutorial_2.text = mField;
		}
		btn_TutorialStep.gameObject.SetActive (false);
		KAsync.Start ()
			.WaitForSeconds (mCanClickDelay)
			.Then (() => {
				btn_TutorialStep.gameObject.SetActive (true);
			});
	}

	/// <summary>
	/// Reports true to the stored callback, then hides the button and both boards regardless of
	/// which one was shown.
	/// </summary>
	public void OnClick_TaskStep()
	{
		if (ladder_TaskStep_CallBack != null) {
			ladder_TaskStep_CallBack (true);
		}
		btn_TutorialStep.gameObject.SetActive (false);
		m_Board_1.SetActive (false);
		m_Board_2.SetActive (false);
	}

	/// <summary>
	/// The open, close, event and language hooks are empty; behaviour is reached through the public
	/// methods and button callbacks instead.
	/// </summary>
	public void ViewOpen()
	{
	}

	public void ViewClose()
	{
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
	}

	public void OnLanguageChange()
	{
	}

	public void OnLanguageChange(LanguageType languageType)
	{
	}

	/// <summary>
	/// Shows exactly one of three states. FatiguePoint at or above MaxFatiguePoint shows Full, 0
	/// shows Empty, and any other value, including a negative one, shows NotFull.
	/// </summary>
	public void DoOpenFatigue()
	{
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
		Group_Fatigue.SetActive (true);
		Group_Fatigue_Full.SetActive (false);
		Group_Fatigue_NotFull.SetActive (false);
		Group_Fatigue_Empty.SetActive (false);
		if (ModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint) {
			Group_Fatigue_Full.SetActive (true);
		} else {
			if (ModuleManager.GetGameDataModule ().FatiguePoint != 0) {
				Group_Fatigue_NotFull.SetActive (true);
			} else {
                //没有视频观看时不显示复活图标
                DeployVideoBtn();

                Group_Fatigue_Empty.SetActive (true);
			}
		}

    }

    /// <summary>
    /// 没有视频观看时不显示复活图标
    /// </summary>
    void DeployVideoBtn()
    {
        var mShowVideo = false;
        mShowVideo = IronSourceEvents.Instance.isReadyVideoAd();
        canViewVideo = mShowVideo;
    }

    /// <summary>
    /// Only a Close result grants the reward; null and other results are ignored.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        if (mValue == null)
            return;

        VideoCallBack mCallBack = (VideoCallBack)mValue;
        if (mCallBack == VideoCallBack.Close)
        {
            DoVideoReward();
        }
    }

    /// <summary>
    /// Passes FatiguePoint_VideoReward to DoConsumption for the fatigue currency, then closes the
    /// panel, which also drops the video listener.
    /// </summary>
    private void DoVideoReward()
    {
        ViewTools.DoConsumption (GameDefine.FatiguePoint_VideoReward, CurrencyType.fatiguePoint);
        OnClick_closeFatigue ();
    }

	/// <summary>
	/// Unsubscribes only if DoOpenFatigue subscribed, keeping the flag and the listener in step.
	/// </summary>
	private void OnClick_closeFatigue()
	{
        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        Group_Fatigue.SetActive (false);
	}

	private void OnClick_Fatigue_Video()
	{
        // When ShowConnectTips returns true, the click stops here and no ad is requested.
        if (ViewTools.ShowConnectTips()){
            return;
        }

        var mShowVideo = IronSourceEvents.Instance.isReadyVideoAd();

        // If no ad is ready the click does nothing; otherwise the RESPAWN_TIME coroutine is
        // stopped before the ad is shown.
        if (mShowVideo)
        {
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
            IronSourceEvents.Instance.showVideoAD();
        }
	}

	private void OnClick_Fatigue_Buy()
	{
        
        ModuleManager.GetShopDataModule().BuyItem(51);
		
	}

    public void OnLoadingView()
    {
        if (group_Loading != null)
        {
            // Stopping the old timer first means a repeat call restarts the full countdown instead
            // of running two timers.
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.OnLoadingView);
            m_LoadingTime = 4;
            group_Loading.gameObject.SetActive(true);
             ZS_CorController.CoroutineInit(ZS_CoroutineType.OnLoadingView, YieldCancellLoadingView());
        }
    }

       /// <summary>
    /// 屏蔽界面等待超时取消屏蔽
    /// </summary>
    /// <returns></returns>
    IEnumerator YieldCancellLoadingView()
    {
        // Counts 4, 3, 2, 1 down to 0 with a one-second wait each time, so the prompt appears
        // about four seconds after the last OnLoadingView.
        while (m_LoadingTime > 0)
        {
            m_LoadingTime--;
            yield return new WaitForSeconds(1f);
        }
        ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1190));
        // The timeout path reuses CancellLoadingView, so the blocker is hidden the same way as a
        // manual cancel.
        CancellLoadingView();
    }

    public void CancellLoadingView()
    {
        if (group_Loading != null)
        {
            // Removing the coroutine on a manual cancel prevents the timeout prompt from appearing
            // later.
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.OnLoadingView);
            group_Loading.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives the world position of the tips group, for placing other effects at the text tips.
    /// </summary>
    public Vector3 GetNormalTxtPos()
    {
        return Group_NormalTxtTips.transform.position;
    }
}
