/*
 * Runs a daily ranked ladder in which the player competes against 14 generated opponents whose
 * scores rise at preset moments through each season. At each season change the player's rank moves
 * them up, keeps them, or drops them between ladder rows and pays a reward. LadderDataModule keeps
 * its state in ModulePrefs and is driven by three dispatcher events: OnRefreshTime starts the
 * countdown and detects a new season, e_RefreshBlinkOne ticks the countdown, and
 * e_RefreshHistoryScore updates the player's entry or triggers instant promotion.
 * LadderDataElement wraps one ladder row and maps a rank to its reward row, while LadderPlayer
 * holds one opponent's schedule of times and scores and turns the countdown into a current score.
 * The ladder whose ID equals the number of ladder rows is treated as the top one.
 */
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;
using System.Linq;

/// <summary>
/// Properties backed by a private field reload from ModulePrefs on every read, so the field only
/// caches the last value read; the Set methods write straight to prefs.
/// </summary>
public class LadderDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
	public List<Ladder_Weight> listWeight;                        //权重信息
    public List<Ladder_Ladder> listLadder;                        //梯队信息
    public Dictionary<int, LadderResultElement> dicLadderResult = new Dictionary<int, LadderResultElement>();//梯队结果

    //榜单
    public List<LadderPlayer> listPlayer = new List<LadderPlayer>();

    /// <summary>
    /// Season number computed by the latest OnRefreshTime; PerSecond compares it with LastSeason,
    /// and it stays 0 until that event first arrives.
    /// </summary>
    private int tempSeason;
    public LadderDataModule()
    {
        // The weights feed every opponent's moment scores; the ladder rows supply the keys for
        // dicLadderResult.
        listWeight = ZS_Entity<LocalModelManager>.GetEntity().GetLadder_WeightModelInstance().GetAllElements().ToList();
        listLadder = ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().ToList();

        // IsEnable becomes true only inside OnRefreshTime, so e_RefreshBlinkOne does nothing until
        // that event has fired once.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshHistoryScore, e_RefreshHistoryScore);        //刷新历史分数
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshBlinkOne, e_RefreshBlinkOne);    //刷新刷新闪动/秒的动作

            
		//获取从1970 1 1开始的tick
		dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		// Reading LadderID here also fills the ladderID field, which the report and promotion code
		// later change directly. The element must exist before the ranking code below, which reads
		// LadderElement.LadderData.
		ladderElement = new LadderDataElement(LadderID);

		// The first run builds and saves a new roster. Later runs rebuild it from saved names,
		// icons and schedules, with opponent scores left at 0 until the next RefreshAIScore.
		if (!ModulePrefs.HasKey("isInitLadderDataModule"))
		{
			ModulePrefs.SetBool("isInitLadderDataModule", true);
			RefreshRankingList();
		}
		else
		{
			ReadRankingList();
		}

		// One result entry per ladder row, keyed by row ID; DoNormalReport and DoInstantPromotion
		// index it by ladderID.
		for (int i = 0; i < listLadder.Count; i++)
		{
			dicLadderResult[listLadder[i].ID] = new LadderResultElement(listLadder[i].ID);
		}
	}

    //是否开启
    private bool isEnable;
    public bool IsEnable
    {
        get { return isEnable; }
    }

    //当前阶段ID
    private int ladderID;
    public int LadderID
    {
        get
        {
            // Defaults to the first ladder when nothing is stored.
            ladderID = ModulePrefs.GetInt("Prefs_LadderID", 1);
            return ladderID;
        }
    }
    /// <summary>
    /// Does not touch the ladderID field; callers adjust that field first and then pass it here.
    /// Listeners receive the rebuilt element.
    /// </summary>
    public void SetLadderID(int mValue)
    {
        ModulePrefs.SetInt("Prefs_LadderID", mValue);
        ladderElement = new LadderDataElement(mValue);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderID, ladderElement);
    }

    //数据
    private LadderDataElement ladderElement;
    public LadderDataElement LadderElement
    {
        get { return ladderElement; }
    }

    //有梯队数据
    public Ladder_Ladder GetLadderDataAsID(int mID)
    {
        return ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetElementById(mID);
    }

    //梯队任务是否完成
    public bool GetLadderTask_isDone(int mID)
    {
        // Per-ladder task flag, keyed by the ladder ID appended to the prefix; false when never
        // set.
        return ModulePrefs.GetBool(string.Format("{0}{1}", "Prefs_Ladder_Task", mID), false);
    }
    public void SetLadderTask_isDone(int mID, bool mValuje)
    {
        ModulePrefs.SetBool(string.Format("{0}{1}", "Prefs_Ladder_Task", mID), mValuje);
    }

    //梯队星级数
    private int ladderStar;
    public int LadderStar
    {
        get
        {
            ladderStar = ModulePrefs.GetInt("Prefs_Ladder_Star", 1);
            return ladderStar;
        }
    }
    /// <summary>
    /// Applies a change to the stored star count and refuses any result below 1. With 1 star,
    /// SetLadderStar(-1) gives 0, writes nothing and returns false, which the report code reads as
    /// "drop a ladder".
    /// </summary>
    public bool SetLadderStar(int mValue)
    {
        var num = LadderStar + mValue;
        if (num > 0)
        {
            ModulePrefs.SetInt("Prefs_Ladder_Star", num);
            return true;
        }
        else
        {
            return false;
        }
    }

    //排行榜红点
    private bool isMainRedPoint;
    public bool IsMainRedPoint
    {
        get
        {
            isMainRedPoint = ModulePrefs.GetBool("Prefs_Ladder_RedPoint_RankingChange", false);
            return isMainRedPoint;
        }
    }
    public void SetIsMainRedPoint(bool mValue)
    {
        ModulePrefs.SetBool("Prefs_Ladder_RedPoint_RankingChange", mValue);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderMainRedPoint, mValue);
    }

    //梯队结算奖励ID
    private int showRewardID;
    public int ShowRewardID
    {
        get
        {
            // -1 means no reward is pending, and GetShowReward then returns null.
            showRewardID = ModulePrefs.GetInt("Prefs_Ladder_ShowRewardID", -1);
            return showRewardID;
        }
    }
    public void SetShowRewardID(int mValue)
    {
        ModulePrefs.SetInt("Prefs_Ladder_ShowRewardID", mValue);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderShowRewardI, mValue);
    }

    //梯队结算类型
    private int showRewardType;
    public int ShowRewardType
    {
        get
        {
            showRewardType = ModulePrefs.GetInt("Prefs_Ladder_ShowRewardType", -1);
            return showRewardType;
        }
    }
    public void SetShowRewardType(int mValue)
    {
        ModulePrefs.SetInt("Prefs_Ladder_ShowRewardType", mValue);
    }

    /// <summary>
    /// 获得奖励所在阶梯ID
    /// </summary>
    private int showRewardLadderID;
    public int ShowRewardLadderID
    {
        get
        {
            // 0 means none, which makes GetShowRewardElement return null.
            showRewardLadderID = ModulePrefs.GetInt("Prefs_Ladder_ShowRewardLadderID", 0);
            return showRewardLadderID;
        }
    }
    public void SetShowRewardLadderID(int mValue)
    {
        ModulePrefs.SetInt("Prefs_Ladder_ShowRewardLadderID", mValue);
    }
    public LadderDataElement GetShowRewardElement()
    {
        if (ShowRewardLadderID != 0)
        return new LadderDataElement(ShowRewardLadderID);
        return null;
    }

    /// <summary>
    /// 获得梯队奖励
    /// </summary>
    /// <returns></returns>
    public Ladder_Reward GetShowReward() {
        if (ShowRewardID == -1)
            return null;
        return ZS_Entity<LocalModelManager>.GetEntity().GetLadder_RewardModelInstance().GetElementById(ShowRewardID);
    }

    #region 生成榜单
    /// <summary>
    /// Local-time form of 1970-01-01; OnRefreshTime measures seasons as whole days from this point.
    /// </summary>
    DateTime dt; //1970.1.1
    //读取榜单
    private void ReadRankingList()
    {
        // Opponents get IDs "1" to "14", which form the keys of their saved prefs. A missing save
        // falls back to a default name and a random icon 1 to 8.
        for (int i = 0; i < 14; i++)
        {
            LadderPlayer mPlayer = new LadderPlayer();
            mPlayer.m_ID = (i + 1) + string.Empty;
            mPlayer.m_Name = ModulePrefs.GetString(string.Format("{0}{1}", "Prefs_Ladder_AI_Name_", mPlayer.m_ID), "player_" + mPlayer.m_ID);
            mPlayer.icon = ModulePrefs.GetString(string.Format("{0}{1}", "Prefs_Ladder_AI_Icon_", mPlayer.m_ID), string.Format("{0}{1}", "roleUI_touxiang", UnityEngine.Random.Range(1, 9)));
            mPlayer.ReadData();
            listPlayer.Add(mPlayer);
        }
        // The player is the entry with ID "-1", which the ranking and score lookups search for;
        // unlike the AI entries it has no saved schedule.
        LadderPlayer mMy = new LadderPlayer();
        mMy.m_ID = "-1";
        mMy.m_Name = LanguageManager.GetInfoByID(1078);
        mMy.m_Score = ModuleManager.GetGameDataModule().HistoryScore();
        listPlayer.Add(mMy);
    }
    //刷新榜单
    private void RefreshRankingList()
    {
        listPlayer.Clear();
        
        var names = RandomAINames();
        var scores = RandomAIScores();
        for (int i = 0; i < 14; i++)
        {
            LadderPlayer mPlayer = new LadderPlayer();
            mPlayer.m_ID = (i + 1) + string.Empty;
            mPlayer.m_Name = names[i];
            ModulePrefs.SetString(string.Format("{0}{1}", "Prefs_Ladder_AI_Name_", mPlayer.m_ID), mPlayer.m_Name);
            // Range(1, 9) excludes 9, so icons run from 1 to 8.
            mPlayer.icon = string.Format("{0}{1}", "roleUI_touxiang", UnityEngine.Random.Range(1, 9));
            ModulePrefs.SetString(string.Format("{0}{1}", "Prefs_Ladder_AI_Icon_", mPlayer.m_ID), mPlayer.icon);
            listPlayer.Add(mPlayer);
        }
        // Order matters here. Loss marks must exist before schedules are made, because lost
        // opponents get none. Times must exist before scores, because one score is made per time.
        // RefreshAIScore then turns each schedule into a current score before the player's entry
        // is added and the list is sorted again.
        DoMarkLoss();    //执行标记流失
        DoChangeMoment();//执行变动时间
        DoMomentScore();//执行时间点分数--------------------------
        RefreshAIScore();//执行分数---------------------------
        LadderPlayer mMy = new LadderPlayer();
        mMy.m_ID = "-1";
        mMy.m_Name = LanguageManager.GetInfoByID(1078);
        mMy.m_Score = ModuleManager.GetGameDataModule().HistoryScore();
        listPlayer.Add(mMy);
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
    }
    //执行标记流失
    private void DoMarkLoss()
    {
        // Unity's integer Range excludes its upper bound, so 0 to lossNum - 1 opponents are
        // marked. A marked opponent gets no schedule in this fresh roster and keeps a score of 0.
        int rNum = UnityEngine.Random.Range(0, LadderElement.LadderData.lossNum); //随机流失数量
        List<LadderPlayer> markPlayers = new List<LadderPlayer>(listPlayer);//流失玩家
        List<int> ints = new List<int>();
        for (int i = 0; i < rNum; i++)
        {
            var rPlayer = UnityEngine.Random.Range(0, markPlayers.Count);
            ints.Add(rPlayer);
            markPlayers.RemoveAt(rPlayer);
        }
        // Every entry's flag is cleared first so marks from the last season do not carry over;
        // only the drawn indices are set again.
        for (int i = 0; i < listPlayer.Count; i++)
        {
            listPlayer[i].SetIsLoss(false);
        }
        string str = "流失玩家数：" + rNum + "\n标记流失玩家：";
        for (int i = 0; i < ints.Count; i++)
        {
            listPlayer[ints[i]].SetIsLoss(true);
            str += listPlayer[ints[i]].m_Name + ",";
        }
    }

    /// <summary>
    /// 变动时间点
    /// </summary>
    private void DoChangeMoment()
    {
        for (int i = 0; i < listPlayer.Count; i++)
        {
            listPlayer[i].DoChangeMoment(LadderElement);
        }
    }
    
    /// <summary>
    /// 每分数时间点分数
    /// </summary>
    private void DoMomentScore() {
        for (int i = 0; i < listPlayer.Count; i++) {
            listPlayer[i].DoMomentScore(LadderElement,listWeight);
        }
    }

    /// <summary>
    /// 随机名字
    /// </summary>
    /// <returns></returns>
    private string[] RandomAINames()
    {
        // Draws without replacement by removing each picked row, so the 14 names come from
        // distinct rows; the name table must hold at least 14 rows.
        var entityNames = ZS_Entity<LocalModelManager>.GetEntity().GetFBName_Sheet1ModelInstance().GetAllElements().ToList();
        string[] aiNames = new string[14];
        for (var i = 0; i < aiNames.Length; i++)
        {
            var rName = UnityEngine.Random.Range(0, entityNames.Count);
            aiNames[i] = entityNames[rName].name;
            entityNames.RemoveAt(rName);
        }
        return aiNames;
    }

    /// <summary>
    /// 随机分数
    /// </summary>
    /// <returns></returns>
    private int[] RandomAIScores()
    {
        // Returns 0, 100, ..., 1300 in order.
        int[] aiScores = new int[14];
        for (var i = 0; i < aiScores.Length; i++)
        {
            aiScores[i] = 100 * i;
        }
        return aiScores;
    }
    #endregion

	public string GetName()
	{
		return DataNames.LadderDataModule;
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{

	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{

	}

    #region 计息

    //上赛季赛季序号
    private int lastSeason;
    public int LastSeason
    {
        get
        {
            lastSeason = ModulePrefs.GetInt("Prefs_LastSeason", 0);
            return lastSeason;
        }
    }
    public void SetLastSeason(int mValue)
    {
        ModulePrefs.SetInt("Prefs_LastSeason", mValue);
    }

    //当前赛季序号
    public int currentSeason;
    public int CurrentSeason
    {
        get
        {
            currentSeason = ModulePrefs.GetInt("Prefs_CurrentSeason", 0);
            return currentSeason;
        }
    }
    public void SetCurrentSeason(int mValue)
    {
        ModulePrefs.SetInt("Prefs_CurrentSeason", mValue);
    }

    //赛季倒计时
    private int remainingTime;
    public int RemainingTime
    {
        get
        {
            remainingTime = ModulePrefs.GetInt("Prefs_remainingTime", 0);
            return remainingTime;
        }
    }
    public void SetRemainingTime(int mValue)
    {
        ModulePrefs.SetInt("Prefs_remainingTime", mValue);
    }

    private int reportScore;

    /// <summary>
    /// 赛季计时器（秒）
    /// </summary>
    private void PerSecond()
    {
        // Counts down only while time remains and the season computed by OnRefreshTime differs
        // from the stored last season. Each tick persists the new value and broadcasts it.
        var rT = RemainingTime;
        if (rT > 0 && tempSeason != LastSeason)
        {
            rT -= 1;
            SetRemainingTime(rT);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Ladder_PerSecond, rT);
        }
    }

    /// <summary>
    /// 执行计息
    /// </summary>
    /// <param name="mSeason"></param>
    public void DoReport(int mSeason)
    {
        // currentSeason is the field last filled by the CurrentSeason getter, and OnRefreshTime
        // runs that getter right before this call. The gap is capped at 7, so coming back after 10
        // days settles 7 seasons.
        var compute = mSeason - currentSeason;
        if (compute > 7) { compute = 7; }//最大赛季7次
        Ladder_Reward myReward = null;
        LadderReportType reportType = LadderReportType.NON;
        bool isrecord = false;
        // The first pass settles the season just ended by rank. Each further pass stands for a
        // missed season and counts as a bottom finish: at the top ladder a star is lost and the
        // ladder drops only when no star can go, middle ladders drop one step, and ladder 1 stays.
        for (int i = 0; i < compute; i++)
        {
            // Overwritten on each pass, so after the loop it holds the ladder the last pass
            // started from.
            SetShowRewardLadderID(LadderElement.LadderData.ID);
            if (!isrecord)
            {
                isrecord = true;
                myReward = DoNormalReport(out reportType);
            }
            else
            {
                //判断是否最后阶梯
                if (ladderID == ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count)
                {
                    var isDown = this.SetLadderStar(-1);
                    if (!isDown)
                    {
                        ladderID -= 1;
                        reportType = LadderReportType.Down;
                    }
                    else
                    {
                        reportType = LadderReportType.Stay;
                    }
                }
                else if (LadderElement.LadderData.ID > 1)
                {
                    ladderID -= 1;
                    reportType = LadderReportType.Down;
                }
                else
                {
                    reportType = LadderReportType.Stay;
                }
                // DoDownReport reads the down reward before calling SetLadderID, so the reward
                // comes from the ladder being left, not the one dropped to.
                myReward = DoDownReport();
            }
            // Every pass pays its own reward, so each missed season also pays a down reward; gold
            // is credited as the star currency.
            if(myReward!=null)
            {
                ViewTools.DoConsumption(myReward.gold,CurrencyType.star,null,0);
                ViewTools.DoConsumption(myReward.diamond, CurrencyType.Diamonds, null, 0);
            }
            // One analytics message per pass, named after the ladder reached in that pass.
            UmengUtils.m_builder.SendMessageByID(string.Format("Ladder_{0}", ladderID), 3.ToString());
        }
        // After the loop the player's history score is cleared, the last pass's reward and type
        // are stored for display, the season counters advance, and a fresh roster is built for the
        // new season.
        ModuleManager.GetGameDataModule().ResetHistoryscore();
        var reportData = new LadderReportData(reportType, myReward);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Ladder_DistributeReward, reportData);
        SetShowRewardID(myReward.ID);
        SetShowRewardType((int)(reportData._reportType));
        SetLastSeason(CurrentSeason);
        SetCurrentSeason(mSeason);
        RefreshRankingList();
    }

    /// <summary>
    /// 常规计息
    /// </summary>
    /// <param name="mReportType"></param>
    /// <returns></returns>
    private Ladder_Reward DoNormalReport(out LadderReportType mReportType)
    {
        // The reward is taken from the current ladder before any move. With upgradingNum 3 and
        // staygradingNum 5, ranks 1 to 3 move up, 4 to 8 stay, and 9 or lower go down.
        var myrank = GetMyRanking();
        var reward = LadderElement.GetMyReward(myrank);
        //判断结果类型
        if (myrank <= LadderElement.LadderData.upgradingNum)
        {

            //判断是否最高阶梯
            if (ladderID < ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count)
            {
                dicLadderResult[ladderID].SetIsComplate(true);
                dicLadderResult[ladderID].SetComplateScore(myrank);
                dicLadderResult[ladderID].SetComplateRole(ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
                ladderID += 1;
                mReportType = LadderReportType.Up;
            }
            else
            {
                mReportType = LadderReportType.Stay;
                SetLadderStar(1);
            }
        }
        else if (myrank <= LadderElement.LadderData.staygradingNum + LadderElement.LadderData.upgradingNum)
        {
            //判断是否最后阶梯
            if (ladderID == ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count)
            {
                SetLadderStar(1);
            }
            mReportType = LadderReportType.Stay;
        }
        else
        {
            //判断是否最后阶梯
            if (ladderID == ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count)
            {
                var isDown = this.SetLadderStar(-1);
                if (!isDown)
                {
                    ladderID -= 1;
                    mReportType = LadderReportType.Down;
                }
                else
                {
                    mReportType = LadderReportType.Stay;
                }
            }
            else if (ladderID > 1)
            {
                ladderID -= 1;
                mReportType = LadderReportType.Down;
            }
            else
            {
                mReportType = LadderReportType.Stay;
            }
        }
        // Persists the new ladder and rebuilds LadderElement, so later passes of DoReport see the
        // moved ladder.
        SetLadderID(ladderID);
        return reward;
    }

    /// <summary>
    /// 降级计息
    /// </summary>
    /// <returns></returns>
    private Ladder_Reward DoDownReport()
    {
        var reward = LadderElement.GetDownReward;
        SetLadderID(ladderID);
        return reward;
    }

    /// <summary>
    /// Uses the same rank bands as DoNormalReport, but reports only the band, not whether a move is
    /// possible at the top or bottom ladder.
    /// </summary>
    public LadderReportType GetMyLadderType
    {
        get
        {
            var my_type = GetMyRanking();
            if (my_type <= LadderElement.LadderData.upgradingNum)
            {
                return LadderReportType.Up;
            }
            else if (my_type <= LadderElement.LadderData.staygradingNum + LadderElement.LadderData.upgradingNum)
            {
                return LadderReportType.Stay;
            }
            else
            {
                return LadderReportType.Down;
            }
        }
    }

    /// <summary>
    /// 刷新每秒
    /// </summary>
    /// <param name="mValue"></param>
    void e_RefreshBlinkOne(object mValue)
    {
        if (IsEnable) { PerSecond(); }
    }

    /// <summary>
    /// 每天20点刷新
    /// </summary>
    /// <param name="mValue"></param>
    void OnRefreshTime(object mValue)
    {
        // The payload must be a DateTime. Adding 20 hours before measuring from dt shifts the day
        // boundary, so a season is one whole day of t and starts when t crosses a multiple of
        // 86400 seconds.
        DateTime dt2 = (DateTime)mValue;
        var t = (dt2.ToUniversalTime().AddHours(20) - dt); //榜单开始时间（20.00）
        if (!isEnable)
        {
            isEnable = true;
            // Seconds until t reaches its next whole day: with t = N·86400 + 3600 the result is
            // 86400 - 3600 = 82800, and an exact day boundary gives 86400. Only the first call
            // after start-up writes it; after that PerSecond counts it down.
            var compute = Convert.ToInt64(86400d - (t.TotalSeconds - 86400d) % 86400d);//计算倒计时
            SetRemainingTime((int)compute);
        }

        // The number of whole days in t, used as the season number.
        tempSeason = (int)Convert.ToInt64(Math.Floor(t.TotalSeconds / 86400d));   //当前赛季ID

        RefreshAIScore();//刷新AI分数
        // 0 means no season is stored yet, so the first call only records the season; a later,
        // larger season triggers settlement.
        if (CurrentSeason == 0)
        {
            SetCurrentSeason(tempSeason);
        }
        else if (tempSeason != CurrentSeason && tempSeason > CurrentSeason)
        {
            DoReport(tempSeason);
        }
    }
    #endregion

    #region 刷新界面

    /// <summary>
    /// 每秒刷新分数
    /// </summary>
    private void RefreshAIScore()
    {
        // Only AI entries are updated, and their scores follow the countdown. The list is
        // reassigned in sorted order, so rank follows list order.
        var beforeType = GetMyLadderType;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID != "-1")
            {
                listPlayer[i].DeployScore(RemainingTime);
            }
        }
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        var afterType = GetMyLadderType;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderRanking, listPlayer);
    }

    /// <summary>
    /// 刷新历史分数
    /// </summary>
    /// <param name="mValue"></param>
    private void e_RefreshHistoryScore(object mValue)
    {
		//not enough whether or not, reset score
		if (!GameDataModule.IsUnlockGameLadder())
		{
			ModuleManager.GetGameDataModule().ResetHistoryscore();
			return;
		}

        var beforeType = GetMyLadderType;
        // The payload must be an int. Reaching instantScore below the top ladder promotes at once.
        // Otherwise the player's entry takes AllCount from the game data module rather than this
        // payload, and the list is re-sorted and broadcast.
        int value = (int)mValue;
        if (value >= LadderElement.LadderData.instantScore && LadderID < ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count)
        {
            DoInstantPromotion();
        }
        else
        {
            for (int i = 0; i < listPlayer.Count; i++)
            {
                if (listPlayer[i].m_ID == "-1")
                {
                    listPlayer[i].m_Score = (int)ModuleManager.GetGameDataModule().AllCount;
                }
            }
            listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
            var afterType = GetMyLadderType;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderRanking, listPlayer);
        }
    }

    /// <summary>
    /// 执行即时晋升
    /// </summary>
    private void DoInstantPromotion()
    {
        // The event carries the element of the ladder being left, because it goes out before
        // ladderID changes; the reward is that ladder's rank-1, that is up, reward.
        SetShowRewardLadderID(LadderElement.LadderData.ID);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_InstantPromotion, LadderElement);
        var reward = LadderElement.GetMyReward(1);
        dicLadderResult[ladderID].SetIsComplate(true);
        // A score of -1 in the result marks completion by instant promotion rather than by a
        // season rank.
        dicLadderResult[ladderID].SetComplateScore(-1);
        dicLadderResult[ladderID].SetComplateRole(ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Ladder_Instant, ladderID.ToString());
        ladderID += 1;
        SetLadderID(ladderID);

		if (reward != null)
		{
			ViewTools.DoConsumption(reward.gold, CurrencyType.star, null, 0);
			ViewTools.DoConsumption(reward.diamond, CurrencyType.Diamonds, null, 0);
		}
        ModuleManager.GetGameDataModule().ResetHistoryscore();
        SetShowRewardID(reward.ID);
        SetShowRewardType(1);
        // The new roster uses the new ladder's settings, because SetLadderID ran above.
        RefreshRankingList();
    }
    #endregion

    //我的分数梯队排名
    public int GetMyRanking()
    {
        // Returns the 1-based position in the sorted list, or 1 when the player's entry is
        // missing, as during RefreshRankingList before it is added.
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID == "-1")
            {
                return (i + 1);
            }
        }
        return 1;
    }
    /// <summary>
    /// Also returns 1 when the player's entry is missing.
    /// </summary>
    public int GetMyScore()
    {
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID == "-1")
            {
                return listPlayer[i].m_Score;
            }
        }
        return 1;
    }
}

