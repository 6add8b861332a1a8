/*
 * Combines settings stored in PlayerPrefs with lookups into local model tables. It registers for
 * event 25 and saves the audio on/off flag that event carries. Role unlocks are appended to an
 * underscore-joined id string. Wave lookups read Cannon_wave and Cannon_wave2 rows, and
 * getGroupIdList picks one of four obstacle group strings at random and splits it. The last login
 * time and the time-package flag are also kept in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;

public class ReadExcelDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    public string GetName()
    {
        return DataNames.ExcelDataModule;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Event 25 must carry a boxed bool, and RegisterEvents registers that same id, so the two
        // must stay in step.
        int id = eventObject.m_eventId;
        switch (id)
        {
            case 25:
                {
                    bool isAudioOpen = (bool)eventObject.m_eventObject;
                    SetIsAudioOpen(isAudioOpen);
                    break;
                }
        }
    }

    public bool IsAudioOpen
    {
        get
        {
            // Defaults to on (1) when nothing has been saved.
            return PlayerPrefs.GetInt("IsAudioOpen", 1) == 1 ? true : false;
        }
    }

    public void SetIsAudioOpen(bool isAudioOpen)
    {
        PlayerPrefs.SetInt("IsAudioOpen", isAudioOpen ? 1 : 0);
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister(25, this);
    }

    /// <summary>
    /// 解锁角色
    /// </summary>
    /// <param name="roleId"></param>
    public void ResolveRoleAnyway(int roleId)
    {
        var localModel = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance();

        int dic_count = localModel.GetAllElements().Count;
        // Accepts any id up to the row count, without checking or deducting stars.
        if (roleId <= dic_count)
        {
            SaveUnlockId(roleId);
        }
    }

    public GameDataModule GetGameDataModule
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    /// <summary>
    /// 解锁角色
    /// </summary>
    /// <param name="roleId"></param>
    public void ResolveRole(int roleId)
    {
        var localModel = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance();

        int dic_count = localModel.GetAllElements().Count;
        if (roleId <= dic_count)
        {
            // Unlocks only when the stored star count covers NeedStar, then raises event 21 with
            // the stars left over: 30 stars and a NeedStar of 20 sends 10. This method does not
            // write the star count itself.
            if (localModel.GetElementById(roleId).NeedStar <= LocalDatabase.StarCount)
            {
                SaveUnlockId(roleId);
                int updateStar = LocalDatabase.StarCount - localModel.GetElementById(roleId).NeedStar;
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(21,updateStar));
                UmengUtils.m_builder.SendMessageByID(GAEventType.RESOLVE_ROLE_SUCCESS, roleId.ToString());
            }
        }
    }

    public void SaveUnlockId(int id)
    {
        // Appends "_" and the id to the stored list, which defaults to "2" when unset, so
        // unlocking 3 and then 5 gives "2_3_5". Duplicate ids are not filtered out.
        string ids = PlayerPrefs.GetString("RoleUnlockIds", "2") + "_" + id;
        PlayerPrefs.SetString("RoleUnlockIds", ids);
    }

    public void UpdateGameOverTimes()
    {
        // Increments a persistent counter that starts from 0.
        int gameOverTimes = PlayerPrefs.GetInt("GameOverTimes", 0) + 1;
        PlayerPrefs.SetInt("GameOverTimes", gameOverTimes);
    }

    /// <summary>
    /// 获取波次
    /// </summary>
    /// <param name="id">波次表Id</param>
    /// <returns></returns>
    public LocalModels.Bean.Cannon_wave getWaveById(int id)
    {
        var size = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetAllElements().Count;
        LocalModels.Bean.Cannon_wave wave;
        // Ids past the table size fall back to the row whose id equals the size, e.g. size 40 and
        // id 55 returns row 40.
        if (id <= size)
        {
            wave = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetElementById(id);
        }
        else
        {
            wave = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetElementById(size);
        }
        return wave;
    }

    /// <summary>
    /// 获取波次2
    /// </summary>
    /// <param name="id">波次表Id</param>
    /// <returns></returns>
    public LocalModels.Bean.Cannon_wave2 getWave2ById(int id)
    {
        // No clamping is done here, unlike in getWaveById.
        LocalModels.Bean.Cannon_wave2 wave = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_wave2ModelInstance().GetElementById(id);
        return wave;
    }

    /// <summary>
    /// 获取随机组Id集合
    /// </summary>
    /// <param name="wave"></param>
    /// <returns></returns>
    public System.Collections.Generic.List<string> getGroupIdList(LocalModels.Bean.Cannon_wave wave)
    {
        System.Collections.Generic.List<string> list = null;
        // Random.Range with int arguments excludes the maximum, so r is 1 to 4 and exactly one of
        // the four branches runs.
        int r = UnityEngine.Random.Range(1, 5);
        if (r == 1)
        {
            list = wave.obstacleRandomGroup1.Split(';').ToList<string>();
        }
        if (r == 2)
        {
            list = wave.obstacleRandomGroup2.Split(';').ToList<string>();
        }
        if (r == 3)
        {
            list = wave.obstacleRandomGroup3.Split(';').ToList<string>();
        }
        if (r == 4)
        {
            list = wave.obstacleRandomGroup4.Split(';').ToList<string>();
        }
        return list;
    }

    /// <summary>
    /// 获取随机组Id集合2
    /// </summary>
    /// <param name="wave"></param>
    /// <returns></returns>
    public System.Collections.Generic.List<string> getGroupIdList(LocalModels.Bean.Cannon_wave2 wave)
    {
        System.Collections.Generic.List<string> list = null;
        // Uses the same random choice among four groups as the Cannon_wave overload.
        int r = UnityEngine.Random.Range(1, 5);
        if (r == 1)
        {
            list = wave.obstacleRandomGroup1.Split(';').ToList<string>();
        }
        if (r == 2)
        {
            list = wave.obstacleRandomGroup2.Split(';').ToList<string>();
        }
        if (r == 3)
        {
            list = wave.obstacleRandomGroup3.Split(';').ToList<string>();
        }
        if (r == 4)
        {
            list = wave.obstacleRandomGroup4.Split(';').ToList<string>();
        }
        return list;
    }

    /// <summary>
    /// 上次登录时间
    /// </summary>
    public System.DateTime GetLastLoginTime()
    {
        string date = PlayerPrefs.GetString("LastLoginTime");
        // Writes the current time on the first call, so a fresh install returns the current time
        // instead of parsing an empty string.
        if (date == string.Empty)
        {
            SetLastLoginTime();
        }
        date = PlayerPrefs.GetString("LastLoginTime");
        return DateTimeTool.StringToDateTime(date);
    }

    public void SetLastLoginTime()
    {
        // Saved in DateTimeTool's string format, which StringToDateTime reads back in
        // GetLastLoginTime.
        PlayerPrefs.SetString("LastLoginTime", DateTimeTool.DateTimeToString(DateTimeTool.NowTime));
    }

    public bool IsOpenTimePackage
    {
        get
        {
            // An unset value reads as false.
            return PlayerPrefs.GetInt("IsOpenTimePackage", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("IsOpenTimePackage", value ? 1 : 0);
        }
    }

}
