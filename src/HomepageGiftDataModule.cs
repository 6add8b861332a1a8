/*
 * Runs a timed homepage gift offer as a chain of gift nodes, where each node is offered for a
 * limited countdown and followed by a wait before the next round. InitHomepageInfo stores the
 * config and runs InitData once. InitData restores or randomly picks the starting node and calls
 * CheckHomepage, whose resume path matches the saved countdowns against the real time that has
 * passed. UpdateOneSec ticks leftTime and nextShowTime down, and TimerOver and TimerOverNextShow
 * move along the yes or no branch depending on whether the current node was bought. Progress lives
 * in ModulePrefs, mostly under key_head-prefixed keys, so OnPause must save before suspension and
 * OnResume subtracts the time spent away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


//用以存储中台广播信息
public class HomepageGiftDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    #region 基本参数
    /// <summary>
    /// When true, timer and node state are written to the Unity log.
    /// </summary>
    public bool isLog = false;

    //从QA需求，从Version19开始 加一个变化？
    public bool isTestVersion19 = false;

    //当此频处开启礼包的展示功能
    private static bool isShow = false;

    #endregion

    #region 初始化

    //存储时间格式key
    private string key_old_time_homepage = key_head + "key_old_time_homepage";
    //下次限时弹出的时间key
    private string key_next_show_lefttime_homepage = key_head + "key_next_show_lefttime_homepage";
    //限时时间
    private string HomepageGift_LimitTime = key_head + "HomepageGift_LimitTime";
    //上次效果偏移（退后台时）
    private string key_effect_offset_homepagegift = key_head + "key_effect_offset_homepagegift";

    //工具商店索引
    private int[] toolsGiftShopID = new int[] { 51, 52, 53, 54 };

    //-----------------------------------------
    //是否进行计时
    private bool isTiming = true;
    //第一次Resume
    private bool isFirstResume = true;

    //当前出现的礼包
    private HomePageDataSturct.Node curNode;

    /// <summary>
    /// Cached purchase state of the current node, read by IsCanShowBtn. It is set by
    /// SetBuyHomePageGift_Node on a buy and refreshed by OnResume only when resuming a countdown
    /// that has already started.
    /// </summary>
    private bool isPurchased;
    private bool isSecondGameStart;
    /// <summary>
    /// True when the current round should open the sale view by itself. TimerOverNextShow sets it
    /// when a new round starts, and OnResume sets it when the stored countdown is still at its full
    /// limit.
    /// </summary>
    private bool isPopup;
    private bool isInitData;
    /// <summary>
    /// Makes CheckHomepage open the sale view by itself at most once per instance;
    /// DelayCheckHomePage also sets it.
    /// </summary>
    private bool popuped;
    /// <summary>
    /// Once DelayCheckHomePage sets this, CheckHomepageGameTimes does nothing more.
    /// </summary>
    private bool popuped_GameTimes;

    public HomepageGiftDataModule()
    {
        HomePageDataSturct.Init();


        if (isTestVersion19)
        {
            ModulePrefs.SetInt("HomepageGift_31", 1);
        }

        isSecondGameStart = GameDataModule.GetGameStartTimes() == 2;

        oldGameTime = GameDataModule.GetGameStartTimes();
        // The gift only activates from the second game start onward; CheckHomepageGameTimes can
        // activate it earlier once enough boards are played.
        isCanActive = oldGameTime > 1;

    }

    /// <summary>
    /// A value of 0 means no current node, which InitData uses to decide whether to pick a node and
    /// whether to close the gift.
    /// </summary>
    public int showID
    {
        get
        {
            if (curNode == null)
            {
                return 0;
            }
            return curNode.id;
        }
    }

    public GameDataModule GameDM
    {
        get
        {
            // Looked up from the data system on every access rather than cached.
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    #endregion

    #region 公有方法

    private System.DateTime GetDateNow()
    {
        return System.DateTime.Now;
    }

    public bool IsCanShowToolsGift()
    {
        // The number of tool gifts bought so far. Counts 0 to 3 map to shop IDs 51 to 54 through
        // toolsGiftShopID, and 4 or more means none remain.
        int count = ModulePrefs.GetInt("Gift_tools_Point_Nums", 0);

        if (count >= 4)
        {
            return false;
        }

        // Side effect: callers read the chosen shop ID from toolsGiftID after a true result.
        toolsGiftID = toolsGiftShopID[count];
        return true;
    }

    public void BuyToolsGiftSucess()
    {
        int count = ModulePrefs.GetInt("Gift_tools_Point_Nums", 0);

        // Moves the next tool offer along; for example, after the second purchase the count
        // becomes 2 and IsCanShowToolsGift picks shop 53.
        ModulePrefs.SetInt("Gift_tools_Point_Nums", count + 1);

        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SaleToolsViewModule);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_ToolsNum, true);
    }

    #region 计时

    private bool isCanActive;

    private int oldGameTime;

    public void UpdateOneSec()
    {
        // Each call counts one second. The limit countdown only moves while isTiming is set, but
        // the wait until the next show counts down regardless.
        if (leftTime > 0 && isTiming)
        {
            leftTime--;
            if (leftTime == 0)
            {
                // TimerOver runs before the event so listeners see the state after the round has
                // ended.
                TimerOver();
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
        }

        if (nextShowTime > 0)
        {
            nextShowTime--;
            if (nextShowTime == 0)
            {
                TimerOverNextShow();
            }
        }
        if (isLog)
        {
            Debug.Log("isTiming :" + isTiming);
            Debug.Log("leftTime : " + leftTime);
            Debug.Log("nextShowTime : " + nextShowTime);
        }
    }

    //计时器结束
    private void TimerOver()
    {
        // A countdown that expires on an unbought node stops timing and stores a fresh timestamp,
        // so OnResume measures the wait from this moment.
        if (!HasBuyHomePageGift_Node_Key(curNode.key))
        {
            isTiming = false;
            SetLeftLimitTime(0);
            ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
        }

        // Unbought nodes continue along the no branch through SetBuyHomePageGift_Node, and bought
        // ones along the yes branch. Only the saved last node key changes; curNode itself is not
        // changed here.
        if (!HasBuyHomePageGift_Node_Key(curNode.key))
        {
            SetBuyHomePageGift_Node(curNode.key, 0);
        }
        else
        {
            if (curNode.yesNode != null)
            {
                SetLastNodeKey(curNode.yesNode.key);
            }
            else
            {
                NodeKey_End();
            }
        }

        // Starts the wait before the next round, both in memory and in prefs, so it survives a
        // restart.
        ModulePrefs.SetInt(key_next_show_lefttime_homepage, homeInfo.nextShowTime);
        nextShowTime = homeInfo.nextShowTime;
    }

    //计时器结束到下次(再开启新一轮)
    private void TimerOverNextShow()
    {
        if (IsActiveTiming())
        {
            // Only while the first resume of this instance has not finished does a new round
            // really start: timing restarts, a popup is allowed, and curNode moves to the yes node
            // if bought or otherwise to the no node.
            if (isFirstResume)
            {
                isFirstResume = false;
                isTiming = true;
                isPopup = true;
                if (HasBuyHomePageGift_Node_Key(curNode.key))
                {
                    if (curNode.yesNode != null)
                    {
                        SetLastNodeKey(curNode.yesNode.key);
                        curNode = curNode.yesNode;
                    }
                    else
                    {
                        NodeKey_End();
                    }
                }
                else
                {
                    if (curNode.noNode != null)
                    {
                        SetLastNodeKey(curNode.noNode.key);
                        curNode = curNode.noNode;
                    }
                    else
                    {
                        NodeKey_End();
                    }
                }
            }
            else
            {
                // Otherwise the round is not started. The full limit is stored with the offset
                // flag set, so the next OnResume does not reduce it by the time spent away.
                isTiming = false;
                ModulePrefs.SetInt(key_effect_offset_homepagegift, 1);
            }

            // Both branches reset the stored countdown to the full limit, which OnResume reads as
            // a round that has not run yet.
            leftTime = homeInfo.limitTime;
            SetLeftLimitTime(leftTime);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
            ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
        }
    }

    private void NodeKey_End()
    {

    }

    //退后台时
    public void OnResume()
    {
        if (!IsActiveTiming())
        {
            return;
        }

        // A missing timestamp defaults to now, giving about zero elapsed time. Ticks are 100 ns
        // units, so a gap of 600,000,000 ticks becomes 60 seconds.
        long oldtime = long.Parse(ModulePrefs.GetString(key_old_time_homepage, GetDateNow().Ticks.ToString()));
        long newtime = GetDateNow().Ticks;
        TimeSpan oldSpan = new TimeSpan(oldtime);
        TimeSpan newSpan = new TimeSpan(newtime);
        int offsetTime = (int)(newSpan.TotalSeconds - oldSpan.TotalSeconds);

        // Stored straight away so the next resume measures only from this point.
        ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());

        leftTime = GetLeftLimitTime();

        if (isLog)
        {
            Debug.Log("leftTime,,,,,,,,,,,,,,,,,,," + leftTime + " , off , " + offsetTime);
        }
        // A positive stored countdown means a round is running or pending; otherwise the module is
        // in the wait between rounds.
        if (leftTime > 0)
        {
            // A countdown still equal to the limit means the round has not run yet, so it should
            // pop up. A smaller value means it already counted down, so it does not.
            if (leftTime == homeInfo.limitTime)
            {
                isPopup = true;
            }
            else
            {
                isPopup = false;
            }
            nextShowTime = 0;
            if (isTiming)
            {
                // For example, 120 seconds left and 50 seconds away gives 70. 200 seconds away
                // clamps to 0 and ends the round through TimerOver.
                if (ModulePrefs.GetInt(key_effect_offset_homepagegift, 0) == 0)
                {
                    leftTime -= offsetTime;
                }
                if (leftTime < 0)
                {
                    leftTime = 0;
                }
                if (leftTime == 0)
                {
                    TimerOver();
                }
                else
                {
                    if (!isPopup)
                    {
                        isPurchased = HasBuyHomePageGift_Node_Key(curNode.key);
                    }
                    else
                    {
                        // For nodes 19 and 20, a fresh popup round clears their saved bought flag.
                        if (curNode.key == 19 || curNode.key == 20)
                        {
                            ModulePrefs.SetInt(key_head + "BuyHomepageGift_Node_key" + curNode.key, 0);
                        }
                    }
                }
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
            }
        }
        else
        {
            // Between rounds the saved wait is reduced by the time away, and if it has run out the
            // next round starts at once.
            isTiming = false;
            nextShowTime = ModulePrefs.GetInt(key_next_show_lefttime_homepage, 0);
            nextShowTime -= offsetTime;
            if (nextShowTime <= 0)
            {
                nextShowTime = 0;
                TimerOverNextShow();
            }
        }
        // Set only after the call in the wait branch, so that call still takes the first-resume
        // path. The offset flag is used up here as well.
        isFirstResume = false;
        ModulePrefs.SetInt(key_effect_offset_homepagegift, 0);
    }

    //退到后台时
    public void OnPause()
    {
        if (!IsActiveTiming())
        {
            return;
        }
        // Saves the pause moment and both counters so the next OnResume can subtract the time
        // spent in the background.
        ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
        SetLeftLimitTime(leftTime);
        ModulePrefs.SetInt(key_next_show_lefttime_homepage, nextShowTime);
    }

    /// <summary>
    /// 重新初始化
    /// </summary>
    public void ClearTimeInfo()
    {
        // Restores a full countdown, no pending wait and a fresh timestamp.
        ModulePrefs.SetInt(HomepageGift_LimitTime, homeInfo.limitTime);
        ModulePrefs.SetInt(key_next_show_lefttime_homepage, 0);
        ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
    }

    public int GetLeftLimitTime()
    {
        // Falls back to the full limit when nothing is saved, which OnResume treats as a round
        // that should pop up.
        return ModulePrefs.GetInt(HomepageGift_LimitTime, homeInfo.limitTime);
    }

    public void SetLeftLimitTime(int left)
    {
        ModulePrefs.SetInt(HomepageGift_LimitTime, left);
    }

    #endregion

    #region 礼包购买相关

    public void BuyHomePageGift()
    {
        if (curNode == null)
        {
            return;
        }
        // SavePurchased and SetBuyHomePageGift_Node both read curNode, and the event with 0 tells
        // listeners the countdown is over.
        SavePurchased();
        SetBuyHomePageGift_Node(curNode.key, 1);
        ModulePrefs.SetInt(key_head + "HomepageGift_" + showID, 1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, 0);
    }

    /// <summary>
    /// 记录已购买的ID
    /// </summary>
    private void SavePurchased()
    {
        // Appends the node id to the pipe-separated list; for example, the stored value "31|5"
        // plus id 7 becomes "31|5|7".
        List<int> list = GetPurchasedIDs();
        list.Add(curNode.id);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            sb.Append(list[i]);
            if (i != list.Count - 1)
            {
                sb.Append("|");
            }
        }
        ModulePrefs.SetString(key_head + "purchasedIDs", sb.ToString());
        if (isLog)
        {
            Debug.Log("purchasedIDs : " + sb.ToString());
        }
        // Resets N_B and N_A on HomePageDataSturct after a purchase, which SavePurchasedID does
        // not do.
        HomePageDataSturct.RestN_B();
        HomePageDataSturct.RestN_A();
    }
    private static void SavePurchasedID(int ID)
    {
        // Static variant used by InitData; it appends the given ID without those resets.
        List<int> list = GetPurchasedIDs();
        list.Add(ID);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            sb.Append(list[i]);
            if (i != list.Count - 1)
            {
                sb.Append("|");
            }
        }
        ModulePrefs.SetString(key_head + "purchasedIDs", sb.ToString());
    }
    /// <summary>
    /// 获取已经购买的ID
    /// </summary>
    /// <returns></returns>
    public static List<int> GetPurchasedIDs()
    {
        List<int> list = new List<int>();

        string s = ModulePrefs.GetString(key_head + "purchasedIDs", string.Empty);

        // An empty or missing value gives an empty list, and each piece goes through int.Parse, so
        // the stored string must hold only integers between the pipes.
        if (!string.IsNullOrEmpty(s))
        {
            string[] splitStr = s.Split('|');
            for (int i = 0; i < splitStr.Length; i++)
            {
                list.Add(int.Parse(splitStr[i]));
            }
        }

        return list;
    }

    //Version19 只要购买过礼包31 一律不再弹首页礼包
    private bool Vesion19HasBuyGift31()
    {
        // Reads an unprefixed key, separate from the key_head-prefixed HomepageGift_ keys written
        // by BuyHomePageGift.
        return ModulePrefs.GetInt("HomepageGift_31", 0) == 1;
    }

    /// <summary>
    /// 首页倒计时Icon是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsCanShowBtn()
    {
        // The icon needs an unbought, active gift with time left and a running countdown.
        return !isPurchased && IsActiveTiming() && CanShowHomePageGiftLimit() && isTiming;
    }


    /// <summary>
    /// 是否记时版首页礼包开启
    /// </summary>
    /// <returns></returns>
    public bool IsActiveTiming()
    {
        return isCanActive && homeInfo != null && homeInfo.isOpen && curNode != null;
    }

    public bool IsActiveHomePageGift()
    {
        // Same as IsActiveTiming, but also false once the current node has been bought.
        return isCanActive && homeInfo != null && homeInfo.isOpen && curNode != null && !HasBuyHomePageGift_Node_Key(curNode.key);
    }

    public bool CanShowHomePageGiftLimit()
    {
        return leftTime > 0;
    }

    private void SetBuyHomePageGift_Node(int key, int state)
    {
        // The branch is taken from curNode, not from key. State 1 only marks the cached purchase,
        // and any other state moves the saved last node key to the no branch; the per-key flag is
        // written in both cases.
        if (curNode != null)
        {
            if (state == 1)
            {
                isPurchased = true;
            }
            else
            {
                if (curNode.noNode != null)
                {
                    SetLastNodeKey(curNode.noNode.key);
                }
                else
                {
                    NodeKey_End();
                }
            }
        }

        ModulePrefs.SetInt(key_head + "BuyHomepageGift_Node_key" + key, state);
    }
    private bool HasBuyHomePageGift_Node_Key(int key)
    {
        return ModulePrefs.GetInt(key_head + "BuyHomepageGift_Node_key" + key, 0) == 1;
    }

    public int GetLastNodeKey()
    {
        // A value of 0 means no node has been chosen yet, which InitData treats as a first run.
        return ModulePrefs.GetInt(key_head + "LastHomepageGift_Node_Key", 0);
    }
    public void SetLastNodeKey(int key)
    {
        ModulePrefs.SetInt(key_head + "LastHomepageGift_Node_Key", key);
    }

    #endregion

    #endregion

    #region 子类

    public void InitHomepageInfo(HomepageGiftInfo hgi)
    {
        //简单记录防止受 INIT CONTROL影响的 出现数据刷新
        homeInfo = hgi;
        // InitData runs only on the first call, but later calls still replace homeInfo.
        InitData();
    }

    private HomepageGiftInfo homeInfo;

    /// <summary>
    /// Seconds until the next round may start; 0 means no wait is pending.
    /// </summary>
    private int nextShowTime;
    /// <summary>
    /// Seconds left in the current round's countdown, changed by UpdateOneSec, OnResume and
    /// TimerOverNextShow.
    /// </summary>
    public int leftTime;

    /// <summary>
    /// Prefixes most prefs keys, so changing it leaves earlier saved values unread.
    /// </summary>
    private const string key_head = "key_head_20180425_";


    /// <summary>
    /// Set by IsCanShowToolsGift and only meaningful after that call returned true.
    /// </summary>
    public int toolsGiftID;


    void InitData()
    {
        // Guarded so node selection and the first CheckHomepage happen once per instance.
        if (isInitData)
        {
            return;
        }
        isInitData = true;
        if (showID == 0)
        {

            int nodeKey = GetLastNodeKey();
            if (isLog)
            {
                Debug.Log("nodeKey =  " + nodeKey);
            }
            if (nodeKey == 0)
            {
                // With no saved node, if the HomepageGift_31 pref is 1 the chain starts at node 5
                // and records 31 as purchased. Otherwise node 1 or 2 is chosen with equal odds,
                // since the integer Random.Range excludes the upper bound 2.
                if (Vesion19HasBuyGift31())
                {
                    nodeKey = 5;
                    HomepageGiftDataModule.SavePurchasedID(31);
                }
                else
                {
                    int v = UnityEngine.Random.Range(0, 2);
                    if (v == 0)
                    {
                        nodeKey = 1;
                    }
                    else
                    {
                        nodeKey = 2;
                    }
                }
                SetLastNodeKey(nodeKey);
                if (isLog)
                {
                    Debug.Log("cur nodeKey =  " + nodeKey);
                }

                // = 1 or = 2
            }

            if (nodeKey != 0)
            {
                curNode = HomePageDataSturct.GetNode(nodeKey);
            }
        }
        // If no node could be resolved, the gift is switched off in the config so IsActiveTiming
        // stays false.
        if (showID == 0)
        {
            homeInfo.isOpen = false;
        }
        if (isLog)
        {
            Debug.Log("showID : " + showID);
            Debug.Log("curNode : " + curNode);
            Debug.Log(homeInfo);
        }

        // Passes true so the saved countdown is matched against elapsed time before any popup
        // decision.
        CheckHomepage(true);
    }
    /// <summary>
    /// 检测是否需要弹出商城并弹出弹出商城
    /// </summary>
    public void CheckHomepage(bool isResume = false)
    {
        // isShow is static, so after one pass sets it, no later call in the process reaches
        // OnResume or the popup check.
        if (!isShow && IsActiveTiming())
        {
            if (isResume)
            {
                OnResume();
            }

            // isShow is set whenever there is time left and MainUIState is 1, even if no popup
            // opens.
            if (CanShowHomePageGiftLimit() && GameDM.MainUIState == 1)
            {
                if (isPopup && !HasBuyHomePageGift_Node_Key(curNode.key) && popuped == false)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SaleViewModule);
                    // Sends a show event tagged with the current node id.
                    UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack_Show, showID.ToString());
                    popuped = true;
                }

                isShow = true;
            }
        }
    }

    public void CheckHomepageGameTimes()
    {
        if (popuped_GameTimes == false)
        {
            // After at least 8 boards the gift activates even before the second game start.
            // oldGameTime is bumped to 2 so the OnResume here runs only once.
            if (GameDM.tempBoardCount >= 8)
            {
                isCanActive = true;
                if (oldGameTime <= 1)
                {
                    oldGameTime = 2;
                    OnResume();
                }

                // Each call past the threshold starts another delayed check, until one of them
                // opens the view and sets popuped_GameTimes.
                ZS_CorController.CoroutineInit(ZS_CoroutineType.Box, DelayCheckHomePage());
            }
        }

    }

    IEnumerator DelayCheckHomePage()
    {
        // Waits one frame, then applies the popup conditions without the isShow and popuped checks
        // that CheckHomepage uses.
        yield return null;

        if (IsActiveTiming() && CanShowHomePageGiftLimit() && GameDM.MainUIState == 1 && isPopup && !HasBuyHomePageGift_Node_Key(curNode.key))
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SaleViewModule);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack_Show, showID.ToString());
            popuped = true;
            popuped_GameTimes = true;
        }
    }

    #endregion

    #region 事件和基础数据


    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    //需要获取的数据名
    public string GetName()
    {
        return DataNames.HomepageGift;
    }
    //注册事件监听
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }
    #endregion


}