/// <summary>
/// Wraps one ladder row looked up by ID; the rank bands and reward IDs come from that row.
/// </summary>
public class LadderDataElement
{
    private Ladder_Ladder ladderData;
    public Ladder_Ladder LadderData
    {
        get { return ladderData; }
    }
    public LadderDataElement(int mID)
    {
        ladderData = ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetElementById(mID);
    }
    /// <summary>
    /// True when this ladder's ID equals the number of ladder rows, the same top-ladder test used
    /// in LadderDataModule.
    /// </summary>
    public bool IsHightLadder()
    {
        return LadderData.ID == ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetAllElements().Count;
    }

    /// <summary>
    /// Per-ladder flag keyed by ladder ID; it defaults to false and can only be set to true here.
    /// </summary>
    private bool isShowStartUpEffect;
    public bool IsShowStartUpEffect
    {
        get
        {
            isShowStartUpEffect = ModulePrefs.GetBool(string.Format("{0}{1}"
                , "filed_CanShowStartUpEffect",
                ladderData.ID),
                false);
            return isShowStartUpEffect;
        }
    }
    public void SetIsShowStartUpEffect()
    {
        ModulePrefs.SetBool(string.Format("{0}{1}"
                , "filed_CanShowStartUpEffect",
                ladderData.ID),
                true);
    }

