/*
 * Runs a locked-role screen that either offers a next-day unlock button or counts down until it
 * can. ViewInit instantiates the prefab and caches child objects by name. ViewOpen then branches
 * on the game data module: it wires the matching button, and in the waiting case it starts a
 * half-second polling coroutine that calls ViewOpen again once the remaining time reaches zero.
 * Both ViewOpen and the language-change event refresh the two localized labels. ViewInit must run
 * before the other methods, because they all use the cached fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RoleLockViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// This is the event id registered in RegisterEvents, and OperateEvent casts its payload to
    /// LanguageType.
    /// </summary>
    private const int LanguageChangeEventId = 24;
    /// <summary>
    /// This event id is distributed with a null payload when the unlock button is clicked.
    /// </summary>
    private const int PurchaseGiftEventId = 19;

    public GameObject m_gameObject = null;
    private GameObject m_roleView = null;
    private GameObject m_role = null;
    private GameObject m_roleLockLabel = null;
    private GameObject m_roleUnLockButton = null;
    public GameObject m_returnButton = null;

    private UILabel m_roleLockButtonLabel = null;
    private UILabel m_waitGiftLabel = null;

    private GameObject m_wordback;//文字背景

    public RoleLockViewModule()
    {
    }

    /// <summary>
    /// The module is looked up again on each access instead of being cached.
    /// </summary>
    private GameDataModule GetGameDataModule
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIRoleLockUIView"));
        // The Dictionary indexer throws KeyNotFoundException if the prefab lacks any of these
        // exact child names.
        Dictionary<string, GameObject> dicCollectObj = ViewTools.collectAllGameObjects(m_gameObject);
        m_roleView = dicCollectObj["RoleView"];
        m_role = dicCollectObj["target"];
        m_roleLockLabel = dicCollectObj["RoleLockLabel"];
        m_roleUnLockButton = dicCollectObj["RoleLockButton"];
        m_roleLockButtonLabel = dicCollectObj["RoleLockButtonLabel"].GetComponent<UILabel>();
        m_wordback = dicCollectObj["wordback"];
        m_returnButton = dicCollectObj["ReturnButton"];
        m_waitGiftLabel = dicCollectObj["RoleLockLabel1"].GetComponent<UILabel>();
        return m_gameObject;
    }

    public void ViewOpen()
    {
        ActiveRole(true);
        UILabel lockLabel = m_roleLockLabel.GetComponent<UILabel>();
        // When true, only the unlock button shows. Otherwise the return button, text background
        // and countdown show, and polling begins.
        if (GetGameDataModule.IsNextDay())
        {
            m_roleUnLockButton.SetActive(true);
            m_returnButton.SetActive(false);
            UIEventListener.Get(m_roleUnLockButton).onClick = OnClickUnlockButton;
            m_wordback.SetActive(false);
        }
        else
        {
            m_roleUnLockButton.SetActive(false);
            m_returnButton.SetActive(true);
            UIEventListener.Get(m_returnButton).onClick = OnClickReturnButton;
            m_wordback.SetActive(true);
            RestText();
            // The coroutine is registered under the ROLELOCKVIEWMODULE slot so that ViewClose can
            // remove it by that type.
            ZS_CorController.CoroutineInit(ZS_CoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
        OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
    }

    public void ViewClose()
    {
        // Removing the coroutine stops Wait from calling ViewOpen after the view has closed.
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.ROLELOCKVIEWMODULE);
    }

    public string GetName()
    {
        return ViewNames.ROLELOCK;
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister(LanguageChangeEventId, this);
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Events that arrive before ViewInit are ignored, since the cached objects are still null.
        if (m_gameObject == null)
        {
            return;
        }

        switch (eventObject.m_eventId)
        {
            case LanguageChangeEventId:
                LanguageType type = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(type);
                break;
        }
    }
    private void ActiveRole(bool active)
    {
        if (active)
        {
            TweenRotation tween = m_role.GetComponent<TweenRotation>();
            tween.PlayForward();
        }
        m_roleView.SetActive(active);

    }

    /// <summary>
    /// Each tick refreshes the label and then schedules a fresh Wait rather than looping. Once the
    /// span is at or below zero, it calls ViewOpen, which checks IsNextDay again and restarts the
    /// countdown if that is still false.
    /// </summary>
    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        TimeSpan _timespan = RestText();
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            ViewOpen();
        }
        else
        {
            ZS_CorController.CoroutineInit(ZS_CoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
    }

    /// <summary>
    /// Only the hours, minutes and seconds are shown, so a span of 1 day, 2 h, 3 min and 4 s
    /// displays as 02:03:04.
    /// </summary>
    private TimeSpan RestText()
    {
        TimeSpan ts = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetNextDayTimeSpan();
        m_roleLockLabel.GetComponent<UILabel>().text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        return ts;
    }

    public void OnClickReturnButton(GameObject obj)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.ROLELOCK);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }

    public void OnClickUnlockButton(GameObject obj)
    {
        // The view closes before PullNextDay is set and the event is sent.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.ROLELOCK);
        GetGameDataModule.PullNextDay = true;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(PurchaseGiftEventId, null));
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Get_NextDay_Gift);
    }

    private void SetWaitGiftLabel()
    {
        // The null check covers calls made before ViewInit has cached the label.
        if (m_waitGiftLabel != null)
        {
            m_waitGiftLabel.text = LanguageManager.GetInfoByID(3);
        }
    }

    private void SetRoleLockButtonLabel()
    {
        if (m_roleLockButtonLabel != null)
        {
            m_roleLockButtonLabel.text = LanguageManager.GetInfoByID(4);
        }
    }

    /// <summary>
    /// Both texts come from LanguageManager by fixed ids, ids 3 and 4.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetWaitGiftLabel();
        SetRoleLockButtonLabel();
    }
}
