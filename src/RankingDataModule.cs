/*
 * Keeps ranking lists of RankingPlayer entries and reorders them whenever new data arrives. The
 * constructor subscribes to the history-score and FB-ranking events and starts a coroutine that
 * downloads the global ranking text, stores it in fieldGolbleJson and builds listPlayer from it.
 * The FB handler later rebuilds listPlayer from that stored text plus the FB list. Each rebuild
 * sorts by score from highest to lowest and renumbers m_Index from 1, and GetUpper and GetLower
 * depend on that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using LitJson;

public class RankingDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Fb排行榜信息
    /// </summary>
    public List<RankingPlayer> listPlayer = new List<RankingPlayer>();
    public List<RankingPlayer> listFBPlayer = new List<RankingPlayer>();
    /// <summary>
    /// Raw global ranking text from the download, or empty when the request failed;
    /// e_HandleFBRankingList reuses it.
    /// </summary>
    private string fieldGolbleJson = string.Empty;
    /// <summary>
    /// 保存Fb信息
    /// </summary>
    public List<RankingPlayer> aboveList = new List<RankingPlayer>();
    public List<RankingPlayer> aboveFBList = new List<RankingPlayer>();

    public RankingDataModule()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshHistoryScore, e_RefreshHistoryScore);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_HandleFBRankingList, e_HandleFBRankingList);
       
        // Starts the download without waiting for it, so listPlayer stays empty until the
        // coroutine finishes.
        KEngine.KAsync.Start()
            .Coroutine(TestPlayer());
    }

    IEnumerator TestPlayer()
    {
        WWW www = new WWW("https://ranking.example/leaderboard/FB_Globle");


        // Suspends the coroutine until the request completes.
        yield return www;

        // On error the stored text is set to empty rather than keeping the error response.
        fieldGolbleJson = string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
        www.Dispose();

        listPlayer.Clear();
        listPlayer = DeployGolbleRanking(JsonMapper.ToObject(fieldGolbleJson));

        AddMy();
        // Sorts from highest to lowest score, then numbers positions 1 to n so the top score gets
        // index 1. Because OrderByDescending is stable, entries with equal scores keep their
        // previous relative order.
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listPlayer.Count; i++)
            listPlayer[i].m_Index = i + 1;

        // Listeners receive the global list here, while the FB handler sends listFBPlayer instead.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_refreshFBRankingList, listPlayer);
    }

    void e_RefreshHistoryScore(object mValue)
    {
        // The event value must be a boxed int. Entries with id "-1" take it as their score, and
        // the list is then sorted and renumbered without raising the refresh event.
        int mMeter = (int)mValue;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID == "-1")
            {
                listPlayer[i].m_Score = mMeter;
            }
        }

        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listPlayer.Count; i++)
            listPlayer[i].m_Index = i + 1;
    }

    void e_HandleFBRankingList(object mValue)
    {
        // The event value must be a JSON string.
        string result = (string)mValue;
        JsonData jsonData = JsonMapper.ToObject(result);
        listFBPlayer.Clear();
        listFBPlayer = DeployRanking(jsonData);
        listFBPlayer = listFBPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listFBPlayer.Count; i++)
            listFBPlayer[i].m_Index = i + 1;

        // listPlayer is rebuilt from the stored global text instead of being appended to, so
        // repeated FB events do not add the FB entries twice.
        listPlayer.Clear();
        listPlayer = DeployGolbleRanking(JsonMapper.ToObject(fieldGolbleJson));

        listPlayer.AddRange(listFBPlayer);

        AddMy();
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listPlayer.Count; i++)
            listPlayer[i].m_Index = i + 1;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_refreshFBRankingList, listFBPlayer);
    }

    List<RankingPlayer> DeployRanking(JsonData jsonData)
    {
        List<RankingPlayer> _List = new List<RankingPlayer>();

        return _List;
    }

    List<RankingPlayer> DeployGolbleRanking(JsonData jsonData)
    {
        List<RankingPlayer> _List = new List<RankingPlayer>();

        return _List;
    }

    public string GetName()
    {
        return DataNames.RankingDataModule;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    /// <summary>
    /// 获取排行榜信息
    /// </summary>
    /// <returns></returns>
    public List<RankingPlayer> GetRankingInfo() { return listPlayer; }

    /// <summary>
    /// 添加帮助信息
    /// </summary>
    void AddMy()
    {
    }

    /// <summary>
    /// 移除帮助信息
    /// </summary>
    void RemoveMy()
    {
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID == "-1")
            {
                listPlayer.Remove(listPlayer[i]);
            }
        }
    }

    /// <summary>
    /// 获取Facebookdd排行榜信息
    /// </summary>
    /// <returns></returns>
    public List<RankingPlayer> GetFBRankingInfo() { return listFBPlayer; }

    /// <summary>
    /// 设置超越信息
    /// </summary>
    public void SetAbovePlayers(int mBefore, int mCurr)
    {
        // Collects entries scoring strictly between the two values: with mBefore 100 and mCurr
        // 250, a score of 150 is taken but 100 and 250 are not. aboveFBList is only cleared.
        aboveList.Clear();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_Score > mBefore && listPlayer[i].m_Score < mCurr)
            {
                aboveList.Add(listPlayer[i]);
            }
        }
        aboveFBList.Clear();
    }

    public RankingPlayer GetUpper ()
	{
        // Walks down from the top while scores exceed the history score and returns the last such
        // entry, the one ranked just above. Returns null when the list is empty or the top score
        // is not higher.
        int _meter = ModuleManager.GetGameDataModule().HistoryScore();
        RankingPlayer _upperPlayer = null;
        if (listPlayer.Count != 0)
        {
            for(int i = 0; i != listPlayer.Count; i++)
            {
                if (listPlayer[i].m_Score > _meter)
                    _upperPlayer = listPlayer[i];
                else
                    break;
            }
        }
        return _upperPlayer;
    }

    public RankingPlayer GetLower ()
	{
        // Mirrors GetUpper from the bottom of the list: returns the highest-placed entry whose
        // score is still below the history score, or null.
        int _meter = ModuleManager.GetGameDataModule().HistoryScore();
        RankingPlayer _lowerPlayer = null;
        if (listPlayer.Count != 0)
        {
            for (int i = listPlayer.Count-1; i >= 0; i--)
            {
                if (listPlayer[i].m_Score < _meter)
                    _lowerPlayer = listPlayer[i];
                else
                    break;
            }
        }
        return _lowerPlayer;
     }

    public RankingPlayer GetMe ()
	{
        return null;
	}

    public RankingPlayer GetFBMe()
    {
        return null;
    }

    public RankingPlayer IsAbovePlayer(int mBefore, int mCurr)
    {
        return null;
    }
}