    /// <summary>
    /// Ranks 1 to upgradingNum give the up reward, the next staygradingNum ranks give the stay
    /// reward, and the rest give the down reward.
    /// </summary>
    public Ladder_Reward GetMyReward(int myRanking)
    {
        if (myRanking <= ladderData.upgradingNum)
        {
            return GetUpReward;
        }
        else if (myRanking <= ladderData.staygradingNum + ladderData.upgradingNum)
        {
            return GetStayReward;
        }
        else
        {
            return GetDownReward;
        }
    }

    public Ladder_Reward GetUpReward
    {
        get { return ZS_Entity<LocalModelManager>.GetEntity().GetLadder_RewardModelInstance().GetElementById(ladderData.upReward); }
    }
    public Ladder_Reward GetStayReward
    {
        get { return ZS_Entity<LocalModelManager>.GetEntity().GetLadder_RewardModelInstance().GetElementById(ladderData.stayReward); }
    }
    public Ladder_Reward GetDownReward
    {
        get { return ZS_Entity<LocalModelManager>.GetEntity().GetLadder_RewardModelInstance().GetElementById(ladderData.downReward); }
    }
}

/// <summary>
/// 榜单-用户
/// </summary>
public class LadderPlayer
{
    /// <summary>
    /// m_ID must be set before any prefs-backed member below is used, because it is part of every
    /// key.
    /// </summary>
    public string m_ID;
    public string m_Name;
    public int m_Score;     //逻辑分数
    public Texture m_Head;  //头像
    public int m_Index; //排行名次
    public string m_Country;//国家
    public string icon; //图标

