/*
 * Keeps the turntable's state in preferences and picks spin results. The constructor copies the
 * table and random rows from LocalModelManager. Daily spin counters are read and written through
 * ModulePrefs properties; IsNewDay and SetNewData reset them once per calendar day. Two stored
 * countdowns (next show, and the main-button entry) are restored by the Init methods. Those
 * methods subtract the seconds since a saved tick timestamp, and DoController then lowers each
 * countdown by one per call. DoRandom draws a row by weight and, after a long streak, draws only
 * from the isLeast rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LocalModels.Bean;

public class TurntableDataModule : ZS_DATA_INTERFACE,ZS_EVENT_EXECUTE
{

    /// <summary>
    /// Both lists are filled once, in the constructor, and are not reloaded later. GetReward and
    /// DoRandom index into listTable directly.
    /// </summary>
    private List<Turntable_table> listTable = new List<Turntable_table>();
    private List<Turntable_random> listRandom = new List<Turntable_random>();

    /// <summary>
    /// In-memory copies of the two countdowns. Each change is written back through
    /// SetLeftShowTurntable or SetMainEnterLeftShowTurntable, so the stored value follows them.
    /// </summary>
    public int left_next_show_turn = 0;
    public int left_turn_main_btn = 0;

    /// <summary>
    /// Set once each Init method has applied the elapsed time. Later calls then return early, so
    /// time away is not subtracted twice.
    /// </summary>
    private bool isInitLeftNext = false;
    private bool isInitLeftMainBtn = false;

    public TurntableDataModule()
    {
        listTable = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetTurntable_tableModelInstance().GetAllElements().ToList();
        listRandom = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetTurntable_randomModelInstance().GetAllElements().ToList();
    }

    public List<Turntable_table> ListTable
    {
        get { return listTable; }
    }
    public List<Turntable_random> ListRandom
    {
        get { return listRandom; }
    }

    /// <summary>
    /// Each call lowers any countdown still above zero by one and stores it, but only while
    /// LocalTime.HaveLocal. The main-button countdown also fires Turntable_Miss_Left_Time on every
    /// step through its setter.
    /// </summary>
    public void DoController()
    {
        if(LocalTime.HaveLocal){
            if(left_next_show_turn > 0){
                left_next_show_turn--;
                SetLeftShowTurntable(left_next_show_turn);
            }
            if(left_turn_main_btn > 0){
                left_turn_main_btn--;
                SetMainEnterLeftShowTurntable(left_turn_main_btn);
            }
        }
    }

    public int GetTotalTimes()
    {
        return 10;
    }

    /// <summary>
    /// Sums the four remaining-use counters. With the stored defaults (1 free, 3 diamond, 3 video,
    /// 3 discount) this gives 10.
    /// </summary>
    public int GetLeftTotalTimes()
    {
        return FreeTimes + DiamonTimes + FressTimes_Video + Extract_DiscountTimes;
    }

    public int TurnTableTimes
    {
        get { return ModulePrefs.GetInt("Prefs_TurntableTimes", 0); }
        set { ModulePrefs.SetInt("Prefs_TurntableTimes", value); }
    }

    /// <summary>
    /// All four daily counters clamp writes to 0..999999, so a decrement below zero is stored as 0.
    /// The free counter defaults to 1 when nothing is stored.
    /// </summary>
    public int FreeTimes
    {
        get { return ModulePrefs.GetInt("Prefs_TurntabelFreeTimes", 1); }
        set { ModulePrefs.SetInt("Prefs_TurntabelFreeTimes", Mathf.Clamp(value, 0, 999999)); }
    }

    public int DiamonTimes
    {
        get { return ModulePrefs.GetInt("Prefs_TurntabelDiamon", 3); }
        set { ModulePrefs.SetInt("Prefs_TurntabelDiamon", Mathf.Clamp(value, 0, 999999)); }
    }

    public int FressTimes_Video
    {
        get { return ModulePrefs.GetInt("Prefs_TurntabelFreeTimes_Video", 3); }
        set { ModulePrefs.SetInt("Prefs_TurntabelFreeTimes_Video", Mathf.Clamp(value, 0, 999999)); }
    }

    public int TurnTimes
    {
        get { return ModulePrefs.GetInt("Prefs_TurnTimes", 0); }
        set { ModulePrefs.SetInt("Prefs_TurnTimes", value); }
    }

    public int Extract_DiscountTimes
    {
        get { return ModulePrefs.GetInt("Prefs_TurntabelExtract_Discount", 3); }
        set { ModulePrefs.SetInt("Prefs_TurntabelExtract_Discount", Mathf.Clamp(value, 0, 999999)); }
    }

    public int Extract_Discount_Cost
    {
        get { return 6; }
    }

    /// <summary>
    /// Compares today's year_month_day string, with no zero padding, against the stored one. A
    /// missing key reads as an empty string, so the first run always counts as a new day.
    /// </summary>
    public bool IsNewDay()
    {
        string dateTime = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        if (ModulePrefs.GetString("Prefs_TurntabelDataTime", string.Empty) != dateTime)
        { return true; }

        return false;
    }

    /// <summary>
    /// Restores the daily counters to their defaults and zeroes TurnTimes. It then saves today's
    /// date string, so IsNewDay returns false until the date changes. Listeners are told through
    /// OnRefreshTurntableDataTime.
    /// </summary>
    public void SetNewData()
    {
        Extract_DiscountTimes = 3;
        FressTimes_Video = 3;
        FreeTimes = 1;
        DiamonTimes = 3;
        TurnTimes = 0;

        string dateTime = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        if (ModulePrefs.GetString("Prefs_TurntabelDataTime", string.Empty) != dateTime)
        {
            ModulePrefs.SetString("Prefs_TurntabelDataTime", dateTime);
        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTurntableDataTime, true);
    }

    /// <summary>
    /// Restores the next-show countdown after time away. For example, with 300 stored and a saved
    /// time 120 seconds ago, the countdown becomes 180. With 400 seconds gone it would become 0
    /// instead of going negative. It does nothing when no local time is available or the stored
    /// countdown is 0. In those cases the flag stays unset, so a later call can still run.
    /// </summary>
    public void InitTurnInteralLeftTime(){
        if(isInitLeftNext){return;}
        if(!LocalTime.HaveLocal || GetLeftShowTurntable() == 0){return;}

        left_next_show_turn = GetLeftShowTurntable();

        DateTime old_time = GetOldTime();
        TimeSpan time_span = new TimeSpan(LocalTime.now.Ticks - old_time.Ticks);
        if(time_span.TotalSeconds > 0){
            left_next_show_turn -= (int)time_span.TotalSeconds;
            if(left_next_show_turn < 0){
                left_next_show_turn = 0;
            }
            SetLeftShowTurntable(left_next_show_turn);
        }
        isInitLeftNext = true;
    }

    /// <summary>
    /// Works like InitTurnInteralLeftTime, but for the main-button countdown. It also moves the
    /// saved main-enter timestamp to now after subtracting, and it always fires
    /// Turntable_Miss_Left_Time once it finishes.
    /// </summary>
    public void InitTurnMissLeftTime(){
        if(isInitLeftMainBtn){return;}
        if(!LocalTime.HaveLocal || GetMainEnterLeftShowTurntable() == 0){return;}

        left_turn_main_btn = GetMainEnterLeftShowTurntable();

        DateTime old_time = GetOldTime_MainEnter();
        TimeSpan time_span = new TimeSpan(LocalTime.now.Ticks - old_time.Ticks);
        if(time_span.TotalSeconds > 0){
            left_turn_main_btn -= (int)time_span.TotalSeconds;
            if(left_turn_main_btn < 0){
                left_turn_main_btn = 0;
            }
            SetMainEnterLeftShowTurntable(left_turn_main_btn);
            SaveOldTime_MainEnter();
        }
        isInitLeftMainBtn = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Miss_Left_Time, left_turn_main_btn);
    }

    /// <summary>
    /// The timestamp is kept as a string of DateTime ticks and parsed back with long.Parse. With no
    /// local time or no saved key it returns now, which makes the elapsed span in the Init method
    /// zero.
    /// </summary>
    public DateTime GetOldTime(){
        if(!LocalTime.HaveLocal){return LocalTime.now;}
        if(!ModulePrefs.HasKey("turntable_old_time")){
            return LocalTime.now;
        }
        long old_time = long.Parse(ModulePrefs.GetString("turntable_old_time",LocalTime.now.Ticks.ToString()));
        DateTime data_time = new DateTime(old_time);
        return data_time;
    }

    public void SaveOldTime(){
        if(LocalTime.HaveLocal){
            ModulePrefs.SetString("turntable_old_time",LocalTime.now.Ticks.ToString());
        }
    }

    public DateTime GetOldTime_MainEnter(){
        if(!LocalTime.HaveLocal){return LocalTime.now;}
        if(!ModulePrefs.HasKey("turntable_old_time_main_enter")){
            return LocalTime.now;
        }
        long old_time = long.Parse(ModulePrefs.GetString("turntable_old_time_main_enter",LocalTime.now.Ticks.ToString()));
        DateTime data_time = new DateTime(old_time);
        return data_time;
    }

    public void SaveOldTime_MainEnter(){
        if(LocalTime.HaveLocal){
            ModulePrefs.SetString("turntable_old_time_main_enter",LocalTime.now.Ticks.ToString());
        }
    }

    /// <summary>
    /// The turntable may show only after more than 5 games, when local time is available, and when
    /// the next-show countdown has reached 0.
    /// </summary>
    public bool IsCanShowTurntable(){
        int game_times = GameDataModule.GetGameTimes();
        if(game_times <= 5){return false;}
        if(!LocalTime.HaveLocal){return false;}
        if(GetLeftShowTurntable() > 0){return false;}
        return true;
    }

    public int GetShowTurntableP(){
        return ModulePrefs.GetInt("turntable_p",0);
    }

    /// <summary>
    /// Each call adds 10 to the stored value. After three calls from 0 it reads 30, until
    /// ClearTurntableP sets it back to 0.
    /// </summary>
    public void AddShowTurntableP(){
        int now_p = GetShowTurntableP();
        now_p += 10;
        ModulePrefs.SetInt("turntable_p",now_p);
    }

    public void ClearTurntableP(){
        ModulePrefs.SetInt("turntable_p",0);
    }

    /// <summary>
    /// Resets the same four counters as SetNewData. It does not touch TurnTimes, the saved date, or
    /// fire any event.
    /// </summary>
    public void InitData()
    {
        Extract_DiscountTimes = 3;
        FressTimes_Video = 3;
        FreeTimes = 1;
        DiamonTimes = 3;
    }

    public int GetLeftShowTurntable(){
        return ModulePrefs.GetInt("turntable_show_left_time",0);
    }

    public void SetLeftShowTurntable(int left){
        ModulePrefs.SetInt("turntable_show_left_time",left);
    }
    public int GetMainEnterLeftShowTurntable(){
        return ModulePrefs.GetInt("turntable_show_left_time_main_enter",0);
    }

    /// <summary>
    /// Every write, including each step from DoController and the clear below, also broadcasts the
    /// new value.
    /// </summary>
    public void SetMainEnterLeftShowTurntable(int left){
        ModulePrefs.SetInt("turntable_show_left_time_main_enter",left);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Miss_Left_Time, left);
    }

    public void ClearMainEnterLeftShowTurntable(){
        left_turn_main_btn = 0;
        SetMainEnterLeftShowTurntable(0);
    }

    /// <summary>
    /// Returns the ID of the chosen row, or -1 only if no draw ran. When the stored streak counter
    /// is 9 or more and some rows have isLeast == 1, the draw uses only those rows, weighted by
    /// weightLeast. Otherwise all rows are drawn by weight. Whenever the result is an isLeast row,
    /// from either path, the counter is reset to 0. This method never raises it.
    /// </summary>
    public int DoRandom()
    {
        int ID = -1;
        List<int> listWeight = new List<int>();
        bool isLeast = false;
        int leastIndex = ModulePrefs.GetInt("Prefs_TurntabelLeast_None", 0);
        if (leastIndex >= 9)
        {
            List<Turntable_table> leastList = listTable.FindAll(it => it.isLeast == 1);
            if (leastList.Count != 0)
            {
                listWeight.Clear();
                
                for (int i = 0; i < leastList.Count; i++)
                {
                    listWeight.Add(leastList[i].weightLeast);
                }

                // The index returned for listWeight is used directly on leastList, because the
                // weights were added in the same order as the rows.
                int index = ExtendTools.ListIntRandIndexForWeight(listWeight);
                Turntable_table data = leastList[index];
                ID = data.ID;
                isLeast = true;
            }
        }
        if (!isLeast)
        {
            listWeight.Clear(); 
            for (int i = 0; i < listTable.Count; i++)
            {
                listWeight.Add(listTable[i].weight);
            }
            int index = ExtendTools.ListIntRandIndexForWeight(listWeight);
            ID = listTable[index].ID;
            if (listTable[index].isLeast == 1)
            {
                isLeast = true;
            }
        }

        if (isLeast)
        {
            ModulePrefs.SetInt("Prefs_TurntabelLeast_None", 0);
        }
        return ID;
    }

    /// <summary>
    /// Assumes listTable is ordered so that the row with ID n sits at position n-1: ID 1 gives
    /// index 0. An ID outside 1..Count throws.
    /// </summary>
    public Turntable_table GetReward(int mID)
    {
        return listTable[mID - 1];
    }

    /// <summary>
    /// count stays 0, so the loop returns the first entry whose num is above 0. If no entry has num
    /// above 0, it returns the last entry, and an empty ListRandom gives null.
    /// </summary>
    Turntable_random GetRandomAsCount()
    {
        int count = 0;
        Turntable_random turb = null;
        for (int i = 0; i < ListRandom.Count; i++)
        {
            if (count < ListRandom[i].num)
            {
                turb = ListRandom[i];
                break;
            }
            else if (count >= ListRandom[i].num)
            {
                if (i < ListRandom.Count - 1 && count < ListRandom[i+1].num)
                {
                    turb = ListRandom[i + 1];
                    break;
                }
                else if (i == ListRandom.Count - 1)
                {
                    turb = ListRandom[i];
                    break;
                }
            }
        }
        return turb;
    }
    
    public string GetName()
    {
        return DataNames.TurntableDataModule;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }
}
