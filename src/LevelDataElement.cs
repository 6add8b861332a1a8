/*
 * Wraps one level row. At construction it splits the map strings into arrays and restores the
 * saved score from ModulePrefs; afterwards it derives the star count from that score and the
 * unlock progress from the level data module. SaveData writes the score back under the same key
 * the constructor reads, records the level ID through the level data module and sends analytics
 * events.
 */
using System;
using UnityEngine;
using LocalModels.Bean;
using LocalModels;

/// <summary>
/// 关卡数据
/// </summary>
public class LevelDataElement
{
    /// <summary>
    /// 得分
    /// </summary>
    public int score;
	
	public LocalModels.Bean.Cannon_level data;

    //地图字串数组
    string[] levels;//地图字符串
    string[] starLevels;//地图位置开始（可以为空）
    string[] endLevels;//地图位置结束（可以为空）
    
    public enum Level_State
    {
        Lock,//未解锁所以关卡关闭
        Locking,//未解锁关卡所需的前置解锁
        UnLocked//已经解锁
    }

    public LevelDataElement(LocalModels.Bean.Cannon_level mData)
    {
        data = mData;

        levels = data.map.Split(',');
        // startAndEndMap must hold a ';' because element 1 is read; "1,2;3,4" gives start
        // {"1","2"} and end {"3","4"}, while a string without ';' throws IndexOutOfRangeException.
        starLevels = data.startAndEndMap.Split(';')[0].Split(',');
        endLevels = data.startAndEndMap.Split(';')[1].Split(',');

        string key = string.Format("Chapter_ID_{0}_Data", data.ID);
        // Without a saved entry, score keeps its default of 0.
        if (ModulePrefs.HasKey(key))
        {
            string savedData = ModulePrefs.GetString(key, string.Empty);
            SetData(savedData);
        }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    ChapterDataElement CD
    {
        get
        {
            return GetGameDataModule().LevelDM.GetChapterDataElement(data.shopID);
        }
    }

    public string[] GetLevels()
    {
        return levels;
    }

    public string[] GetStartLevels()
    {
        return starLevels;
    }

    public string[] GetEndLevels()
    {
        return endLevels;
    }

    public void SaveData()
    {
        string key = string.Format("Chapter_ID_{0}_Data", data.ID);
        ModulePrefs.SetString(key, GetData());

        GetGameDataModule().LevelDM.SaveLevelID(data.ID);

        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Complete.Replace("XXX",data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_tongguo_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_tongguo_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
    }

    /// <summary>
    /// 保存每关数据
    /// </summary>
    /// <returns></returns>
    string GetData()
    {
        // For ID 7 and score 80 this yields "7|80"; SetData reads back only the second field.
        return string.Format("{0}|{1}", data.ID, score);
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="data"></param>
    void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return;
        }

        string[] levelDatas = data.Split('|');
        // A saved string lacking '|' or holding a non-numeric score makes this throw.
        score = int.Parse(levelDatas[1]);
    }

    /// <summary>
    /// 最大获得星星个数
    /// </summary>
    /// <returns></returns>
    public int GetMaxStarIcon()
    {
        // Thresholds are strict: 101 gives 3 stars, 100 and 51 give 2, 50 and 11 give 1, and 10 or
        // less gives 0.
        if (score > 100)
        {
            return 3;
        }
        if (score > 50)
        {
            return 2;
        }
        if (score > 10)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 是否解锁
    /// </summary>
    /// <returns></returns>
    public int GetLVL_Process()
    {
        //已经解锁
        bool state4 = GetGameDataModule().LevelDM.IsUnLockLevel(data.ID);
        // Returns 2 when the level itself is unlocked, 0 when any prerequisite is still locked,
        // and otherwise 1; these match the values of UnLocked, Lock and Locking in Level_State.
        if (state4)
        {
            return 2;
        }
        //检查前置是否解锁
        string[] pres = data.preposeID.Split(',');
        // preposeID is a comma-separated ID list such as "3,4"; an empty string splits into one
        // empty item, and int.Parse throws on it.
        for (int i = 0; i < pres.Length; i++)
        {
            int preid = int.Parse(pres[i]);
            bool state2 = GetGameDataModule().LevelDM.IsUnLockLevel(preid);
            if (!state2)
            {
                //前置未解锁
                return 0;
            }
        }
        //前置已经解锁但没有达到解锁条件
        return 1;
    }
    /// <summary>
    /// 获得背景图名称
    /// </summary>
    /// <returns></returns>
    public string GetBackGroundName()
    {
        // BackGroundName holds "name,number": element 0 is the background name, and element 1 is
        // parsed as an int by GetLevelName.
        return data.BackGroundName.Split(',')[0];
    }

    public int GetLevelName()
    {
        return int.Parse(data.BackGroundName.Split(',')[1]);
    }
}