    private bool isLoss;    //是否流失
    public bool IsLoss {
        get {
            isLoss = ModulePrefs.GetBool(string.Format("{0}{1}", "Prefs_Ladder_AI_IsLoss_", m_ID), false);
            return isLoss;
        }
    }
    public void SetIsLoss(bool mValue) {
        ModulePrefs.SetBool(string.Format("{0}{1}", "Prefs_Ladder_AI_IsLoss_", m_ID),mValue);
    }

    /// <summary>
    /// The saved schedule holds ascending seconds joined by ';', and is empty when nothing is
    /// saved.
    /// </summary>
    private string fieldChangeMoment;
    public string FieldChangeMoment {
        get {
            fieldChangeMoment = ModulePrefs.GetString(string.Format("{0}{1}", "Prefs_Ladder_AI_ChangeMoment_", m_ID),string.Empty);
            return fieldChangeMoment;
        }
    }
    public void SetFieldChangeMoment(string mValue) {
        ModulePrefs.SetString(string.Format("{0}{1}", "Prefs_Ladder_AI_ChangeMoment_", m_ID), mValue);
    }

    private string fieldChangeScore;
    public string FieldChangeScore
    {
        get
        {
            fieldChangeScore = ModulePrefs.GetString(string.Format("{0}{1}", "Prefs_Ladder_AI_ChangeScore_", m_ID), string.Empty);
            return fieldChangeScore;
        }
    }
    public void SetFieldChangeScore(string mValue)
    {
        ModulePrefs.SetString(string.Format("{0}{1}", "Prefs_Ladder_AI_ChangeScore_", m_ID), mValue);
    }

