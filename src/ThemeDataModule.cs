/*
 * Keeps each theme's save data, a trial count and an unlock flag, in ModulePrefs, along with the
 * selected theme, which the e_ChangeTheme event sets once RegisterEvents has subscribed this
 * module. themeDataDic is filled lazily, once, from every Theme_sheet row, and is then the cache
 * that all reads go through. SaveThemeData updates that cache and writes both values back. A theme
 * with no sheet row is missing from the cache, so looking it up throws KeyNotFoundException.
 */
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;

public class ThemeDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    private const string KEY_CUR_THEME = "CurThemeType";
    /// <summary>
    /// Per-theme keys get the numeric theme ID appended, so type 2 uses Theme_TryTimes_2 and
    /// Theme_UnlockState_2.
    /// </summary>
    private const string KEY_TRY_TIMES = "Theme_TryTimes_";
    private const string KEY_UNLOCK_STATE = "Theme_UnlockState_";

    private Dictionary<ThemeType, ThemeDataInfo> _themeDataDic;

    public string GetName()
    {
        return DataNames.Theme;
    }

    //选用主题：没有地图时（主页）也记下，下一张地图按它加载
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        if (eventObject.m_eventId == (int)EventNameList.e_ChangeTheme)
        {
            curThemeType = (ThemeType)eventObject.m_eventObject;
        }
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister((int)EventNameList.e_ChangeTheme, this);
    }

    /// <summary>
    /// 每个主题（Theme_sheet 一行，ID 即 ThemeType）的存档数据
    /// </summary>
    public Dictionary<ThemeType, ThemeDataInfo> themeDataDic
    {
        get
        {
            if (_themeDataDic == null)
            {
                _themeDataDic = new Dictionary<ThemeType, ThemeDataInfo>();
                foreach (Theme_sheet sheet in ZS_Entity<LocalModelManager>.GetEntity().GetTheme_sheetModelInstance().GetAllElements())
                {
                    ThemeDataInfo info = new ThemeDataInfo();
                    info.type = (ThemeType)sheet.ID;
                    info.tryTimes = ModulePrefs.GetInt(KEY_TRY_TIMES + sheet.ID, 0);
                    info.unlockState = ModulePrefs.GetInt(KEY_UNLOCK_STATE + sheet.ID, 0);
                    // Assigning through the indexer means a repeated sheet ID keeps the last row
                    // instead of throwing.
                    _themeDataDic[info.type] = info;
                }
            }
            return _themeDataDic;
        }
    }

    //当前主题
    public ThemeType curThemeType
    {
        get { return (ThemeType)ModulePrefs.GetInt(KEY_CUR_THEME, (int)ThemeType.Point); }
        set { ModulePrefs.SetInt(KEY_CUR_THEME, (int)value); }
    }

    public ThemeDataInfo GetCurThemeData()
    {
        return themeDataDic[curThemeType];
    }

    //默认主题总是解锁的
    public bool IsUnlockTheme(ThemeType type)
    {
        return type == ThemeType.Point || themeDataDic[type].unlockState == 1;
    }

    //已解锁或还有试玩次数
    public bool IsCanCurPlayTheme()
    {
        return IsUnlockTheme(curThemeType) || GetCurThemeData().tryTimes > 0;
    }

    /// <summary>
    /// Changes made to the object returned by GetCurThemeData are written to ModulePrefs only when
    /// this runs.
    /// </summary>
    public void SaveCurThemeData()
    {
        SaveThemeData(GetCurThemeData());
    }

    public void SaveThemeData(ThemeDataInfo info)
    {
        themeDataDic[info.type] = info;
        ModulePrefs.SetInt(KEY_TRY_TIMES + (int)info.type, info.tryTimes);
        ModulePrefs.SetInt(KEY_UNLOCK_STATE + (int)info.type, info.unlockState);
    }

    public class ThemeDataInfo
    {
        public ThemeType type;
        //试玩次数
        public int tryTimes;
        //1 已解锁
        public int unlockState;
    }
}
