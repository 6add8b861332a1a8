/*
 * Transform pool for map pieces loaded from Resources. Start can adopt scene objects listed in
 * PrefabList, then warms two map prefabs by spawning and despawning them. DoSpawn picks a
 * Resources folder from a ThemeType, and DoInit can preload one inactive copy of each map named in
 * the Cannon_level table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LocalModels;
using System;

public class PoolMap : GameObjectPool<Transform>
{
    /// <summary>
    /// Each entry maps a prefab name to its ElementObjectType and an integer, e.g. Group to
    /// ElementObjectType.Group with 50; names are dictionary keys, so a duplicate would throw when
    /// the static field initializes.
    /// </summary>
    public static Dictionary<string, KeyValuePair<ElementObjectType, int>> perLoadDic = new Dictionary<string, KeyValuePair<ElementObjectType, int>>()
    {
        #region 背景场景
        {"BackGround",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"BackGround01",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"BackGround02",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"Hole",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,1)},
        {"LevelEnding",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,1)},
        {"TriggerLevelEnding",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,1)},
        {"TriggerLevelEnding2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,1)},
        {"BackGround03",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},

        {"BackGround04",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"BackGround05",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"BackGroundPath",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,15)},
        {"BackGroundSaw",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,15)},
        {"BackGroundbrand",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        {"BackGroundtube",new KeyValuePair<ElementObjectType, int>(ElementObjectType.BackGround,5)},
        #endregion
        #region 暂时用于游戏中的机关管理器

        {"Group",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Group,50)},
        #endregion
        #region 大炮

        {"BoomRotation",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,15)},
        {"BoomRotation2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,15)},
        {"BoomStatic",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,10)},
        {"BoomMove1",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,10)},
        {"BoomMove2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,10)},
        {"BoomMove3",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,10)},
        {"BoomStaticAutoLaunch",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,10)},
        {"BoomRod",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Cannon,5)},

        #endregion
        #region 障碍物

        {"candestroy",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"Stars",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"Stars_1",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"Stars_2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"IceEnd",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,50)},
        {"ObsA1",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"ObsA2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"ObstacleReflex",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"ObsW1",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObsW2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObsW3",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObstacleWallEmpty",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,5)},

        {"ObstaclePoisonGas",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"candestroy2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObstacleGear",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObstaclePipeline1",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,20)},
        {"ObstaclePipeline2",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,20)},
        {"ObstaclePipeline3",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,20)},
        {"ObstaclePuffer",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,10)},
        {"ObstacleReinforcement",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,20)},
        {"ObstacleSaw",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,20)},
        {"ObsW4",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObsW5",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,30)},
        {"ObstacleLaser",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,5)},
        {"ObstacleRocket",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,2)},
        {"SwitchTrigger",new KeyValuePair<ElementObjectType, int>(ElementObjectType.Obstacle,5)},

        #endregion

    };

    void Start()
    {
        // The adopted objects enter dicPool before YieldMap runs, so they are available to the
        // first spawns.
        if (GameLauncher.instance.jsonMapTest)
        {
            InitMapElement();
        }
        StartCoroutine(YieldMap());
    }
    IEnumerator YieldMap()
    {
        // Spawning loads and caches both prefabs; despawning at the end of the frame parks them
        // inactive, so later spawns of these names reuse them instead of instantiating.
        Transform _obj1 = DoSpawn("1_map6001", transform, ThemeType.Point);
        Transform _obj2 = DoSpawn("1_map6002", transform, ThemeType.Point);
        yield return new WaitForEndOfFrame();
        DoDeSpawn(_obj1);
        DoDeSpawn(_obj2);
    }
    private void DoInit()
    {
        // Each row's map field is a comma list whose items may hold several ids joined by ';'.
        List<LocalModels.Bean.Cannon_level> Cannon_levels = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_levelModelInstance().GetAllElements().ToList();
        string path = "GamePrefab/GamePre/MapPoint_1/";
        for (int i = 0; i < Cannon_levels.Count; i++)
        {
            string[] fields = Cannon_levels[i].map.Split(',');
            for (int j = 0; j < fields.Length; j++)
            {
                // The theme is fixed at 1 and every name resolves under MapPoint_1.
                DoAddDisPool(fields[j], path, 1);
            }
        }
    }
    private void DoAddDisPool(string mField, string mPath, int mTheme)
    {
        string[] fields = mField.Split(';');
        string mName = string.Empty;
        for (int i = 0; i < fields.Length; i++)
        {
            // Example: the field "6001;6002" with theme 1 gives 1_map6001 and 1_map6002.
            mName = string.Format("{0}_map{1}", mTheme, fields[i]);
            // Any existing key, even one with an empty list, skips the name, so each name gets at
            // most one copy here.
            if (!dicPool.ContainsKey(mName))
            {
                // Instances are added inactive.
                addDisPool(mName, mPath, true);
            }
        }
    }

    public Transform DoSpawn(string spawnName, Transform mParent, ThemeType mTheme)
    {
        Transform trans = null;
        // Point reads from MapPoint_1 and Point1 from Point_2; any other theme returns null
        // without touching the pool. Because prefabs are cached by name, a name first loaded from
        // one folder is reused for the other.
        if (mTheme == ThemeType.Point)
        {
            trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity, "GamePrefab/GamePre/MapPoint_1/");
        }
        else if (mTheme == ThemeType.Point1)
        {
            trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity, "GamePrefab/GamePre/Point_2/");
        }
        return trans;
    }

    public Transform DoSpawnNew(string spawnName, Transform mParent, float mAutoDestroyTime = 0)
    {
        // Uses the effect folder rather than a map folder, with optional auto-despawn after
        // mAutoDestroyTime seconds; 0 leaves despawning to the caller.
        Transform trans = Spwan(spawnName, mParent, Vector3.zero, Quaternion.identity, "GamePrefab/GameEffect/");
        //自动销毁时间
        if (mAutoDestroyTime != 0)
        {
            StartCoroutine(YieldDestory(trans, mAutoDestroyTime));
        }
        return trans;
    }
    public Transform CreateElement(string modelName, string path)
    {
        // A null parent places the element at the scene root; the caller chooses the folder.
        Transform trans = Spwan(modelName, null, Vector3.zero, Quaternion.identity, path);

        return trans;
    }
    IEnumerator YieldDestory(Transform mObj, float mTime)
    {
        yield return new WaitForSeconds(mTime);
        DoDeSpawn(mObj);
    }

    public void DoDeSpawn(Transform trans)
    {
        // Despawned pieces are deactivated and moved under the pool root.
        Despwan(trans, true);
    }
    /// <summary>
    /// 初始化研究图元素
    /// </summary>
    void InitMapElement()
    {
        // Walks the list backwards, skipping null entries, and files each object under its objName
        // without renaming it or touching the prefab cache.
        for (int i = PrefabList.instance.list.Count - 1; i >= 0; i--)
        {
            if (PrefabList.instance.list[i] == null) continue;
            if (PrefabList.instance.list[i] != null && dicPool.ContainsKey(PrefabList.instance.list[i].objName) == false)
            {
                dicPool[PrefabList.instance.list[i].objName] = new List<Transform>();
            }
            // Spwan only hands these out when a prefab of that name also loads from the given
            // folder, and Despwan matches by GameObject name, so objName must equal the object's
            // name for the piece to return to the pool.
            dicPool[PrefabList.instance.list[i].objName].Add(PrefabList.instance.list[i].transform);
            if (PrefabList.instance.list[i].gameObject.activeSelf)
            {
                // Adopted objects are deactivated so they start hidden like other pooled copies.
                PrefabList.instance.list[i].gameObject.SetActive(false);
            }
        }
    }
}