    /// <summary>
    /// The two lists run in parallel: score i applies from time i onward.
    /// </summary>
    private List<int> listMomentTime=new List<int>();//存储时间点
    public List<int> ListMomentTime {
        get { return listMomentTime; }
    }
    private List<int> listMomentScore=new List<int>();//存储时间点分数
    public List<int> ListMomentScore {
        get { return listMomentScore; }
    }

    /// <summary>
    /// 时间点变动
    /// </summary>
    public void DoChangeMoment(LadderDataElement mElement)
    {
        // Lost opponents keep their current lists and saved strings untouched.
        if (!IsLoss)
        {
            string str = string.Empty;
            int rMin = mElement.LadderData.randomScoreTimes_Min;
            int rMax = mElement.LadderData.randomScoreTimes_Max;
            // The integer Range excludes rMax, so rMin to rMax - 1 moments are drawn.
            int tCount = UnityEngine.Random.Range(rMin, rMax);
            // The day is split at 20% and 80% of 86340 seconds, giving 17268 and 69072. 80% of
            // moments land in the first or last fifth, half in each and starting at 60 s, and 20%
            // land in the middle, so scores tend to change near the start and end of a season.
            int o = 60;
            int t = 86340;
            int t_20 = t * 20 / 100;
            int t_80 = t - t_20;
            listMomentTime = new List<int>();//存储时间点
            for (int i = 0; i < tCount; i++)
            {
                int time = 0;
                var rProbability = UnityEngine.Random.Range(0,100);
                if (rProbability < 80)
                {
                    var rProbability2 = UnityEngine.Random.Range(0, 100);
                    if (rProbability2 < 50)
                    {
                        time = UnityEngine.Random.Range(o, t_20);
                    }
                    else
                    {
                        time = UnityEngine.Random.Range(t_80, t);
                    }
                }
                else
                {
                    time = UnityEngine.Random.Range(t_20, t_80);
                }
                listMomentTime.Add(time);
            }
            // Sorted ascending so DeployScore can search from the end for the latest moment
            // reached.
            listMomentTime.Sort();
            
            for (int i = 0; i < listMomentTime.Count; i++)
            {
                str = string.Format("{0}{1}", str, i == 0 ? listMomentTime[i] + string.Empty : ";" + listMomentTime[i]);
            }
            SetFieldChangeMoment(str);
        }
    }

