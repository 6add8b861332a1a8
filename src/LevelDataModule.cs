/*
 * Builds an in-memory map of chapters from the chapter table and fills each chapter with its
 * levels from the level table. It also loads, for every level ID, an unlocked flag that is kept in
 * ModulePrefs. The current level is held as an in-chapter index in ModulePrefs, while the chapter
 * is held only in curChapter, and the two together pick the level that is started or restarted
 * through EventDispatcher. A next-level ID is cached in mNextLevelID and is refreshed only by
 * SaveLevelID and RefreshNextLevelID.
 */
using LocalModels;
using LocalModels.Bean;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class LevelDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{

    public bool isSelectingLVL;
    public IList<Cannon_level> ltl;

    public int curChapter = 1;
    public Dictionary<int, ChapterDataElement> chapterDic = new Dictionary<int, ChapterDataElement>();
    Dictionary<int, bool> dicUnLockLevel = new Dictionary<int, bool>();
    public LevelDataModule()
    {
        var dicChapter = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_chapterModelInstance().GetAllElements();
        for (int i = 0; i < dicChapter.Count; i++)
        {
            // Chapters are keyed by their table ID, so a duplicate ID keeps only the last row.
            chapterDic[dicChapter[i].ID] = new ChapterDataElement(dicChapter[i]);
        }

        ltl = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_levelModelInstance().GetAllElements();
        for (int i = 0; i < ltl.Count; i++)
        {
            // A level joins the chapter whose ID equals its shopID; a level with no matching
            // chapter is left out of every chapter but still gets an unlock entry below.
            if (chapterDic.ContainsKey(ltl[i].shopID))
            {
                chapterDic[ltl[i].shopID].AddLvl(new LevelDataElement(ltl[i]));
            }

            string key = string.Format("Chapter_ID_{0}", ltl[i].ID);
            // A level counts as unlocked when its "Chapter_ID_{ID}" prefs key exists, whatever its
            // value, or always when unlockAllLevels is set.
            dicUnLockLevel[ltl[i].ID] = GameLauncher.instance.unlockAllLevels ? GameLauncher.instance.unlockAllLevels : ModulePrefs.HasKey(key);
        }
    }

    /// <summary>
    /// 当前关卡索引
    /// </summary>
    /// <returns></returns>
    public int GetCurrentLevelIndex()
    {
        // This is the level's in-chapter index, matched against data.index rather than the level
        // ID, and it defaults to 1; one value is shared by all chapters.
        return ModulePrefs.GetInt("curLvl_Index", 1);
    }
    public void SetCurrentLevelIndex(int index)
    {
        ModulePrefs.SetInt("curLvl_Index", index);
    }

    public string CurrChapter_LevelID
    {
        get
        {
            // For example, chapter 2 with index 5 gives "2_5".
            return curChapter + "_" + GetCurrentLevelIndex();
        }
    }

    GameDataModule GameDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    #region  ZS_DATA_INTERFACE
    public string GetName()
    {
        return DataNames.LEVEL;
    }
    #endregion

    #region ZS_EVENT_EXECUTE
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }
    #endregion

    public ChapterDataElement GetChapterDataElement(int chapter)
    {
        return chapterDic.ContainsKey(chapter) ? chapterDic[chapter] : null;
    }

    public ChapterDataElement GetCurrChapterDataElement()
    {
        return chapterDic.ContainsKey(curChapter) ? chapterDic[curChapter] : null;
    }

    /// <summary>
    /// 获得当前chapter下的当前关
    /// </summary>
    /// <returns></returns>
    public LevelDataElement GetCurrentLevelElement()
    {
        return GetLevelDataElement(curChapter, GetCurrentLevelIndex());
    }

    /// <summary>
    /// 获得指定chapter下的指定关
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="lvl_index"></param>
    /// <returns></returns>
    public LevelDataElement GetLevelDataElement(int chapter, int lvl_index)
    {
        // The chapter lookup throws KeyNotFoundException for an unknown chapter, while Find
        // returns null when no level in it has that index.
        return chapterDic[chapter].listLevel.Find(it => it.data.index == lvl_index);
    }

    public bool IsUnLockLevel(int ID)
    {
        // ID 0 always counts as unlocked; any other ID must have been loaded in the constructor,
        // or the dictionary lookup throws.
        if (ID == 0)
        {
            return true;
        }
        else
        {
            return dicUnLockLevel[ID];
        }
    }

    public bool IsUnLockItem(PropsDataModule.PropType type)
    {
        string key = "IsUnLockItem_" + (int)type;
        return ModulePrefs.HasKey(key);
    }

    public void SaveLevelID(int ID)
    {
        // Sets the memory flag and the prefs key together so that they agree, then recomputes the
        // cached next level.
        dicUnLockLevel[ID] = true;
        string key = string.Format("Chapter_ID_{0}", ID);
        ModulePrefs.SetInt(key, 1);
        mNextLevelID = GetNextLevelID();
    }

    /// <summary>
    /// 当前chapter最后一关是否解锁
    /// </summary>
    /// <returns></returns>
    public bool IsUnLockLastLvl_CurChapter()
    {
        return IsUnLockLastLvl(curChapter);
    }

    bool IsUnLockLastLvl(int chapterID)
    {
        // Finds the highest index in the chapter; Max throws InvalidOperationException if the
        // chapter has no levels.
        int maxIndex = chapterDic[chapterID].listLevel.Max(it => it.data.index);
        LevelDataElement levelData = GetLevelDataElement(chapterID, maxIndex);
        return IsUnLockLevel(levelData.data.ID);
    }

    /// <summary>
    /// 下一关在当前Chapter是否存在
    /// </summary>
    /// <returns></returns>
    public bool IsHasNextLvl()
    {
        // For example, if index 3 is current, this checks whether the chapter has a level with
        // index 4.
        int ID = GetCurrentLevelIndex() + 1;
        LevelDataElement levelData = GetLevelDataElement(curChapter, ID);
        return levelData != null;
    }

    /// <summary>
    /// 当前没有通关的关卡
    /// </summary>
    /// <returns></returns>
    public int GetNextLevelID()
    {
        // Returns the ID of the first level, in list order, whose GetLVL_Process() returns 1, or
        // -1 if there is none.
        for (int i = 0; i < GetCurrChapterDataElement().listLevel.Count; i++)
        {
            if (GetCurrChapterDataElement().listLevel[i].GetLVL_Process() == 1)
            {
                return GetCurrChapterDataElement().listLevel[i].data.ID;
            }
        }

        return -1;
    }

    int mNextLevelID;
    public int GetNextLevelIDForce()
    {
        // Holds 0 until SaveLevelID or RefreshNextLevelID has run at least once.
        return mNextLevelID;
    }

    public void RefreshNextLevelID()
    {
        mNextLevelID = GetNextLevelID();
        
    }

    public void StartNextLvl(bool enterLevel = true)
    {
        LevelDataModule levelDataModule = ModuleManager.GetLevelDataModule();
        // The index is read and written through the module that ModuleManager returns, while the
        // level is looked up in this instance's curChapter.
        int ID = levelDataModule.GetCurrentLevelIndex() + 1;
        LevelDataElement levelData = GetLevelDataElement(curChapter, ID);
        // When there is no next level in the chapter, nothing changes and no event fires; with
        // enterLevel false, the index still advances but no event is raised.
        if (levelData != null)
        {
            levelDataModule.SetCurrentLevelIndex(ID);
            if (enterLevel)
            {
                // The payload is the chapter and index joined by "|", for example "1|4".
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + ID);
            }
        }
    }

    public void RestartCurLvl()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + GetCurrentLevelIndex());
    }


    public bool IsClearFirstLevel() {
        // Checks whether the level at index 1 of chapter 1 is unlocked.
        return IsUnLockLevel(GetChapterDataElement(1).GetLevelAsIndex(1).data.ID);
    }
    

    public bool IsFirstClickLevel()
    {
        // Reads false until SaveClickLevel has stored true.
        return ModulePrefs.GetBool("Prefs_IsFirstClickLevel", false);
    }
    public void SaveClickLevel()
    {
        ModulePrefs.SetBool("Prefs_IsFirstClickLevel", true);
    }
}
