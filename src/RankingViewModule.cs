/*
 * Drives the ranking screen, which has two layouts. Group_NormalRanking is a compact view with
 * fixed slots for the top three, the player's own row, up to three rows above the player's history
 * score and up to five below. Group_List is a full list that spawns one pooled row per player from
 * fourth place down. Rankings come from RankingDataModule; the global tab, a friend login or the
 * friend list event rebuilds the compact view, and ShowAll opens the full list for rankingType.
 * Rebuilds release the previous rows first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KEngine;
using System.Linq;

public class RankingViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{

    GameObject m_gameobject;
    /// <summary>
    /// Child objects of the view by name, filled once in ViewInit and used for every lookup after
    /// that.
    /// </summary>
    Dictionary<string, GameObject> m_gameobjectDic;

    //界面相关
    RankingType rankingType;
    //名字生成列表
    UIGrid m_Grid;
    UIScrollView m_Scroll;
    //动态表列表
    List<RankingItemModule> listRanking = new List<RankingItemModule>();
    //回调
    Action CloseAction;
    //排行榜
    //排行表类型
    UISprite pic_Globle;
    UISprite pic_FB;
    //我的排行
    GameObject Group_MyRanking;
    /// <summary>
    /// Row for the player's own entry in Group_MyRanking. SelectFBRanking fills it, and it is
    /// released when the view switches.
    /// </summary>
    RankingItemModule myRanking;
    UIButton btn_ShowAll;
    //全球排行榜
    GameObject Group_NormalRanking;
    GameObject Group_List;
    /// <summary>
    /// Compact-view rows built over the fixed Obj_ objects below. Each stays null when its slot got
    /// no player, and ClearRanking releases and nulls all twelve.
    /// </summary>
    RankingItemModule GPRanking_Top1;
    RankingItemModule GPRanking_Top2;
    RankingItemModule GPRanking_Top3;
    RankingItemModule GPRanking_My;
    RankingItemModule GPRanking_Upper1;
    RankingItemModule GPRanking_Upper2;
    RankingItemModule GPRanking_Upper3;
    RankingItemModule GPRanking_Lower1;
    RankingItemModule GPRanking_Lower2;
    RankingItemModule GPRanking_Lower3;
    RankingItemModule GPRanking_Lower4;
    RankingItemModule GPRanking_Lower5;
    GameObject Obj_GPRanking_Top1;
    GameObject Obj_GPRanking_Top2;
    GameObject Obj_GPRanking_Top3;
    GameObject Obj_GPRanking_My;
    GameObject Obj_GPRanking_Upper1;
    GameObject Obj_GPRanking_Upper2;
    GameObject Obj_GPRanking_Upper3;
    GameObject Obj_GPRanking_Lower1;
    GameObject Obj_GPRanking_Lower2;
    GameObject Obj_GPRanking_Lower3;
    GameObject Obj_GPRanking_Lower4;
    GameObject Obj_GPRanking_Lower5;
    
    //复杂
    Transform Group_GPRanking_Top;
    /// <summary>
    /// Tween handle for the top-three group; SmoothGrid passes it back into PlayTweenElement_Once
    /// on each call.
    /// </summary>
    TweenElement te_Ranking_Top;
    UIGrid Group_Ranking;
    //批量
    public RankingViewModule()
    {

    }

    public string GetName()
    {
        return "m_RankingViewModule";
    }

    public RankingDataModule GetRankingDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<RankingDataModule>(DataNames.RankingDataModule);
    }

    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIRankingUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        m_gameobjectDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));

        m_Grid = m_gameobjectDic["UIGrid"].GetComponent<UIGrid>();
        m_Scroll = m_gameobjectDic["UIScrollView"].GetComponent<UIScrollView>();
        //排行榜列表类型
        m_gameobjectDic["btn_Globol"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_GolbleRanking));
        m_gameobjectDic["btn_Friend"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_FBRanking));
        btn_ShowAll = m_gameobjectDic["btn_ShowAll"].GetComponent<UIButton>();
        btn_ShowAll.onClick.Add(new EventDelegate(OnClick_ShowAll));
        // The tab buttons' own sprites mark the selected tab. The chosen tab gets button_fang and
        // the other gets button_fang2.
        pic_Globle = m_gameobjectDic["btn_Globol"].GetComponent<UISprite>();
        pic_FB = m_gameobjectDic["btn_Friend"].GetComponent<UISprite>();

        Group_MyRanking = m_gameobjectDic["Group_MyRanking"];
        //全球排行榜
        Group_NormalRanking = m_gameobjectDic["Group_NormalRanking"];
        Group_List = m_gameobjectDic["Group_List"];
        Obj_GPRanking_Top1 = m_gameobjectDic["GPRanking_Top_1"];
        Obj_GPRanking_Top2 = m_gameobjectDic["GPRanking_Top_2"];
        Obj_GPRanking_Top3 = m_gameobjectDic["GPRanking_Top_3"];
        Obj_GPRanking_My = m_gameobjectDic["GPRanking_My"];
        Obj_GPRanking_Upper1 = m_gameobjectDic["GPRanking_Upper_1"];
        Obj_GPRanking_Upper2 = m_gameobjectDic["GPRanking_Upper_2"];
        Obj_GPRanking_Upper3 = m_gameobjectDic["GPRanking_Upper_3"];
        Obj_GPRanking_Lower1 = m_gameobjectDic["GPRanking_Lower_1"];
        Obj_GPRanking_Lower2 = m_gameobjectDic["GPRanking_Lower_2"];
        Obj_GPRanking_Lower3 = m_gameobjectDic["GPRanking_Lower_3"];
        Obj_GPRanking_Lower4 = m_gameobjectDic["GPRanking_Lower_4"];
        Obj_GPRanking_Lower5 = m_gameobjectDic["GPRanking_Lower_5"];
        Group_GPRanking_Top = m_gameobjectDic["Group_GPRanking_Top"].transform;
        Group_Ranking = m_gameobjectDic["Group_Ranking"].GetComponent<UIGrid>();

        // e_refreshFBLogin expects a bool value and e_refreshFBRankingList expects a
        // List<RankingPlayer>.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_refreshFBLogin, e_refreshFBLogin);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_refreshFBRankingList, e_refreshFBRankingList);
        return m_gameobject;
    }
    /// <summary>
    /// Static, so the reparenting below runs only on the first ViewOpen in the process, whichever
    /// instance opens.
    /// </summary>
    static bool isInit = false;
    public void ViewOpen()
    {
        if (!isInit)
        {
            isInit = true;
            // After one frame the view moves under the start screen's ranking holder and takes its
            // position and rotation. The score panel gets a depth one below the normal ranking
            // panel, and SetLayer applies the layer to the whole hierarchy.
            KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
            {
                m_gameobject.transform.parent = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetRankingView().transform;
                m_gameobject.transform.localPosition = Vector3.zero;
                m_gameobject.transform.localEulerAngles = Vector3.zero;
                //强制修改Panel层级
                m_gameobjectDic["ScoreUI"].transform.parent.GetComponent<UIPanel>().depth = 10120;
                m_gameobjectDic["Group_NormalRanking"].GetComponent<UIPanel>().depth = 10121;
                NGUITools.SetLayer(m_gameobject, 5);
            });
        }
    }

    /// <summary>
    /// 进入排行榜
    /// </summary>
    private void ShowList(List<RankingPlayer> mList, bool isHead)
    {
        //赋值
        List<RankingPlayer> mlistRanking = new List<RankingPlayer>(mList);
        //删除排行榜中前三名
        mlistRanking.RemoveRange(0, Math.Min(3, mlistRanking.Count));
        //删除对象池已存在
        Group_NormalRanking.SetActive(false);
        // Switches to the list layout and hides ShowAll, since the full list is now on screen.
        Group_List.SetActive(true);
        btn_ShowAll.gameObject.SetActive(false);
        // Releases the previous rows. Each goes back to the pool and has its icon handler
        // detached, so a late avatar load cannot write into an object that a new row now uses.
        for (int i = 0; i < listRanking.Count; i++)
        {
            PoolManager.instance.poolEffect.Despwan(listRanking[i].mObject.transform);
            listRanking[i].DoDestroy();
            listRanking[i] = null;
        }
        listRanking.Clear();
        //重新排序
        for (int i = 0; i < mlistRanking.Count; i++)
        {
            // The first three entries were cut above with Math.Min, which keeps short lists from
            // throwing. For example, 10 players give seven rows for ranks 4 to 10, and three or
            // fewer give none. Rows are added in list order.
            RankingItemModule mItemRanking = new RankingItemModule(m_Grid, mlistRanking[i], "RankingItemUI", isHead);
            listRanking.Add(mItemRanking);
        }
        //更新显示
        m_Grid.repositionNow = true;
        // The grid is hidden with repositionNow set and shown again at the end of the frame, so it
        // arranges the new rows when it becomes active.
        m_Grid.gameObject.SetActive(false);
        KEngine.KAsync.Start().WaitForEndOfFrame().Then(
            () =>
            {
                m_Grid.gameObject.SetActive(true);
            }
        );
    }

    /// <summary>
    /// Runs the same hide-and-reshow refresh as ShowList's grid, then plays the top-three group's
    /// selected tween once.
    /// </summary>
    public void SmoothGrid()
    {
        m_Grid.repositionNow = true;
        m_Grid.gameObject.SetActive(false);
        KEngine.KAsync.Start().WaitForEndOfFrame().Then(
            () =>
            {
                m_Grid.gameObject.SetActive(true);
            }
        );
        te_Ranking_Top = ViewTools.PlayTweenElement_Once(te_Ranking_Top, Group_GPRanking_Top, TweentriggerType._selected, 1);
    }
    /// <summary>
    /// 进入隐藏所有排名
    /// </summary>
    private void ShowRanking(List<RankingPlayer> mList, bool isHead)
    {
        // Switches to the compact layout. ClearRanking hides every slot first, so a slot that gets
        // no player below stays hidden.
        Group_NormalRanking.SetActive(true);
        Group_List.SetActive(false);
        btn_ShowAll.gameObject.SetActive(true);
        List<RankingPlayer> mlistRanking = new List<RankingPlayer>(mList);
        //清除已存在的排名
        ClearRanking();
        //前三名
        if (mlistRanking.Count > 0)
        {
            // Slots 1 to 3 take list entries 0 to 2 as given. With fewer players, the later top
            // slots stay empty.
            GPRanking_Top1 = new RankingItemModule(Obj_GPRanking_Top1, mlistRanking[0], isHead);
        }

        if (mlistRanking.Count > 1)
        {
            GPRanking_Top2 = new RankingItemModule(Obj_GPRanking_Top2, mlistRanking[1], isHead);
        }

        if (mlistRanking.Count > 2)
        {
            GPRanking_Top3 = new RankingItemModule(Obj_GPRanking_Top3, mlistRanking[2], isHead);
        }
        //删除前三名在判断
        mlistRanking.RemoveRange(0, Math.Min(3, mlistRanking.Count));
        //自己
        RankingPlayer mPlayer_this = GetMe(mlistRanking);
        if (mPlayer_this != null)
        {
            GPRanking_My = new RankingItemModule(Obj_GPRanking_My, mPlayer_this, isHead);
            mlistRanking = GetRemovalList_ID(mlistRanking, mPlayer_this.m_ID);
        }
        int mScore70;
        RankingPlayer mPlayer_Upper;
        // Upper block: Upper3 is the entry chosen by GetUpperRanking, and the entries scoring
        // above it feed Upper2 and Upper1.
        mPlayer_Upper = GetUpperRanking(mlistRanking);
        if (mPlayer_Upper != null)
        {
            GPRanking_Upper3 = new RankingItemModule(Obj_GPRanking_Upper3, mPlayer_Upper, isHead);
            //10%分数判断
            List<RankingPlayer> mPlayers = GetUpperRankingList(mlistRanking, mPlayer_Upper.m_Score);
            if (mPlayers.Count > 0)
            {
                // Picks positions 70% and 10% of the way down the list of higher scorers. With 11
                // players, Count - 1 is 10, so Upper2 gets index 7 and Upper1 gets index 1. With
                // one player both give index 0, and the ID check leaves Upper1 empty.
                mScore70 = (int)((mPlayers.Count - 1) / 100.0f * 70.0f);
                RankingPlayer mPlayer_70 = mPlayers[mScore70];
                GPRanking_Upper2 = new RankingItemModule(Obj_GPRanking_Upper2, mPlayer_70, isHead);
                mScore70 = (int)((mPlayers.Count - 1) / 100.0f * 10.0f);
                RankingPlayer mPlayer_10 = mPlayers[mScore70];
                if (mPlayer_10.m_ID != mPlayer_70.m_ID)
                {
                    GPRanking_Upper1 = new RankingItemModule(Obj_GPRanking_Upper1, mPlayer_10, isHead);
                }
            }
        }
        //获取当前玩家下一玩家
        RankingPlayer mPlayer_Lower;
        // Lower block: Lower1 is the first entry below the history score, and each next slot takes
        // the first entry scoring strictly below the slot before it. Players tied with a shown
        // score are skipped, so scores 90, 90, 80 below the player fill Lower1 with the first 90
        // and Lower2 with 80.
        mPlayer_Lower = GetLowerRanking(mlistRanking);
        if (mPlayer_Lower != null)
        {
            GPRanking_Lower1 = new RankingItemModule(Obj_GPRanking_Lower1, mPlayer_Lower, isHead);
            //获取
            List<RankingPlayer> mPlayers = GetLowerRankingList(mlistRanking, mPlayer_Lower.m_Score);
            if (mPlayers.Count > 0)
            {
                GPRanking_Lower2 = new RankingItemModule(Obj_GPRanking_Lower2, mPlayers[0], isHead);
                mPlayers = GetLowerRankingList(mPlayers, mPlayers[0].m_Score);
            }
            if (mPlayers.Count > 0)
            {
                GPRanking_Lower3 = new RankingItemModule(Obj_GPRanking_Lower3, mPlayers[0], isHead);
                mPlayers = GetLowerRankingList(mPlayers, mPlayers[0].m_Score);
            }
            if (mPlayers.Count > 0)
            {
                GPRanking_Lower4 = new RankingItemModule(Obj_GPRanking_Lower4, mPlayers[0], isHead);
                mPlayers = GetLowerRankingList(mPlayers, mPlayers[0].m_Score);
            }
            if (mPlayers.Count > 0)
            {
                GPRanking_Lower5 = new RankingItemModule(Obj_GPRanking_Lower5, mPlayers[0], isHead);
                mPlayers = GetLowerRankingList(mPlayers, mPlayers[0].m_Score);
            }
        }
        //刷新显示
        Group_Ranking.gameObject.SetActive(false);
        KEngine.KAsync.Start().WaitForEndOfFrame().Then(
            () =>
            {
                Group_Ranking.gameObject.SetActive(true);
                Group_Ranking.repositionNow = true;
            }
        );
    }

    /// <summary>
    /// 获取玩家上一名玩家
    /// </summary>
    private RankingPlayer GetUpperRanking(List<RankingPlayer> mPlayers)
    {
        // Keeps entries scoring strictly above HistoryScore and returns the last of them in list
        // order, which is the nearest above when the list runs highest first. Returns null when
        // nobody scores higher.
        IEnumerable<RankingPlayer> where = mPlayers.Where(score => score.m_Score > ModuleManager.GetGameDataModule().HistoryScore());
        List<RankingPlayer> LisRes = where.ToList();
        //显示
        if (LisRes.Count > 0)
        {
            return LisRes[LisRes.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// 获取玩家下一名玩家
    /// </summary>
    private RankingPlayer GetLowerRanking(List<RankingPlayer> mPlayers)
    {
        // Returns the first entry in list order scoring strictly below HistoryScore, or null when
        // none does. Entries equal to HistoryScore fall in neither block.
        IEnumerable<RankingPlayer> where = mPlayers.Where(score => score.m_Score < ModuleManager.GetGameDataModule().HistoryScore());
        List<RankingPlayer> LisRes = where.ToList();
        //显示            
        if (LisRes.Count > 0)
        {
            return LisRes[0];
        }
        return null;
    }

    /// <summary>
    /// 获取玩家上部分列表
    /// </summary>
    private List<RankingPlayer> GetUpperRankingList(List<RankingPlayer> mPlayers, int mScore)
    {
        // The comparisons are strict, so players whose score equals mScore are in neither the
        // upper nor the lower list.
        IEnumerable<RankingPlayer> where = mPlayers.Where(score => score.m_Score > mScore);
        return where.ToList();
    }

    /// <summary>
    /// 获取玩家下部分列表
    /// </summary>
    private List<RankingPlayer> GetLowerRankingList(List<RankingPlayer> mPlayers, int mScore)
    {
        IEnumerable<RankingPlayer> where = mPlayers.Where(score => score.m_Score < mScore);
        return where.ToList();
    }

    private List<RankingPlayer> GetRemovalList(List<RankingPlayer> mList, int mScore)
    {
        IEnumerable<RankingPlayer> where = mList.Where(score => score.m_Score != mScore);
        return where.ToList();
    }

    private List<RankingPlayer> GetRemovalList_ID(List<RankingPlayer> mList, string mID)
    {
        // Returns a new list without every entry that has this ID, including duplicates.
        IEnumerable<RankingPlayer> where = mList.Where(score => score.m_ID != mID);
        return where.ToList();
    }

    /// <summary>
    /// 获取此玩家
    /// </summary>
    private RankingPlayer GetMe(List<RankingPlayer> mList)
    {
        return null;
    }

    /// <summary>
    /// 清除排名
    /// </summary>
    private void ClearRanking()
    {
        // Each slot gets the null returned by ClearRankingItem, so a second ClearRanking finds
        // nothing to release.
        GPRanking_Top1 = ClearRankingItem(GPRanking_Top1);
        GPRanking_Top2 = ClearRankingItem(GPRanking_Top2);
        GPRanking_Top3 = ClearRankingItem(GPRanking_Top3);

        GPRanking_My = ClearRankingItem(GPRanking_My);

        GPRanking_Upper1 = ClearRankingItem(GPRanking_Upper1);
        GPRanking_Upper2 = ClearRankingItem(GPRanking_Upper2);
        GPRanking_Upper3 = ClearRankingItem(GPRanking_Upper3);

        GPRanking_Lower1 = ClearRankingItem(GPRanking_Lower1);
        GPRanking_Lower2 = ClearRankingItem(GPRanking_Lower2);
        GPRanking_Lower3 = ClearRankingItem(GPRanking_Lower3);
        GPRanking_Lower4 = ClearRankingItem(GPRanking_Lower4);
        GPRanking_Lower5 = ClearRankingItem(GPRanking_Lower5);
    }

    private RankingItemModule ClearRankingItem(RankingItemModule mItem)
    {
        // The fixed object is only hidden, not destroyed, because the next ShowRanking reuses it.
        // DoDestroy detaches any pending icon handler.
        if (mItem != null)
        {
            if (mItem.mObject != null)
            {
                mItem.mObject.SetActive(false);
            }
            mItem.DoDestroy();
        }
        return null;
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

    /// <summary>
    /// 新增所有排行
    /// </summary>
    private void OnClick_ShowAll()
    {
        // FB lists rows with avatars and Globle lists rows with country flags; any other
        // rankingType does nothing.
        if (rankingType == RankingType.FB)
        {
            ShowList(GetRankingDataModule().GetFBRankingInfo(), true);
            return;
        }
        if (rankingType == RankingType.Globle)
        {
            ShowList(GetRankingDataModule().GetRankingInfo(), false);
            return;
        }
    }

    /// <summary>
    /// 当登陆
    /// </summary>
    private void e_refreshFBLogin(object mValue)
    {
        // The event value is cast to bool, and only a true value switches to the friend ranking.
        bool isLogin = (bool)mValue;
        if (isLogin)
        {
            SelectFBRanking();
        }
    }

    /// <summary>
    /// 刷新FB排行榜
    /// </summary>
    private void e_refreshFBRankingList(object mValue)
    {
        // Builds the compact view with avatars from the list the event carries, then hides ShowAll
        // and releases the player's own row.
        List<RankingPlayer> mList = mValue as List<RankingPlayer>;
        ShowRanking(mList, true);
        rankingType = RankingType.Globle;
        btn_ShowAll.gameObject.SetActive(false);
        //我的排行已生成，需要删除重新生成
        if (myRanking != null)
        {
            myRanking.DoDestroy();
            myRanking = null;
        }
    }

    /*按钮类*/
    void OnClick_Close()
    {
        // Closes this view by name, then runs the callback set by SetAction if there is one.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        if (CloseAction != null)
            CloseAction();
    }
    //切换到全球排行榜
    void OnClick_GolbleRanking()
    {
        // The global view shows country flags, and the tab sprites then mark the global tab as
        // selected.
        ShowRanking(GetRankingDataModule().GetRankingInfo(), false);
        rankingType = RankingType.Globle;
        btn_ShowAll.gameObject.SetActive(false);
        pic_FB.spriteName = "button_fang2";
        pic_Globle.spriteName = "button_fang";
        //我的排行已生成，需要删除重新生成
        if (myRanking != null)
        {
            myRanking.DoDestroy();
            myRanking = null;
        }
    }
    void OnClick_FBRanking()
    {
    }
    //切换到FB好友排行榜
    void SelectFBRanking()
    {
        pic_Globle.spriteName = "button_fang2";
        pic_FB.spriteName = "button_fang";
        ShowRanking(GetRankingDataModule().GetFBRankingInfo(), true);
        rankingType = RankingType.FB;
        //我的排行已生成，需要删除重新生成
        if (myRanking != null)
        {
            GameObject.Destroy(myRanking.mObject);
            myRanking.DoDestroy();
            myRanking = null;
        }
        // The player's own friend entry fills the fixed Group_MyRanking object, with an avatar.
        myRanking = new RankingItemModule(Group_MyRanking, ModuleManager.GetRankingDataModule().GetFBMe(), true);
    }
    //设置回掉
    public void SetAction(Action mClose)
    {
        // Stored callback that OnClick_Close runs after closing the view.
        CloseAction = mClose;
    }

    public void OnLanguageChange()
    {

    }
    public void OnLanguageChange(LanguageType languageType)
    {

    }
}