    /// <summary>
    /// 每个时间点变动的分数
    /// </summary>
    public void DoMomentScore(LadderDataElement mElement,List<Ladder_Weight> mListWeight)
    {
        if (!IsLoss)
        {
            // The player's history score is clamped to 90% to 140% of the ladder's standardScore,
            // so opponents scale with the player within that band; standardScore 1000 with history
            // 500 gives 900.
            int myHistoryScore = Mathf.Clamp(ModuleManager.GetGameDataModule().HistoryScore(), (int)(mElement.LadderData.standardScore* 0.9f), (int)(mElement.LadderData.standardScore * 1.4f));
            int currentValue = 0;
            int currentWeightValue = 0;
            int mScore = 0;
            for (int i = 0; i < ListMomentTime.Count; i++)
            {
                currentWeightValue = GetMomentScoreWeight(out currentValue, currentValue, mListWeight);
                // The drawn weight row's ID acts as a percentage with ±10% noise, so a base of 900
                // and ID 30 give about 243 to 297. Results of 10 or less become 5 to 9.
                mScore = (int)(myHistoryScore * currentWeightValue / 100f * (1 + UnityEngine.Random.Range(-0.1f, 0.1f)));
                if (mScore <= 10)
                {
                    mScore = UnityEngine.Random.Range(5, 10);
                }
				listMomentScore.Add(mScore);
            }
            // Sorted ascending separately from the times, so the nth smallest score goes with the
            // nth earliest time and the score only rises through the day.
            listMomentScore.Sort();
            string str = string.Empty;
            for (int i = 0; i < listMomentScore.Count; i++)
            {
                str = string.Format("{0}{1}", str, i == 0 ? listMomentScore[i] + string.Empty : ";" + listMomentScore[i]);
            }
            SetFieldChangeScore(str);
        }
    }
    /// <summary>
    /// Makes a weighted draw over the weight rows, using gold as the weight and skipping rows
    /// already passed: a row qualifies only while its running gold total exceeds mCurrValue. With
    /// golds 50, 30, 20 for IDs 10, 20, 30 and mCurrValue 0, all rows qualify with a total of 100;
    /// a draw of 60 passes 50 and stops at 80, returning ID 20 with mCurrValue 80. The next call
    /// keeps only the third row and returns ID 30 with mCurrValue 100. After that no row qualifies,
    /// so it returns 0.
    /// </summary>
    private int GetMomentScoreWeight(out int mCurrValue, int mValue,List<Ladder_Weight> mListWeight)
    {
        mCurrValue = mValue;
        List<Ladder_Weight> tempListWeight = new List<Ladder_Weight>();
        int tempWeight = 0;
        int tempR = 0;
        for (int i = 0; i < mListWeight.Count; i++)
        {
            tempR += mListWeight[i].gold;
            if (tempR > mCurrValue)
            {
                tempListWeight.Add(mListWeight[i]);
                tempWeight += mListWeight[i].gold;
            }
        }
        // The integer Range yields 1 to tempWeight - 1.
        int rValue = UnityEngine.Random.Range(1, tempWeight);
        int wValue = 0;
        int result = 0;
        for (int i = 0; i < tempListWeight.Count; i++)
        {
            wValue += tempListWeight[i].gold;
            if (wValue > rValue)
            {
                result = tempListWeight[i].ID;
                mCurrValue = mCurrValue + wValue;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    public void ReadData()
    {
        var strMoment = FieldChangeMoment;
        var strScore = FieldChangeScore;
        // Lists are restored only when both strings are saved; otherwise they stay empty and
        // DeployScore leaves the score unchanged.
        if (!string.IsNullOrEmpty(strMoment) && !string.IsNullOrEmpty(strScore)) {

            listMomentTime = ExtendTools.ListStringToInt(strMoment, ';');
            string str = string.Empty;
            for (int i = 0; i < listMomentTime.Count; i++)
            {
                str = string.Format("{0}{1}", str, i == 0 ? listMomentTime[i] + string.Empty : ";" + listMomentTime[i]);
            }
            listMomentScore = ExtendTools.ListStringToInt(strScore, ';');
            string str2 = string.Empty;
            for (int i = 0; i < listMomentScore.Count; i++)
            {
                str2 = string.Format("{0}{1}", str2, i == 0 ? listMomentScore[i] + string.Empty : ";" + listMomentScore[i]);
            }
        }
    }

    /// <summary>
    /// 部署分数
    /// </summary>
    public void DeployScore(int mValue)
    {
        // mValue is the remaining season seconds, so 86400 - mValue is the time elapsed. Walking
        // back from the last moment, the first one already reached supplies the score. With times
        // 100, 5000, 70000, scores 8, 200, 400 and 80000 seconds left, elapsed time is 6400 and
        // the score is 200. The time list needs an entry for every score.
        for (int i = listMomentScore.Count - 1; i >= 0; i--)
        {
            if ((86400 - mValue) >= listMomentTime[i])
            {
                m_Score = listMomentScore[i];
                break;
            }
        }
    }
}
