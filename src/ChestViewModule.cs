/*
 * Runs the chest reward popup: a chest drops in, the player taps it to reveal a reward, and may
 * watch a rewarded video ad for more. DeployReward must supply the Chest_Reward row before any tap
 * or video callback, since both read data_reward. ViewOpen resets the rewarded-video count and
 * subscribes to the OnViewVideo trigger. Each rewarded callback raises videoTimes, pays
 * rewardType/rewardValue and replays the drop. A tap pays nothing itself but reveals the first
 * reward pair while videoTimes is 0 and the second pair afterwards, and the alreadyAward and
 * alreadyViewVideo flags stop repeated taps from repeating a reveal or an ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Set once an ad is shown and cleared by CheckViewVideo only when another ad is loaded, so
    /// while no ad is ready further video taps do nothing.
    /// </summary>
    private bool alreadyViewVideo;
    /// <summary>
    /// Limits OnClick_RewarGold to one reveal per drop; CheckViewVideo clears it when the chest
    /// drops again.
    /// </summary>
    private bool alreadyAward;
    /// <summary>
    /// Records whether OnViewVideo is subscribed, so a second open without a close does not add the
    /// listener twice and ViewClose removes it only when it was added.
    /// </summary>
    private bool isAddViewVideo;
    /// <summary>
    /// Rewarded videos completed since ViewOpen: 0 makes a tap reveal the first reward pair, 1
    /// selects the first-video branch in YieldDoVideoReward, and higher values take the other
    /// branch.
    /// </summary>
    private int videoTimes;
    private LocalModels.Bean.Chest_Reward data_reward;
    private UILabel lbl_Award;
    private UISprite pic_Award;
    private UIButton btn_Yes;
    private UIButton btn_Close;
    private GameObject Group_Btn;
    private GameObject Group_RoleView;
    private GameObject Group_Role;
    private GameObject Group_Item;
    private GameObject Group_First;
    private GameObject Group_Second;
    private GameObject Effect_Chest;
    private Transform group_Target;
    private Transform role;
    private Animator ani_Chest;
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    public string GetName()
    {
        return ViewNames.Chest;
    }

    public void ViewDestory()
    {
    }
    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate<GameObject>(LoadController.Load<GameObject>("GamePrefab/UIView/UIChestUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        btn_Yes = m_gameobjectDic["btn_Yes"].GetComponent<UIButton>();
        btn_Yes.onClick.Add(new EventDelegate(OnClick_ViewVideo));
        lbl_Award = m_gameobjectDic["lbl_Award"].GetComponent<UILabel>();
        pic_Award = m_gameobjectDic["pic_Award"].GetComponent<UISprite>();

        btn_Close = m_gameobjectDic["btn_Close"].GetComponent<UIButton>();
        btn_Close.onClick.Add(new EventDelegate(OnClickClose));

        m_gameobjectDic["btn_ChestFirst"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));
        m_gameobjectDic["btn_ChestSecond"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));

        m_gameobjectDic["btn_Yes"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickReward_Yes));
        m_gameobjectDic["btn_No"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickReward_No));

        ani_Chest = m_gameobjectDic["Group_Chest"].GetComponent<Animator>();

        Group_First = m_gameobjectDic["Group_First"];
        Group_Second = m_gameobjectDic["Group_Second"];
        Group_Role = m_gameobjectDic["Group_Role"];
        Group_RoleView = m_gameobjectDic["Group_RoleView"];
        Group_Item = m_gameobjectDic["Group_Item"];
        Group_Btn = m_gameobjectDic["Group_Btn"];
        Effect_Chest = m_gameobjectDic["Effect_Chest"];
        group_Target = m_gameobjectDic["group_Target"].transform;

        return m_gameobject;
    }
    public void ViewOpen()
    {
        bool isFirst = true;
        videoTimes = 0;
        if (!isAddViewVideo)
        { 
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }


        // With isFirst true this reads "stored FirstChest equals true" with false as the default,
        // so on a fresh install GetBool returns false and the close button stays hidden until
        // YieldDoVideoReward has stored the flag.
        btn_Close.gameObject.SetActive(ModulePrefs.GetBool("FirstChest", (bool)!isFirst) == isFirst);
        CheckViewVideo();

        // Every open starts on the first chest panel with the result groups hidden, whatever the
        // previous open left showing.
        Group_First.SetActive(true);
        Group_Second.SetActive(false);
        Group_Btn.SetActive(false);
        Group_RoleView.SetActive(false);
        Group_Role.SetActive(false);
        Group_Item.SetActive(false);
    }

    /// <summary>
    /// Readies the chest for a new tap: re-arms the ad only if one is loaded, always re-arms the
    /// reveal, rewinds the tweens the reveal played, and replays the drop animation with its sound.
    /// </summary>
    void CheckViewVideo()
    {
        bool isReady = false;
        isReady = IronSourceEvents.Instance.isReadyVideoAd();

        if (isReady)
        {
            alreadyViewVideo = false;
        }

        alreadyAward = false;

        // Puts the scale and alpha tweens played during the reveal back at their start, so the
        // replayed drop shows the chest as it first looked.
        ani_Chest.GetComponent<TweenScale>().ResetToBeginning(false);
        ani_Chest.GetComponent<TweenAlpha>().ResetToBeginning(false);

        ani_Chest.Play("Drop");
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/chest_sound",1);
    }

    void OnViewVideo(object mValue)
    {
        // Only the Reward callback pays; null or any other VideoCallBack value is ignored.
        if (mValue == null)
            return;

        VideoCallBack mCallBack = (VideoCallBack)mValue;

        if (mCallBack == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }
    void DoVideoReward()
    {
        videoTimes++;
        // Runs the reward steps as a coroutine so the one-second wait in YieldDoVideoReward does
        // not block the caller.
        KEngine.KAsync.Start().Coroutine(YieldDoVideoReward());
    }

    IEnumerator YieldDoVideoReward()
    {
        // The first video also closes the view, runs the ending, switches to Group_Second and logs
        // the first-set events; every later video only closes and logs the second-set events.
        if (videoTimes == 1)
        {
            OnClickClose();
            Group_First.SetActive(false);
            Group_Second.SetActive(true);
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucichenggong);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicichenggong);
        }
        else
        {
            OnClickClose();
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucichenggong2);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicichenggong2);
        }
        // Both branches pay the first reward pair here; the second pair is only ever shown by a
        // tap, never paid in this method.
        ViewTools.DoAward((AwardType)(data_reward.rewardType), data_reward.rewardValue);
        yield return new WaitForSeconds(1);
        // After one second FirstChest is stored, the close button is shown and the chest drops
        // again through CheckViewVideo.
        ModulePrefs.SetBool("FirstChest", true);

        btn_Close.gameObject.SetActive(true);
        CheckViewVideo();
    }

    /// <summary>
    /// Shows an ad only when none was shown since the last re-arm and the SDK reports one loaded;
    /// if not, alreadyViewVideo stays false so callers can tell no ad started.
    /// </summary>
    void DoViewVideo()
    {
        if (alreadyViewVideo)
            return;

        bool isReady = IronSourceEvents.Instance.isReadyVideoAd();
        if (isReady)
        {
            IronSourceEvents.Instance.showVideoAD();
            alreadyViewVideo = true;
        }
    }

    /// <summary>
    /// Must be called before any tap or video callback, since both read data_reward.
    /// </summary>
    public void DeployReward(LocalModels.Bean.Chest_Reward mReward)
    {
        data_reward = mReward;
    }

    public void ViewClose()
    {
        // Drops the subscription made in ViewOpen so later video callbacks no longer reach this
        // view.
        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    //获得奖励
    void OnClickReward_Yes()
    {
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucilingqu);
        UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicilingqu);

        // btn_Yes also has OnClick_ViewVideo as a listener, added first; when that call has shown
        // an ad, alreadyViewVideo is set and this call shows no second one.
        OnClick_ViewVideo();
    }

    //放弃奖励
    void OnClickReward_No()
    {
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucifangqi);
        UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicifangqi);

        // Declining ends the same way as the close button: the view closes and the ending runs.
        OnClickClose();
    }

    void OnClickClose()
    {
        // Each caller of this method also triggers DoOver with GameType.ENDING, so closing the
        // chest this way also ends the level.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        ModuleManager.GetGameController.DoOver(GameType.ENDING);
    }

    void OnClick_RewarGold()
    {
        AwardType mAwardType;
        int mValue;
        // A second tap on either chest button before the next drop is ignored.
        if (alreadyAward)
            return;

        alreadyAward = true;
        // The close button stays hidden during the reveal until YieldDoVideoReward or the next
        // ViewOpen shows it.
        btn_Close.gameObject.SetActive(false);
        // With no rewarded video yet the tap reveals rewardType/rewardValue; after one or more
        // videos it reveals rewardType2/rewardValue2.
        if (videoTimes == 0)
        {
            mAwardType = (AwardType)(data_reward.rewardType);
            mValue = data_reward.rewardValue;
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucidianji);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicidianji);
        }
        else
        {
            mAwardType = (AwardType)(data_reward.rewardType2);
            mValue = data_reward.rewardValue2;
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucidianji2);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicidianji2);
        }

        // Timeline: at once the effect and the Open animation start; 0.5 s later the chest tweens
        // play and the reward is shown; another 0.5 s later the button row appears and the effect
        // hides.
        KEngine.KAsync.Start()
            .Then(() =>
            {
                Effect_Chest.SetActive(true);

                ani_Chest.Play("Open");
            })
            .WaitForSeconds(0.5f).Then(() =>
            {
                ExtendTools.TweenScalePlay(ani_Chest.transform, true);
                ExtendTools.TweenAlphaPlay(ani_Chest.transform, true);

                if (mAwardType == AwardType.Skin)
                {
                    // The previous model goes back to the pool before a new one is spawned, so
                    // repeated reveals keep a single role under group_Target.
                    if (role != null)
                    {
                        PoolManager.instance.poolSkin.Despwan(role);

                        role = null;
                    }

                    // The reward value doubles as the Gift_Sheet1 row id whose RoleModelName picks
                    // the model, which is then parented at the origin, scaled by 200 and turned
                    // 180 degrees about Y.
                    role = PoolManager.instance.poolSkin.DoSpawn(ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(mValue).RoleModelName, mValue);
                    role.parent = group_Target;
                    role.localPosition = Vector3.zero;
                    role.localScale = new Vector3(200, 200, 200);
                    role.localEulerAngles = new Vector3(0, 180, 0);

                    Group_RoleView.SetActive(true);
                    Group_Role.SetActive(true);
                    ExtendTools.TweenScalePlay(Group_Role.transform, true);
                }
                else
                {
                    Group_Item.SetActive(true);
                    ExtendTools.TweenScalePlay(Group_Item.transform, true);
                    pic_Award.spriteName = ViewTools.AwardIcon(mAwardType);
                    // A value of 50, for example, shows "X 50" beside the icon for its award type.
                    lbl_Award.text = string.Format("X {0}",mValue);
                }
            }).WaitForSeconds(0.5f).Then(() =>
            {
                Group_Btn.SetActive(true);
                Effect_Chest.SetActive(false);
            });

        // The chest panels are hidden as soon as the sequence is scheduled, not after its delays.
        Group_First.SetActive(false);
        Group_Second.SetActive(false);
    }

    void OnClick_ViewVideo()
    {
        // Only when an ad actually started are the buttons and the shown reward hidden while it
        // plays; without a loaded ad the screen is left as it is.
        DoViewVideo();
        if (!alreadyViewVideo)
            return;
        Group_Btn.SetActive(false);
        Group_RoleView.SetActive(false);
        Group_Role.SetActive(false);
        Group_Item.SetActive(false);
    }

    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
