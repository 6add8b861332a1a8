/*
 * Keeps a countdown for the single box that is currently unlocking. It ticks once a second,
 * unlocks the box when the count reaches zero and broadcasts every change as a box_refreshTime
 * event. Init must run once, after Awake has set the static Instance; it loads the unlocking box,
 * starts the one-second tick and then runs the resume path. On pause or quit the clock's tick
 * count and the remaining seconds are written to PlayerPrefs, and on resume the elapsed wall-clock
 * seconds are subtracted from the countdown. The same tick and pause/resume hooks also drive the
 * shop and homepage gift modules.
 */
using UnityEngine;
public class BoxManager : MonoBehaviour
{
    public static BoxManager Instance;
    /// <summary>
    /// Static flag so that a second copy, created by a later scene load, destroys itself; the first
    /// object stays as Instance because DontDestroyOnLoad keeps it alive.
    /// </summary>
    static bool isExist = false;
    public GameDataModule GameDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public HomepageGiftDataModule HomePageDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }
    //剩余的时间
    private int leftTime = 0;
    //记录状态值
    private string key_pause = "key_pause_t";
    private string key_left = "key_left_t";

    /// <summary>
    /// The box being unlocked, or null. leftTime mirrors its leftTime, and both are decremented
    /// together.
    /// </summary>
    private BoxDataInfo curBoxDataInfo = null;
    private bool _isInit;
    private void Awake()
    {
        if (isExist)
        {            Destroy(gameObject);            return;        }
        isExist = true;
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }

    public void Init()
    {
        // Repeated calls would otherwise add a second box_startTimer listener and start a second
        // repeating tick.
        if (_isInit) return;
        _isInit = true;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_startTimer, OnStartTimer);
        curBoxDataInfo = GetBoxDataInfo_Unlocking();
        leftTime = GetLeftTime();
        // A box whose time already ran out is unlocked straight away.
        if (curBoxDataInfo != null && leftTime <= 0)
        {
            SaveCurBoxData();
        }
        // OnUpdateOfFrame is invoked by name every second after a 0.1 s delay, so renaming that
        // method silently stops the timer.
        InvokeRepeating("OnUpdateOfFrame", 0.1f, 1f);
        OnResume();
    }

    void OnUpdateOfFrame()
    {
        // IsTimer checks curBoxDataInfo for null, so the decrements below never touch a missing
        // box.
        if (IsTimer())
        {
            leftTime--;
            curBoxDataInfo.leftTime--;
            if (leftTime <= 0)
            {
                leftTime = curBoxDataInfo.leftTime = 0;
                SaveCurBoxData();
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }
        ShopDataModule.UpdateOneSec();
        HomePageDM.UpdateOneSec();
    }

    private void OnDisable()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.box_startTimer, OnStartTimer);
    }

    /// <summary>
    /// Reloads the unlocking box after a timer is started elsewhere, so the tick picks it up. If no
    /// box is found, the old leftTime is kept.
    /// </summary>
    private void OnStartTimer(object data)
    {
        curBoxDataInfo = GetBoxDataInfo_Unlocking();
        if (curBoxDataInfo != null)
        {
            this.leftTime = curBoxDataInfo.leftTime;
        }
    }

    void OnApplicationPause(bool isPause_)
    {
        if (isPause_)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }

    void OnPause()
    {
        SavePauseData();
        //发送宝箱通知
        if (IsTimer() && leftTime > 0)
        {
            NotifiyManager.SendNotification(NotifiyManager.boxNotifiyID, leftTime, LanguageManager.GetInfoByID(1054));
        }
        ShopDataModule.OnPause();
        if (HomePageDM != null)
            HomePageDM.OnPause();
    }

    void OnApplicationQuit()
    {
        SavePauseData();
    }

    void OnResume()
    {
        // 重新计算宝箱剩余时间
        ToAddIntervalEnergy();
        // 取消宝箱的通知
        NotifiyManager.CancelNotification(NotifiyManager.boxNotifiyID);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnResume, true);
        ShopDataModule.OnResume();
        if (HomePageDM != null)
            HomePageDM.OnResume();
    }

    void SavePauseData()
    {
        //记录退出的时间
        PlayerPrefs.SetString(key_pause, GetTimeNowTicks().ToString());
        //记录剩余的时间
        PlayerPrefs.SetInt(key_left, leftTime);
        GameDM.BoxDM.SaveBoxColumnData();
        //保存首页礼包数据
        if (HomePageDM != null)
            HomePageDM.OnPause();
    }

    void DeletePauseData()
    {
        PlayerPrefs.DeleteKey(key_pause);
        PlayerPrefs.DeleteKey(key_left);
    }
    /// <summary>
    /// 重新计算暂停时间
    /// </summary>
    void ToAddIntervalEnergy()
    {
        // Nothing is recalculated unless a box is counting.
        if (!IsTimer())
        {
            return;
        }
        string pstStr = PlayerPrefs.GetString(key_pause, string.Empty);
        //判断是否存在退出时间
        if (string.IsNullOrEmpty(pstStr))
        {
            return;
        }
        try
        {
            //保存时间
            long psp_long = long.Parse(pstStr);
            //现在时间
            long now = GetTimeNowTicks();
            System.TimeSpan pst = new System.TimeSpan(psp_long);
            System.TimeSpan ts = new System.TimeSpan(now);
            //差值
            int cuTime = (int)(ts.TotalSeconds - pst.TotalSeconds);
            leftTime -= cuTime;
            leftTime = (int)Mathf.Clamp(leftTime, 0, float.PositiveInfinity);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
            if (curBoxDataInfo != null)
                curBoxDataInfo.leftTime = leftTime;

            if (leftTime == 0)
            {
                SaveCurBoxData();
            }
        }
        catch (System.Exception e)
        {
            // A pause stamp that fails to parse is only logged, and the countdown stays as it was.
            UnityEngine.Debug.Log(e.Message);
        }
        // The saved pause record is dropped once no box is counting; while one still is, the
        // record is kept.
        if (!IsTimer())
        {
            DeletePauseData();
        }
    }


    int GetLeftTime()
    {
        if (curBoxDataInfo == null)
            return 0;
        return curBoxDataInfo.leftTime;
    }

    //获取配置中解锁中的宝箱数据
    BoxDataInfo GetBoxDataInfo_Unlocking()
    {
        return this.GameDM.BoxDM.GetUnlockingBoxDataInfo();
    }


    //是否开始计时
    bool IsTimer()
    {
        // A box at exactly 0 seconds still counts as timing.
        return curBoxDataInfo != null && curBoxDataInfo.unlockState == BoxDataInfo.BoxStateType.Unlocking && curBoxDataInfo.leftTime >= 0;
    }
    //当前时间
    long GetTimeNowTicks()
    {
        return System.DateTime.Now.Ticks;
    }

    //解锁宝箱
    void SaveCurBoxData()
    {
        if (curBoxDataInfo == null)
            return;
        this.GameDM.BoxDM.UnlockedBoxColumn(curBoxDataInfo);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
    }


    /// <summary>
    /// Subtracts v seconds from the running countdown. It returns true only when this cut finishes
    /// the box, and false when no box is timing. For example, with 30 s left and v = 50, both
    /// counts become 0, the box unlocks and the result is true.
    /// </summary>
    public bool CutTime(int v)
    {
        bool r = false;
        if (this.IsTimer())
        {
            this.leftTime -= v;
            curBoxDataInfo.leftTime -= v;
            if (curBoxDataInfo.leftTime <= 0)
            {
                leftTime = curBoxDataInfo.leftTime = 0;
                SaveCurBoxData();
                r = true;
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }
        return r;
    }
}
