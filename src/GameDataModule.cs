/*
 * Keeps the game's per-run state (distance, box and gold counts, the running score, effect flags)
 * and the values saved across sessions in PlayerPrefs and ModulePrefs (diamonds, stars, unlocked
 * roles, high scores, play counters, ad, respawn and VIP settings). Setting Distance, BoxCount or
 * GoldCount recomputes the score in updateAllCount, which then broadcasts it through
 * EventDispatcher and ZS_EVENT_MANAGER. The constructor subscribes to the time-refresh and
 * share-success events. The time event sets today, and the daily share reward depends on it.
 * RegisterEvents subscribes to event ids 6, 7, 8 and 21, which OperateEvent routes to the count
 * and star setters. Static helpers keep counters, unlock flags and once-per-day markers under
 * fixed preference keys.
 */
using LocalModels;
using LocalModels.Bean;
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Each member's ToString() is used as a ModulePrefs key by IsNewDay_T and SetNewData_T, so
/// renaming a member switches to a new key and loses its stored day.
/// </summary>
public enum NewDay
{
    DayIAP,
    DayIAP_Fiexd,

    DayIAP_First,
    DayIAP_Second,
    DayIAP_Third,

    DayIAP_Month,
}
/// <summary>
/// GetName returns DataNames.GAME. RegisterEvents and OperateEvent are the event hooks used through
/// ZS_EVENT_MANAGER.
/// </summary>
public class GameDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    ///距离
    private float _distance = 0;
    /// <summary>
    /// Per-run counts. They are not persisted, and writing them through their properties recomputes
    /// the score.
    /// </summary>
    private int m_boxCount = 0;
    private int m_goldCount = 0;
    private string myName;
    private int turnTableTimes;
    public int MainUIState;
    private int m_openViewModuleNeedMinBoardCount = 5;
    /// <summary>
    /// Reference point for the day index. OnRefreshTime stores the whole days elapsed since this
    /// date in today.
    /// </summary>
    private DateTime _time = new DateTime(1970, 1, 1);
    public int roleLvl = 1;

    public GameDataModule()
    {
        // videoRespawnTimes is static, so every construction resets it to 99. It is both the
        // default stored respawn count and the value ClearVideoRespawnTimes restores.
        videoRespawnTimes = 99;
        // Cached so updateAllCount can use the rate without a prefs read on every score update.
        // SetDis_Rate keeps the cache and the stored value together.
        Dis_Rate = GetDis_Rate();
        // Seeds the "old" values with the current ones, so any UI that compares old and current
        // shows no change until ChangeDiamond or SetStarCount runs.
        OldDiamonCount = GetDiamond();
        OldStarCount = LocalDatabase.StarCount;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, new EventDispatcher.EventHandler(OnRefreshTime));
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc, new EventDispatcher.EventHandler(e_ShareSucc));
    }

    private void OnRefreshTime(object mNow)
    {
        // The payload must be a boxed DateTime, otherwise the cast throws. For example, a time 36
        // hours after the reference gives 1 day, and times before the reference are clamped to 0.
        DateTime now = (DateTime)mNow;
        int days = (now - _time).Days;
        if (days <= 0)
        {
            days = 0;
        }
        today = days;
    }

    private void e_ShareSucc(object mValue)
    {
        // The analytics event is sent for every share. The reward part only runs when
        // CanShareReward allows it.
        UmengUtils.m_builder.SendMessageByID(GAEventType.fenxiangchenggong);
        if (CanShareReward())
        {
            // Passes 10 Diamonds to ViewTools.DoConsumption, then fires the effect event.
            ViewTools.DoConsumption(10, CurrencyType.Diamonds, null, 0);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShareSucc_Effect, null);
        }
        // The share day is recorded whether or not a reward was given, so a second share on the
        // same day finds ShareDay == today and gets nothing.
        SetShareDay(today);
    }

    public string MyName
    {
        get
        {
            // Reads from prefs on every access. SetMyName writes only to prefs, so the field is
            // just the last value read here.
            myName = ModulePrefs.GetString("Prefs_MyName", string.Empty);
            return myName;
        }
    }
    public void SetMyName(string mName)
    {
        ModulePrefs.SetString("Prefs_MyName", mName);
    }
    public float Distance
    {
        get { return _distance; }
        set
        {
            // 这里比较特殊
            _distance = value;
            // Recomputes AllCount on every distance change. OperateEvent's reset writes _distance
            // directly, skipping this recompute.
            updateAllCount();
        }
    }
    public int GoldCount
    {
        get { return m_goldCount; }
        set 
        {
            // 这里比较特殊
            m_goldCount = value;
            updateAllCount();
        }
    }
    //次日禮包
    public int NextDayGiftState
    {
        // Stored in PlayerPrefs rather than ModulePrefs, so it lives under a separate store from
        // the ModulePrefs keys in this class.
        set { PlayerPrefs.SetInt("NextDayGiftState", value); }
        get { return PlayerPrefs.GetInt("NextDayGiftState", 0); }
    }
    //设置星星数量
    public void SetStarCount(int count)
    {
        // The previous count is captured before the overwrite, so OldStarCount always trails the
        // value being set by one change. OnRefreshStar carries the new count.
        OldStarCount = LocalDatabase.StarCount;
        LocalDatabase.StarCount = count;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshStar, count);
    }


    private int _continueLowScoreNum = 0;   //记录当局游戏连续低分数的次数
    //疲劳度
    private int fatiguePoint;
    public int FatiguePoint { get { return 10; } }

    public bool SetFatiguePoint(int mValue)
    {
        return true;
    }

    //===============================角色
    public void SaveUnlockId(int id)
    {
        // Appends "_id" to an underscore-separated list whose default is "2". Duplicates are not
        // checked, so saving 5 twice gives "2_5_5".
        string str = PlayerPrefs.GetString("RoleUnlockIds", "2") + "_" + id;
        PlayerPrefs.SetString("RoleUnlockIds", str);
    }
    //已解锁角色id
    public List<int> GetRoleUnlockIdList
    {
        get
        {
            List<int> intlist = new List<int>();

            //字符串分解解析出角色
            string str = PlayerPrefs.GetString("RoleUnlockIds", "2");
            string[] strs = str.Split('_');
            for (int i = 0; i < strs.Length; i++)
            {
                // int.Parse throws on any non-numeric piece, for example from an empty segment.
                intlist.Add(int.Parse(strs[i]));
            }
            return intlist;
        }
    }
    //未解锁角色id
    public List<int> RoleLockIds
    {
        get
        {
            List<int> intlist = GetRoleUnlockIdList;
            List<int> newList = new List<int>();
            // Checks ids 2 through the Gift_Sheet1 row count inclusive, so ids below 2 are never
            // reported as locked. For example, with 4 rows and "2_4" unlocked, the result is [3].
            for (int i = 2; i <= GetRoleCount(); i++)
            {
                if (!intlist.Contains(i))
                {
                    newList.Add(i);
                }
            }
            return newList;
        }
    }
    //最后显示角色ID
    public int LastPlayRoleId
    {
        set { PlayerPrefs.SetInt("LastPlayRoleId", value); }
        get { return PlayerPrefs.GetInt("LastPlayRoleId", 1); }
    }
    //god总数
    public int GetRoleCount()
    {
        // The role total is the number of Gift_Sheet1 rows, and RoleLockIds treats ids as running
        // up to this count.
        return ZS_Entity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetAllElements().Count;
    }
    //通过id获取数据
    public Gift_Sheet1 GetGiftDataById(int id)
    {
        return ZS_Entity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(id);
    }

    //砖块数量
    public int BoxCount
    {
        get { return m_boxCount; }
        set
        {
            // 这里比较特殊
            m_boxCount = value;
            updateAllCount();
        }
    }

    //平台数量
    public int BoardCount
    {
        get { return PlayerPrefs.GetInt("BoardCount", 0); }
        set
        {
            // The setter only stores the given value and does not increment it. Each set also
            // sends a Play_Game analytics event carrying the new value.
            PlayerPrefs.SetInt("BoardCount", value);

            //============================友盟 每玩一个平台发送一次事件
            UmengUtils.m_builder.SendMessageByID(GAEventType.Play_Game, value.ToString());
            //============================
        }

    }


    /// <summary>
    /// Stays -1 until the first OnRefreshTime event, and CanShareReward refuses while it is -1.
    /// </summary>
    public int today = -1;

    private int shareDay = 0;

    public int ShareDay
    {
        get
        {
            shareDay = ModulePrefs.GetInt("field_ShareDay", 0);
            return shareDay;
        }
    }
    public void SetShareDay(int mValue)
    {
        ModulePrefs.SetInt("field_ShareDay", mValue);
    }

    public bool CanShareReward()
    {
        // All three must hold: local time is available, the stored share day differs from today,
        // and today has been set.
        return
            LocalTime.HaveLocal &&
            ShareDay != today && today != -1;
    }

    /// <summary>
    /// saveCount is the base score seen at the last update. doubleCount is the extra score
    /// accumulated while double score is on.
    /// </summary>
    private float m_allcount = 0;
    private float saveCount;   //记录
    private float doubleCount;
    public float playerPosition_Y;
    public float AllCount
    {
        get
        {
            return m_allcount;
        }
    }
    /// <summary>
    /// Must be called at the start of a run, otherwise the bonus and the last base score carry over
    /// into the next run's AllCount.
    /// </summary>
    public void InitDoubleCount()
    {
        saveCount = 0;
        doubleCount = 0;
    }
    public void updateAllCount()
    {

        if (PlayerController.instance != null)
        {
            playerPosition_Y = PlayerController.instance.transform.position.y;
        }

        // The base score is Distance / 3 * Dis_Rate, and the bonus added here is the one
        // accumulated before this call. Trace with rate 1 and double score on: distance 30 gives
        // base 10 and AllCount 10+0=10, after which doubleCount becomes 10. Distance 60 then gives
        // base 20 and AllCount 20+10=30, after which doubleCount becomes 20. The doubled part
        // therefore shows up one update late.
        m_allcount = Distance / 3 * Dis_Rate + doubleCount;

        if (IsDoubleScore)
        {
            // Only the growth in base since the last update is doubled. Updates that come from
            // BoxCount or GoldCount without a distance change add nothing.
            doubleCount += Distance / 3 * Dis_Rate - saveCount;
        }
        saveCount = Distance / 3 * Dis_Rate;

        //得分发生变化后判断经典模式下、魔法粒子应该显示为什么颜色
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(5, null));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_UpdateAllCount, m_allcount);
    }



    /// <summary>
    /// Static, so the pending id is shared by every instance. -1 is the default before
    /// SetRoleReadyToUnlockID is called.
    /// </summary>
    public static int roleReadyToUnlockID = -1;
    public int RoleReadyToUnlockID
    {
        get { return roleReadyToUnlockID; }
    }
    public void SetRoleReadyToUnlockID(int mID)
    {
        roleReadyToUnlockID = mID;
    }

    public void ShowAd()
    {
        // Checks run in order: ads must not be removed, then a pending respawn-video flag is
        // consumed and skips this one chance.
        if (!IsShowRemoveAD())
            return;
        if (isRespawnVideo)
        {
            isRespawnVideo = false;
            return;
        }

        int tempTimes = tempBoardCount;
        // When a current IAP element exists, its settings decide. It needs isInterail, at least
        // adStart games played and a nonzero adFrame (which also avoids modulo by zero). Then
        // tempBoardCount must be a multiple of adFrame, so adFrame 3 shows at counts 3, 6, 9.
        IAPElement iap = ShopDataModule.GetCurIapElement();
        if (iap != null)
        {
            if (!iap.isInterail)
            {
                return;
            }
            int playTimes = GetGameTimes();
            if (playTimes < iap.adStart)
            {
                return;
            }
            if (iap.adFrame == 0)
            {
                return;
            }
            if (tempTimes % iap.adFrame == 0)
            {
                ShowADRightNow();
            }
        }
        else
        {
            // Without an IAP element, the last digit of tempBoardCount is matched against three
            // GameDefine slots. BoardCount below ShowAD_BoardCount picks the first set, otherwise
            // the second. For example, count 23 matches a slot of 3.
            if (BoardCount < GameDefine.ShowAD_BoardCount)
            {
                if (tempTimes % 10 == GameDefine.ShowAD_1_1 || tempTimes % 10 == GameDefine.ShowAD_1_2 || tempTimes % 10 == GameDefine.ShowAD_1_3)
                    ShowADRightNow();
            }
            else
            {
                if (tempTimes % 10 == GameDefine.ShowAD_2_1 || tempTimes % 10 == GameDefine.ShowAD_2_2 || tempTimes % 10 == GameDefine.ShowAD_2_3)
                    ShowADRightNow();
            }
        }
    }
    private void ShowADRightNow()
    {
        Debug.LogError("TODO:这里应该SHowAd.");
    }
    //======================================皮肤使用状态
    private bool isEquipShield = false;
    public bool IsEquipShield
    {
        get { return isEquipShield; }
    }

    public void SetIsEquipShield(bool mValue)
    {
        // Shield, double gold and double score raise refresh events when set. Safe cannon and
        // spring only store the flag, so listeners are not told about those two.
        isEquipShield = mValue;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_IsEquipShield, mValue);
    }

    private bool isDoubleGold = false;
    public bool IsDoubleGold
    {
        get { return isDoubleGold; }
    }

    public void SetIsDoubleGold(bool mValue)
    {
        isDoubleGold = mValue;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleGold, isDoubleGold);
    }

    private bool isSafeCannon = false;
    public bool IsSafeCannon
    {
        get { return isSafeCannon; }
    }

    public void SetIsSafeCannon(bool mValue)
    {
        isSafeCannon = mValue;
    }

    private bool isDoubleScore = false;
    public bool IsDoubleScore
    {
        get { return isDoubleScore; }
    }

    public void SetIsDoubleScore(bool mValue)
    {
        // The flag is read on every updateAllCount call, so turning it on mid-run only doubles
        // distance gained from then on.
        isDoubleScore = mValue;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleScore, isDoubleScore);

    }

    private bool isSpring = false;
    public bool IsSpring
    {
        get { return isSpring; }
    }
    public void SetIsSpring(bool mValue)
    {
        isSpring = mValue;
    }


    public string GetName()
    {
        return DataNames.GAME;
    }
    /// <summary>
    /// 读取历史得分
    /// </summary>
    /// <returns></returns>
    public int HistoryScore()
    {
        // Stored under "HistoryScore" and written by SaveHistoryScore. It is separate from the
        // "MaxScore_hn" value that SetMaxScore keeps.
        return PlayerPrefs.GetInt("HistoryScore", 0);
    }
    /// <summary>
    /// 获取游戏中得的最高历史分数
    /// </summary>
    /// <returns></returns>
    public int GetMaxScore()
    {
        return PlayerPrefs.GetInt("MaxScore_hn", 0);
    }
    public bool isMaxScore;
    public void SetMaxScore(int ss)
    {
        // Writes only on a strictly higher score. isMaxScore is only ever set to true in this
        // class, and nothing here sets it back to false.
        int max = GetMaxScore();

        if (max < ss)
        {
            isMaxScore = true;
            PlayerPrefs.SetInt("MaxScore_hn", ss);
            //============================友盟 发送事件
            UmengUtils.m_builder.SendMessageByID(GAEventType.Play_HighScore, ss.ToString());
            //============================
        }
    }

    public bool IsFirstGame()
    {
        // Also true after ResetHistoryscore, or while every run has scored 0.
        return HistoryScore() ==0;
    }

    /// <summary>
    /// 保存游戏过程中产生的新的历史最高分
    /// </summary>
    public bool SaveHistoryScore()
    {
        bool isRecord = false;   //如果打破自己游戏得分纪录，返回true
        int old = PlayerPrefs.GetInt("HistoryScore", 0);
        // AllCount is truncated before comparing, so 12.9 counts as 12, and an equal score is not
        // a record.
        if (old < (int)AllCount)
        {
            PlayerPrefs.SetInt("HistoryScore", (int)AllCount);
            isRecord = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshHistoryScore, (int)AllCount);
        }

        //判断连续低分数
        if (Distance < getConfigData().limite_score)
        {
            _continueLowScoreNum++;
        }
        else
        {
            _continueLowScoreNum = 0;
        }

        return isRecord;
    }
    public bool SaveHistoryScore_Test()
    {
        bool isRecord = false;   //如果打破自己游戏得分纪录，返回true
        int old = PlayerPrefs.GetInt("HistoryScore", 0);
        // Uses the ladder module's instantScore plus one as the score, in place of AllCount.
        int new_HS = ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore + 1;
        if (old < new_HS)
        {
            PlayerPrefs.SetInt("HistoryScore", new_HS);
            isRecord = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshHistoryScore, new_HS);
        }

        //判断连续低分数
        if (Distance < getConfigData().limite_score)
        {
            _continueLowScoreNum++;
        }
        else
        {
            _continueLowScoreNum = 0;
        }

        return isRecord;
    }
    public void ResetHistoryscore()
    {
        PlayerPrefs.SetInt("HistoryScore", 0);
    }
    public bool isReadSimpleWave()
    {
        // Returns true once when the streak reaches continue_time and resets the counter, so a
        // further true needs a full new streak. For example, with continue_time 3, the third low
        // run in a row gives true.
        if (_continueLowScoreNum >= getConfigData().continue_time)
        {
            _continueLowScoreNum = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 逻辑事件系统
    /// </summary>
    /// <param name="eventSystem"> 事件管理模块</param>
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        // These ids must match the cases in OperateEvent. An id registered here without a case
        // falls through to the default case and does nothing.
        eventSystem.EventRegister(6, this);
        eventSystem.EventRegister(7, this);
        eventSystem.EventRegister(8, this);
        eventSystem.EventRegister(21, this);
    }

    /// <summary>
    /// 事件响应执行
    /// </summary>
    /// <param name="eventObject">传递消息</param>
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case 6:

                // _distance is cleared without a recompute, then each count setter recomputes with
                // distance 0. AllCount ends equal to doubleCount, which only InitDoubleCount
                // clears.
                _distance = 0;
                BoxCount = 0;
                GoldCount = 0;
                break;
            case 7:
                // Payloads for 7, 8 and 21 must be boxed ints, otherwise the cast throws.
                int boxCount = (int)eventObject.m_eventObject;
                this.BoxCount = boxCount;

                break;
            case 8:
                int goldCount = (int)eventObject.m_eventObject;
                this.GoldCount = goldCount;
                break;
            case 21:
                int starCount = (int)eventObject.m_eventObject;
                SetStarCount(starCount);
                break;
            default:
                break;
        }
    }

    public Cannon_config getConfigData()
    {
        // Cannon settings always come from config row id 1.
        return ZS_Entity<LocalModelManager>.GetEntity().GetCannon_configModelInstance().GetElementById(1);
    }


    //时间礼包
    public int CurrentPackageID
    {
        get { return PlayerPrefs.GetInt("CurrentPackageID", 1); }
        set { PlayerPrefs.SetInt("CurrentPackageID", value); }
    }
    //时间礼包间隔
    public int PackageTimeInterval
    {
        get
        {
            // The interval is in minutes, because callers pass it to AddMinutes, and it comes from
            // the row of CurrentPackageID.
            return ZS_Entity<LocalModelManager>.GetEntity().GetTimegift_TimeModelInstance().GetElementById(CurrentPackageID).Time;
        }
    }
    //判断是否可以显示时间小奖励礼包
    public bool IsCanPackage()
    {
        bool CanPackage = false;

        // The package becomes available once the last login time plus the interval has been
        // reached, that is, when the span for now and that time is zero or negative.
        DateTime lastTime = ModuleManager.GetExcelDataModule().GetLastLoginTime().AddMinutes(PackageTimeInterval);

        TimeSpan pt = DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, lastTime);
        if (pt <= TimeSpan.Zero)
        {
            CanPackage = true;
        }
        return CanPackage;
    }


    //判断时间小奖励礼包是否已经购买完
    public bool IsFinishPackage()
    {

        bool IsFinish = false;
        // Assumes package ids run from 1 to the table's row count. With 5 rows, CurrentPackageID 6
        // means the sequence is finished.
        if (CurrentPackageID > ZS_Entity<LocalModelManager>.GetEntity().GetTimegift_TimeModelInstance().GetAllElements().Count)
            IsFinish = true;

        return IsFinish;
    }

    //时间小奖励礼包到时间差
    public TimeSpan GetPackageTimeSpan()
    {
        DateTime lastTime = ModuleManager.GetExcelDataModule().GetLastLoginTime().AddMinutes(PackageTimeInterval);
        return DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, lastTime);
    }
    public System.DateTime GetFirstLoginTime()
    {
        // The first call with nothing stored saves the current time, so "first login" means the
        // first time this method ran. The value is re-read so the same string path is used either
        // way.
        string value = PlayerPrefs.GetString("FirstLoginTime");
        if (value == string.Empty)
        {
            PlayerPrefs.SetString("FirstLoginTime", DateTimeTool.DateTimeToString(DateTimeTool.NowTime));
        }

        value = PlayerPrefs.GetString("FirstLoginTime");
        return DateTimeTool.StringToDateTime(value);
    }
    //判断是否是第二天
    public bool IsNextDay()
    {
        bool isNextDay = false;
        // Counts a fixed 24 hours from the stored first time, not the next calendar day.
        DateTime lastTime = GetFirstLoginTime().AddHours(24);
        TimeSpan pt = DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, lastTime);
        if (pt <= TimeSpan.Zero)
        {
            isNextDay = true;
        }
        return isNextDay;
    }
    //第二天到时间差
    public TimeSpan GetNextDayTimeSpan()
    {
        DateTime lastTime = GetFirstLoginTime().AddHours(24);
        return DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, lastTime);
    }

    //拉次日礼包
    public bool PullNextDay
    {
        // Booleans are stored as 0 or 1, and a missing key reads as false.
        set { PlayerPrefs.SetInt("PullNextDay", value == false ? 0 : 1); }
        get
        {
            return PlayerPrefs.GetInt("PullNextDay", 0) == 0 ? false : true;
        }
    }

    //是否五星评价
    public bool IsRated
    {
        set { PlayerPrefs.SetInt("IsRated", value == false ? 0 : 1); }
        get
        {
            return PlayerPrefs.GetInt("IsRated", 0) == 0 ? false : true;
        }
    }




    //当前星星数是否有可解锁的角色
    public bool IsHaveUnlocked()
    {
        // RoleLockIds rebuilds its list from prefs on every access, including each loop check and
        // index. The loop returns as soon as a locked role's NeedStar fits the current star count.
        for (int i = 0; i < RoleLockIds.Count; i++)
        {
            Gift_Sheet1 mData = GetGiftDataById(RoleLockIds[i]);
            if (mData.NeedStar <= LocalDatabase.StarCount)
            {
                return true;
            }
        }
        return false;
    }


    //查找第一个满足条件的角色
    public int FirstCanUnlockId()
    {
        for (int i = 0; i < RoleLockIds.Count; i++)
        {
            Gift_Sheet1 mData = GetGiftDataById(RoleLockIds[i]);
            if (mData.NeedStar <= LocalDatabase.StarCount)
            {
                return mData.ID;
            }
        }
        // 0 means no locked role is affordable, and it is outside the ids RoleLockIds reports.
        return 0;
    }






    public bool IsShare
    {
        set { PlayerPrefs.SetInt("IsShare", value == false ? 0 : 1); }
        get
        {
            return PlayerPrefs.GetInt("IsShare", 0) == 0 ? false : true;
        }
    }






    //砖块数据模块
    public BoxDataModule BoxDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }


    const string Key_Diamond = "Diamond";
    const int DefaultValue_Diamond = 0;
    /// <summary>
    /// Snapshots taken before a change, so views can animate from the old value to the new one.
    /// </summary>
    public int OldDiamonCount = 0;   //打开结算面板之前的数量
    public int OldStarCount = 0;   //打开商店之前的数量
    public int GetDiamond()
    {
        return ModulePrefs.GetInt(Key_Diamond, DefaultValue_Diamond);
    }
    public void ChangeDiamond(int val)
    {
        // Negative values spend diamonds, and the total is clamped at 0. For example, 5 + (-8)
        // stores 0, and Refresh_diamond carries 0.
        OldDiamonCount = GetDiamond();
        int diamond = GetDiamond();
        diamond += val;
        if (diamond < 0)
        {
            diamond = 0;
        }
        ModulePrefs.SetInt(Key_Diamond, diamond);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_diamond, diamond);
    }


    /// <summary>
    /// ShowAd takes the modulo of this counter to pick which board changes show an ad.
    /// </summary>
    public int tempBoardCount = 0;   //当前平台切换执行次数，这是切换平台都会变


    public bool isRespawn = false;

    /// <summary>
    /// Consumed and reset by ShowAd, which skips exactly one ad chance after a respawn video.
    /// </summary>
    public bool isRespawnVideo = false;


    //主题数据模块
    public ThemeDataModule ThemeDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ThemeDataModule>(DataNames.Theme);
        }
    }




    public static bool IsShowRemoveAD()
    {
        // Returns true while ads are still shown, meaning RemovedID was never set to 1 by
        // RemoveADSucess.
        return ModulePrefs.GetInt("RemovedID", 0) == 0;
    }

    public void RemoveADSucess()
    {
        // Persists the removal, then notifies listeners and tears down the banner at once.
        ModulePrefs.SetInt("RemovedID", 1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RemoveADSucess, 1);
        ADBannerManager.Instance.DestoryBannerRightNow();
    }


    //增加插屏广告的次数【成功看完广告，成功取消广告】
    public static void AddAD_interailTimes()
    {
        // Static counter in ModulePrefs that grows by one per call and is read back through
        // GetAD_interailTimes.
        int times = GetAD_interailTimes();
        ModulePrefs.SetInt("AD_Interail_Times", times + 1);
    }

    public static bool isCanShowBanner;

    //获取显示广告的次数
    public static int GetAD_interailTimes()
    {
        return ModulePrefs.GetInt("AD_Interail_Times", 0);
    }

    public bool IsSliderEffect()
    {
        TipsUIViewModule mTipsViewModule = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<TipsUIViewModule>(ViewNames.TipsUI);
        // The slider effect is off while the tips view exists and is active. A view with no Self
        // counts as hidden.
        if (mTipsViewModule.Self!=null&&mTipsViewModule.Self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    #region  记录功能是否已经解锁
    public static bool IsUnlockMainBtn_One()  //四个按钮只要其中一个被解锁即表示这四个功能解锁
    {
        // view_Options can never satisfy this, because IsUnlockMainBtn returns false for it
        // unconditionally.
        return IsUnlockMainBtn(GameStartViewModule.ViewState.view_Role) ||
            IsUnlockMainBtn(GameStartViewModule.ViewState.view_Store) ||
            IsUnlockMainBtn(GameStartViewModule.ViewState.view_Theme) ||
            IsUnlockMainBtn(GameStartViewModule.ViewState.view_Options);
    }
    //是否解锁过【键盘主菜单按钮】
    public static bool IsUnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        if (vs == GameStartViewModule.ViewState.view_Options)
            return false;
        // Key is "btn_" plus the enum member name, so renaming a ViewState member loses its stored
        // unlock.
        return ModulePrefs.GetInt("btn_" + vs.ToString(), 0) == 1;
    }
    public static void UnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        ModulePrefs.SetInt("btn_" + vs.ToString(), 1);

        // Unlocking the store also calls ShopDataModule.OnResume.
        if (vs == GameStartViewModule.ViewState.view_Store)
        {
            ShopDataModule.OnResume();
        }
    }


    //游戏场数
    public static int GetGameTimes()
    {
        return ModulePrefs.GetInt("Main_Game_", 0);
    }
    public static void SetGameTimes()
    {
        // Bumps the main play count and reports the new total to CheckPlayTimes, then bumps the
        // separate IAP play count.
        int times = GetGameTimes() + 1;
        ModulePrefs.SetInt("Main_Game_", times);
        CheckPlayTimes(times);

        ModulePrefs.SetInt("Main_Game_Iap_", GetGameTimes_Iap() + 1);
    }
    public static int GetGameTimes_Iap()
    {
        return ModulePrefs.GetInt("Main_Game_Iap_", 0);
    }

    public static void CheckPlayTimes(float pt)
    {

        // The int count arrives as a float. Small whole numbers compare exactly, so only totals of
        // 3, 5, 6 and 100 send their one-time events.
        if (pt == 3)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_3);
        }
        else if (pt == 5)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_5);
        }
        else if (pt == 6)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_6);
        }
        else if (pt == 100)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_100);
        }
    }

    //砖块柱
    public static bool IsUnlockBoxColumn()
    {
        // Stored as 0 or 1. UnlockBoxColumn is the only writer here, and nothing in this class
        // clears it.
        return ModulePrefs.GetInt("Main_Game_BoxColumn", 0) == 1;
    }
    public static void UnlockBoxColumn()
    {
        ModulePrefs.SetInt("Main_Game_BoxColumn", 1);
    }


    //排行榜是否解锁
    public static bool IsUnlockGameLadder()
    {
        return true;
    }
    public static void UnlockGameLadder()
    {
        ModulePrefs.SetInt("Main_Game_Ladder", 1);
    }
    #endregion

    ///////////////////////////////////////////////////////////////////
    #region  视频复活
    public static int videoRespawnTimes;
    public static bool IsCanVideoRespawn()
    {
        // A limit of 0 means unlimited respawns. Otherwise the stored remaining count must be
        // above 0, and a missing key defaults to the limit, 99 after construction.
        if (videoRespawnTimes == 0)
            return true;

        return ModulePrefs.GetInt("VideoRespawn_", videoRespawnTimes) > 0;
    }
    public static void VideoRespawnOnce()  //视频复活使用过一次
    {
        if (videoRespawnTimes == 0)
            return;

        // Decrements but never below 0, and writes the key even when it was missing, fixing the
        // count from then on.
        int times = ModulePrefs.GetInt("VideoRespawn_", videoRespawnTimes);
        if (times > 0)
            times--;
        ModulePrefs.SetInt("VideoRespawn_", times);
    }
    public static void ClearVideoRespawnTimes()  //视频复活次数恢复
    {
        // Restores the remaining count to the current limit.
        ModulePrefs.SetInt("VideoRespawn_", videoRespawnTimes);
    }
    #endregion


    //每日更改记录
    public static bool IsNewDay_T(NewDay nd)
    {
        // The day stamp is "Year_Month_Day" from LocalTime.now without zero padding. Any stored
        // value that differs, including none, counts as a new day.
        string td = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        if (ModulePrefs.GetString(nd.ToString(), string.Empty) != td)
        {
            return true;
        }
        return false;
    }
    public static void SetNewData_T(NewDay nd)
    {
        // Pair with IsNewDay_T: check, act, then call this to stamp today so the check fails until
        // the date changes.
        string td = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        if (ModulePrefs.GetString(nd.ToString(), string.Empty) != td)
        {
            ModulePrefs.SetString(nd.ToString(), td);
        }
    }



    /// <summary>
    /// The start screen's current view, initially view_Main.
    /// </summary>
    public GameStartViewModule.ViewState curViewState = GameStartViewModule.ViewState.view_Main;





    public bool canOpenLadderUp
    {
        get
        {
            // Requires local time to be available and the ladder module to have no pending reward
            // (ShowRewardID == -1).
            return LocalTime.HaveLocal && ModuleManager.GetLadderDataModule().ShowRewardID == -1;
        }
    }
    public float Dis_Rate = 1f;
    public float GetDis_Rate()
    {
        // Scales the score per unit of distance. With rate 2, distance 30 gives a base of 30 / 3 *
        // 2 = 20.
        return ModulePrefs.Getfloat("Dis_Rate_", 1f);
    }
    public void SetDis_Rate(float r)
    {
        ModulePrefs.Setfloat("Dis_Rate_", r);
        Dis_Rate = r;
    }









    public static int GetGameStartTimes()
    {
        // Counts GameStart calls across sessions, and it is a separate counter from GetGameTimes.
        return ModulePrefs.GetInt("GameStart_Times_20180417", 0);
    }
    public static void GameStart()
    {
        ModulePrefs.SetInt("GameStart_Times_20180417", GetGameStartTimes() + 1);
    }






    public LevelDataModule LevelDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LevelDataModule>(DataNames.LEVEL);
        }
    }






    public static int GetVipState()
    {
        // Three states: 0 when never set, 1 when stored as false, 2 when stored as true.
        if (!ModulePrefs.HasKey("VIPSTATE"))
        {
            return 0;
        }
        return ModulePrefs.GetInt("VIPSTATE", 0) == 0 ? 1 : 2;
    }

	public static void SetVipState(bool state)
	{
		// Both events carry the same boolean.
		ModulePrefs.SetInt ("VIPSTATE", state ? 1 : 0);
		EventDispatcher.Instance.InvokeTrigger (EventNameList.On_RefreshVipState, state);
		EventDispatcher.Instance.InvokeTrigger (EventNameList.On_RoleDeployUnlock,state);
	}

    public static DateTime GetExpiryVipTime()
    {
        try
        {
            // When no expiry is stored, the current time in the same "yyyy-MM-dd HH:mm:ss" format
            // is used as the default.
            string str = ModulePrefs.GetString("VIPExpiryVipTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            System.DateTime dt = Convert.ToDateTime(str).ToLocalTime();
            return dt;
        }
        catch (Exception)
        {
            // A stored value that cannot be parsed is overwritten with now, so later reads
            // succeed.
            SetExpiryVipTime(DateTime.Now);
            return DateTime.Now;
        }
    }

    public static void SetExpiryVipTime(System.DateTime time)
    {
        // The saved string holds no time zone, only the formatted date and time.
        ModulePrefs.SetString("VIPExpiryVipTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
    }

}

/// <summary>
/// Plain data holder for the homepage gift settings. ToString prints only the three scalar fields,
/// not the ID lists.
/// </summary>
public class HomepageGiftInfo
{
    public bool isOpen;
    public int limitTime;
    public int nextShowTime;
    public List<int> IDs = new List<int>();
    public List<int> SortIDs = new List<int>();
    public HomepageGiftInfo() { }
    public override string ToString()
    {
        return string.Format("{0} ,{1} , {2}", isOpen, limitTime, nextShowTime);
    }

}
