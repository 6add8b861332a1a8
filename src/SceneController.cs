/*
 * Builds the endless column of map segments the player climbs and keeps it filled. Segments are
 * stacked upward at m_count * m_mapHight. A MapInfo per theme holds all scrolling and wave state,
 * and the forwarding properties always point at the MapInfo of curTheme. Builder creates the
 * single instance and registers event handlers, and DestroyLocal undoes both. Update loads the
 * next segment and recycles the oldest once the induction object passes a boundary; segment ids
 * come from the wave tables in score mode or from _levelMaps in level mode. Static insert lists
 * carry inserted "6000" segments across respawns, and four ladder markers track score progress.
 */
using UnityEngine;
using System.Collections.Generic;
using KEngine;

public class SceneController : MonoBehaviour
{
	public static SceneController instance;
	public float levelMeters = 0;
	/// <summary>
	/// Cached result of GetFirstCannon; found by name in the scene or created there, and reused
	/// until destroyed.
	/// </summary>
	private GameObject m_firestCannon;
    /// <summary>
    /// Scrolling and wave state for one theme, so switching themes keeps each theme's segments and
    /// wave position intact.
    /// </summary>
    public class MapInfo
    {
        public bool isInit = false;
        public GameObject m_inductionObj = null;
        /// <summary>
        /// Count of segment boundaries already passed; Update keeps it at m_count - 2 while a
        /// segment is pending.
        /// </summary>
        public int m_loadMapCount = 0;
        /// <summary>
        /// Slot index for the next segment; LoadMap places it at m_count * m_mapHight and then
        /// increments this.
        /// </summary>
        public int m_count = 0;
        public float m_mapHight = 15f;
        public List<GameObject> m_maps = new List<GameObject>();
        /// <summary>
        /// MapData recorded for each segment object, keyed by the spawned GameObject.
        /// </summary>
        public Dictionary<GameObject, MapData> mapDataDic = new Dictionary<GameObject, MapData>();
        public GameObject m_mapBackground = null;
		public Material m_mapBackgroundMat = null;
		public Color m_MapBackGroundColor;
        public LocalModels.Bean.Cannon_wave curCannonWave = null;
        public LocalModels.Bean.Cannon_wave2 curCannonWave2 = null;
        public int createObstacleNum;
        public int createObstacle2Num;
        public List<string> waveIdList;
        public List<string> waveIdList2;

        public bool isCombosMap = false;
        public string field_ColorCombos = "9535CAFF";
        public List<ParticleSystem> listCombosStar = new List<ParticleSystem>();
    }
    /// <summary>
    /// Builder fills only the Point and Point1 entries, so curTheme must be one of those for the
    /// forwarding properties below.
    /// </summary>
    public Dictionary<ThemeType, MapInfo> themeDic = new Dictionary<ThemeType, MapInfo>();
    public ThemeType curTheme = ThemeType.Point;

    /// <summary>
    /// Each property reads and writes the MapInfo under curTheme, so the same name refers to
    /// another theme's state after curTheme changes; the Dictionary indexer throws
    /// KeyNotFoundException when curTheme has no entry.
    /// </summary>
    private GameObject m_inductionObj { get { return themeDic[curTheme].m_inductionObj; } set { themeDic[curTheme].m_inductionObj = value; } }
    private int m_loadMapCount { get { return themeDic[curTheme].m_loadMapCount; } set { themeDic[curTheme].m_loadMapCount = value; } }
    public int m_count { get { return themeDic[curTheme].m_count; } set { themeDic[curTheme].m_count = value; } }
    public float m_mapHight { get { return themeDic[curTheme].m_mapHight; } set { themeDic[curTheme].m_mapHight = value; } }
    public List<GameObject> m_maps { get { return themeDic[curTheme].m_maps; } set { themeDic[curTheme].m_maps = value; } }
    public Dictionary<GameObject, MapData> mapDataDic { get { return themeDic[curTheme].mapDataDic; } set { themeDic[curTheme].mapDataDic = value; } }
    public GameObject m_mapBackground { get { return themeDic[curTheme].m_mapBackground; } set { themeDic[curTheme].m_mapBackground = value; } }
	public Material m_mapBackgroundMat { get { return themeDic[curTheme].m_mapBackgroundMat; } set { themeDic[curTheme].m_mapBackgroundMat = value; } }
	public Color m_MapBackGroundColor { get { return themeDic[curTheme].m_MapBackGroundColor; } set { themeDic[curTheme].m_MapBackGroundColor = value; } }
    private LocalModels.Bean.Cannon_wave curCannonWave { get { return themeDic[curTheme].curCannonWave; } set { themeDic[curTheme].curCannonWave = value; } }
    private LocalModels.Bean.Cannon_wave2 curCannonWave2 { get { return themeDic[curTheme].curCannonWave2; } set { themeDic[curTheme].curCannonWave2 = value; } }
    private int createObstacleNum { get { return themeDic[curTheme].createObstacleNum; } set { themeDic[curTheme].createObstacleNum = value; } }
    private int createObstacle2Num { get { return themeDic[curTheme].createObstacle2Num; } set { themeDic[curTheme].createObstacle2Num = value; } }
    private List<string> waveIdList { get { return themeDic[curTheme].waveIdList; } set { themeDic[curTheme].waveIdList = value; } }
    private List<string> waveIdList2 { get { return themeDic[curTheme].waveIdList2; } set { themeDic[curTheme].waveIdList2 = value; } }
    public bool isCombosMap { get { return themeDic[curTheme].isCombosMap; } set { themeDic[curTheme].isCombosMap = value; } }
    public string field_ColorCombos { get { return themeDic[curTheme].field_ColorCombos; } set { themeDic[curTheme].field_ColorCombos = value; } }
    public List<ParticleSystem> listCombosStar { get { return themeDic[curTheme].listCombosStar; } set { themeDic[curTheme].listCombosStar = value; } }

    public static GameDataModule GameDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    /// <summary>
    /// Creates the controller GameObject at the origin, stores it in the static instance, and
    /// subscribes its handlers; DestroyLocal removes the same five listeners. Call it before any
    /// per-theme property is used, because it creates the theme entries.
    /// </summary>
    public static SceneController Builder()
    {
        //不是重生
        if (!ModuleManager.GetGameDataModule().isRespawn)
        {
            insertMapsAll.Clear();
        }
        else
        {
            //最近一次的插入
            List<int> _list = new List<int>();
            // Copies the indexes inserted during the life that just ended, because insertMapIndexs
            // is cleared right after; InitLevelMap replays insertMapsAll in this order on respawn.
            for (int i = 0; i < insertMapIndexs.Count; i++)
            {
                _list.Add(insertMapIndexs[i]);
            }
            insertMapsAll.Add(_list);
        }
        // A new life starts with no insertions, whether or not it is a respawn.
        insertMapIndexs.Clear();

        SceneController _instance = new GameObject("MapController").AddComponent<SceneController>();
		SceneController.instance = _instance;
        _instance.transform.position = Vector3.zero;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshCombosReach, _instance.e_RefreshCombosReach);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshCombosStarValue, _instance.e_RefreshCombosStarValue);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, _instance.e_UpdateAllCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleScore, _instance.e_RefreshDoubleScore);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, _instance.OnRefreshTime);
        // Both theme entries must exist before curTheme is set, since every forwarding property
        // indexes themeDic.
        _instance.themeDic[ThemeType.Point] = new MapInfo();
        _instance.themeDic[ThemeType.Point1] = new MapInfo();
        //判断主题
		if(!GameDM.ThemeDM.IsCanCurPlayTheme())
			GameDM.ThemeDM.curThemeType = ThemeType.Point;
        // Falls back to Point when the saved theme cannot be played, so curTheme always has a
        // MapInfo entry.
        _instance.curTheme = GameDM.ThemeDM.curThemeType;
        // The ladder markers appear only in Render matches once the ladder is unlocked and allowed
        // to open.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Render && GameDataModule.IsUnlockGameLadder() && ModuleManager.GetGameDataModule().canOpenLadderUp) _instance.LadderProgress_Spawn();
        return _instance;
    }

    private void OnRefreshTime(object mValue)
    {
        // Spawns the ladder markers later if they were not spawned in Builder; the null check on
        // the 25% marker prevents a second set.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Render && group_LadderProgress25 == null&& GameDataModule.IsUnlockGameLadder()&& ModuleManager.GetGameDataModule().canOpenLadderUp)
            LadderProgress_Spawn();
    }

    private void e_RefreshCombosStarValue(object mValue)
    {
        float val = (float)mValue;
    }

    private void e_RefreshCombosReach(object mValue)
    {
        bool val = (bool)mValue;
    }

    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }


    /// <summary>
    /// Scrolls the map column and eases the ladder markers toward their targets every frame.
    /// </summary>
    private void Update()
    {
        if (m_inductionObj != null)
        {
            if (m_inductionObj.transform.position.y >= (m_loadMapCount + 1) * m_mapHight)
            {
                // Fires only once per boundary: after a load, m_count and m_loadMapCount both rise
                // by one, and the comparison fails again until the next boundary. For example,
                // with two segments (m_count 2, m_loadMapCount 0, height 15), crossing y 15 loads
                // a segment at y 30 and recycles the one at y 0.
                if (m_count == 2 + m_loadMapCount)
                {
                    if (ModuleManager.GetGameController.m_mathchType == MatchType.Render)
                    {
                        LoadMap();
                        m_loadMapCount++;
                        RemoveMap();
                    }
                    else if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
                    {
                        LoadLevelMap();
                        m_loadMapCount++;
                        // Recycles only when LoadLevelMap added exactly one segment. If it added
                        // two (the end segment) or none (list exhausted), the check fails and
                        // m_count no longer equals 2 + m_loadMapCount, so loading stops.
                        if (m_loadMapCount == m_count - 2)
                        {
                            RemoveMap();
                        }
                    }
                }
            }
        }

        if (PlayerController.instance != null && group_LadderProgress25 != null)
        {

            // Each marker gets its own fraction of the ladder target score, from the same score
            // count and player height.
            DeployProgress(group_LadderProgress25, ModuleManager.GetGameDataModule().AllCount, PlayerController.instance.GetMyPosition().y, 0.25f);
            DeployProgress(group_LadderProgress50, ModuleManager.GetGameDataModule().AllCount, PlayerController.instance.GetMyPosition().y, 0.5f);
            DeployProgress(group_LadderProgress75, ModuleManager.GetGameDataModule().AllCount, PlayerController.instance.GetMyPosition().y, 0.75f);
            DeployProgress(group_LadderProgress100, ModuleManager.GetGameDataModule().AllCount, PlayerController.instance.GetMyPosition().y, 1);
        }
    }

	/// <summary>
	/// 转换主题
	/// </summary>
	/// <param name="type">Type.</param>
	public void ChangeTheme(ThemeType type)
	{
        // curTheme is set first because LoadInstantiateMap and every forwarding property read it.
        curTheme = type;
		GameDM.ThemeDM.curThemeType = curTheme;
        LoadInstantiateMap();
	}

    public void LoadInstantiateMap()
    {
        // Shows only the current theme's segments and hides every other theme's, so switching
        // themes keeps each column alive.
        foreach (var item in themeDic)
        {
            for (int i = 0; i < item.Value.m_maps.Count; i++)
            {
                item.Value.m_maps[i].SetActive(item.Key == curTheme);
            }
        }
        // The first visit to a theme loads two segments (slots 0 and 1 when m_count is 0); later
        // visits only reactivate the segments it already has.
        if (themeDic[curTheme].isInit)
            return;
        themeDic[curTheme].isInit = true;
        LoadMap();
        LoadMap();
    }

    /// <summary>
    /// Obstacle ids for the current level in play order: start segments, level segments, end
    /// segments.
    /// </summary>
    public List<string> _levelMaps = new List<string>();
    /// <summary>
    /// Rebuilds _levelMaps and loads the first two level segments, or on respawn replays the
    /// recorded insertions and restarts near the player's current element.
    /// </summary>
    public void InitLevelMap(bool isRespawn)
    {
        _levelMaps.Clear();
        _levelMaps.AddRange(ModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetStartLevels());
        _levelMaps.AddRange(ModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevels());
        _levelMaps.AddRange(ModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetEndLevels());

        if (!isRespawn)
        {
            m_count = 0;
            LoadLevelMap();
            LoadLevelMap();
            // Usually leaves m_loadMapCount at 0 (m_count 2), which gives Update its starting
            // boundary at one segment height.
            m_loadMapCount = m_count - 2;
            insertMapIndexs.Clear();
        }
        else
        {
            // Each recorded insertion is put back at its index in the order it was made, so
            // indexes stay valid for the later insertions.
            for (int i = 0; i < insertMapsAll.Count; i++)
            {
                for (int j = 0; j < insertMapsAll[i].Count; j++)
                {
                    _levelMaps.Insert(insertMapsAll[i][j],"6000");
                }
            }

            //load开始的白地板
            this.LoadMap(1);
            //死亡的人在哪里?保护机制开始位置，就刷地图
            m_count = PlayerController.instance.m_currentElementName - 1;

            // Loads the two segments that follow the player's element, passing isRespawn so the
            // segments are built for a respawn.
            LoadLevelMap(-1, true);
            LoadLevelMap(-1, true);

            //设置白地板的位置。
            m_maps[0].transform.position = new Vector3(this.m_maps[0].transform.position.x,
               this.m_maps[this.m_maps.Count - 1].transform.position.y - (this.m_maps.Count - 1) * 15, this.m_maps[0].transform.position.z);
            // The id-1 floor was moved down by (Count - 1) * 15 from the last segment, for example
            // 30 below it when three segments exist, so it lies under the others. m_loadMapCount =
            // m_count - 2 then restores the boundary rule Update uses.
            m_loadMapCount = m_count - 2;
        }
       
        // Level length in world units, using 15 per segment as in the m_mapHight default; a list
        // of 10 ids gives 135.
        levelMeters = (_levelMaps.Count- 1) * 15;
    }

    /// <summary>
    /// Loads _levelMaps[m_count_s], or [m_count] when the argument is -1. Nothing is loaded past
    /// the list.
    /// </summary>
    private void LoadLevelMap(int m_count_s = -1, bool isRespawn = false)
    {
        if (m_count_s == -1)
        {
            m_count_s = m_count;
        }
        // The last id is never loaded alone. Reaching the second-to-last also loads it, so a
        // 5-entry list loads index 4 together with index 3.
        if (m_count_s < _levelMaps.Count - 1)
        {
            var element = _levelMaps[m_count_s];

            this.LoadMap(int.Parse(element), isRespawn);
            this.m_maps[this.m_maps.Count - 1].GetComponent<MapElement>().m_Index = m_count_s;

            // The end segment gets no m_Index here; only the segment loaded for m_count_s is
            // tagged.
            if (m_count_s == _levelMaps.Count - 2)
            {
                LoadMap(int.Parse(_levelMaps[_levelMaps.Count - 1]), isRespawn);

            }
        }
    }

    public void SetInduction(GameObject obj)
    {
        m_inductionObj = obj;
    }
    /// <summary>
    /// Places one segment at the next slot. It takes its id from the wave tables when no saved
    /// MapData is given; otherwise it restores the primary wave position saved with that data.
    /// </summary>
    public void LoadMap(MapData mSaveMapData = null)
    {
        MapData _curMapData = null;
        if (mSaveMapData == null)
        {
            _curMapData = CreateMapDataByObstacleId();
        }
        else
        {
            // Restoring these three values lets later CreateMapDataByObstacleId calls continue the
            // primary wave from the saved point.
            _curMapData = mSaveMapData;
            curCannonWave = mSaveMapData.curCannonWave;
            waveIdList = mSaveMapData.waveIdList;
            createObstacleNum = mSaveMapData.createObstacleNum;
        }
        int _obstacleId = _curMapData.obstacleId;
        // Pool key is theme number and obstacle id, for example theme 1 and id 5 give "1_map5".
        string _name = string.Format("{0}_map{1}", (int)curTheme, _obstacleId);
        GameObject _obj = null;
        // With jsonMapTest on, segments are built by MapJsonController, except for the four listed
        // ids, which always come from the pool; RemoveMap mirrors this choice by name.
        if (GameLauncher.instance.jsonMapTest && !_obstacleId.Equals(6001) && !_obstacleId.Equals(6002)&&!_obstacleId.Equals(106001)&&!_obstacleId.Equals(106002))
        {
            _obj = MapJsonController.Instance.CreateMap((int)curTheme,_obstacleId, false);
        }
        else
        {
            _obj = PoolManager.instance.poolMap.DoSpawn(_name, this.gameObject.transform, curTheme).gameObject;
            _obj.GetComponent<MapElement>().DoAddChild(false);
        }
        // Uses m_count before the increment below, so slot 3 with height 15 sits at y 45.
        _obj.transform.position = new Vector3(0, m_count * m_mapHight, 0);
        _obj.transform.parent = this.gameObject.transform;

        mapDataDic[_obj] = _curMapData;
        //地图特效
        if (_obj.transform.Find("Effect_star(Clone)") == null)
        {
            // Point uses the plain Effect_Stars prefab; other themes append their enum number to
            // the name.
            var mapPrefab = LoadController.Load<GameObject>("GamePrefab/GameEffect/" + "Effect_Stars" + (curTheme == ThemeType.Point ? string.Empty : ((int)curTheme).ToString()));
            var obj = Instantiate(mapPrefab);
            obj.transform.position = _obj.transform.position;
            obj.transform.parent = _obj.transform;
        }

        //地图MAP序列增加
        m_count++;
        // The increment must follow the positioning above, or every segment would be placed one
        // slot too high.
        m_maps.Add(_obj);
    }

    /// <summary>
    /// Picks the next obstacle id from two wave chains and snapshots the primary wave state into a
    /// new MapData. The secondary chain (wave2) runs while isReadSimpleWave allows it. Once its
    /// last wave is used up it becomes null, and the primary chain supplies the id within the same
    /// call.
    /// </summary>
    private MapData CreateMapDataByObstacleId()
    {
        int _obstacleId = 0;

        // Starts wave2 at ID 1 and takes the first id of its group list.
        if (GetGameDataModule().isReadSimpleWave() && curCannonWave2 == null)
        {
            curCannonWave2 = ModuleManager.GetExcelDataModule().getWave2ById(1);
            waveIdList2 = ModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave2);
            createObstacle2Num++;
            _obstacleId = int.Parse(waveIdList2[createObstacle2Num - 1]);
        }
        else if (!GetGameDataModule().isReadSimpleWave() && curCannonWave2 != null)
        {
            // When the current wave2 list is used up, moves to the next wave2 ID while one exists
            // in the table, else clears wave2 so the primary block below runs.
            if (createObstacle2Num == waveIdList2.Count)
            {
                createObstacle2Num = 0;
                int waveCount = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetCannon_wave2ModelInstance().GetAllElements().Count;

                if (curCannonWave2.ID + 1 <= waveCount)
                {
                    curCannonWave2 = ModuleManager.GetExcelDataModule().getWave2ById(curCannonWave2.ID + 1);
                    waveIdList2 = ModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave2);
                }
                else
                {
                    curCannonWave2 = null;
                }
            }
            if (curCannonWave2 != null)
            {
                createObstacle2Num++;
                _obstacleId = int.Parse(waveIdList2[createObstacle2Num - 1]);
            }
        }

        // The primary chain starts at wave 1 when nothing is active yet; otherwise it steps
        // through the list and moves to wave ID + 1 when the list is used up. For example, with a
        // 2-entry list and counter 2, the counter resets to 0 and then reads index 0 of the next
        // wave.
        if (!GetGameDataModule().isReadSimpleWave() && curCannonWave2 == null)
        {
            if (curCannonWave == null)
            {
                curCannonWave = ModuleManager.GetExcelDataModule().getWaveById(1);
                waveIdList = ModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave);
                createObstacleNum++;
                _obstacleId = int.Parse(waveIdList[createObstacleNum - 1]);
            }
            else
            {
                if (createObstacleNum == waveIdList.Count)
                {
                    createObstacleNum = 0;
                    curCannonWave = ModuleManager.GetExcelDataModule().getWaveById(curCannonWave.ID + 1);
                    waveIdList = ModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave);
                }
                createObstacleNum++;
                _obstacleId = int.Parse(waveIdList[createObstacleNum - 1]);
            }
        }

        // Only primary wave state is saved, so a MapData restores the primary chain and never
        // wave2.
        MapData _curMapData = new MapData(curCannonWave
            , waveIdList
            , createObstacleNum
            , _obstacleId);
        return _curMapData;
    }

    /// <summary>
    /// Recycles the oldest (lowest) segment of the current theme. JSON-built segments are broken up
    /// by RecoverPoolMap, and pooled ones are reset and despawned.
    /// </summary>
    public void RemoveMap()
    {
        var mapElement = m_maps[0].GetComponent<MapElement>();
        var obj_name = mapElement.name;
        if(GameLauncher.instance.jsonMapTest&& !obj_name.Contains("6001")&&!obj_name.Contains("6002")&&!obj_name.Contains("106001")&&!obj_name.Contains("106002"))
        {
            RecoverPoolMap(m_maps[0]);
        }
        else
        {
            m_maps[0].GetComponent<MapElement>().OnRecovery();
            PoolManager.instance.poolMap.DoDeSpawn(m_maps[0].transform);
        }
        // Removed only after recycling, so index 0 still refers to the same segment during the
        // checks above.
        m_maps.RemoveAt(0);
    }

	/// <summary>
	/// Recycles the current theme's segments, destroys the controller and background, removes the
	/// ladder markers, and unsubscribes the handlers Builder registered.
	/// </summary>
	public void DestroyLocal()
	{
        for (int i = 0; i < m_maps.Count; i++)
        {
            var mapElement = m_maps[i].GetComponent<MapElement>();
            var obj_name = mapElement.name;
            if (GameLauncher.instance.jsonMapTest && !obj_name.Contains("6001") && !obj_name.Contains("6002") && !obj_name.Contains("106001") && !obj_name.Contains("106002"))
            {
                RecoverPoolMap(m_maps[i]);
            }
            else
            {
                m_maps[i].GetComponent<MapElement>().OnRecovery();
                PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
            }
        }
		m_maps.Clear();

		// Unity destroys the object at the end of the frame, so the cleanup lines below still run.
		Destroy(gameObject);
		if(m_mapBackground!=null)
			Destroy(m_mapBackground);

        LadderProgress_Destroy();

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshCombosReach, e_RefreshCombosReach);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshCombosStarValue, e_RefreshCombosStarValue);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_UpdateAllCount, e_UpdateAllCount);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshDoubleScore, e_RefreshDoubleScore);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
    }

    /// <summary>
    /// Breaks up a JSON-built segment: resets it, returns each child to the map pool, and destroys
    /// the container, which is not pooled.
    /// </summary>
    void RecoverPoolMap(GameObject mapObj)
    {
        var _mapElement = mapObj.GetComponent<MapElement>();
        _mapElement.OnRecovery();
        //回收
        var _childNum = _mapElement.children.Count;
        // The child count is read once before the loop, so children added during recovery are not
        // visited.
        for (int i = 0; i < _childNum; i++)
        {
            var _element = _mapElement.children[i];
            _element.OnRecovery();
            PoolManager.instance.poolMap.DoDeSpawn(_element.transform);
        }
        Destroy(mapObj);
    }

    /// <summary>
    /// Returns the cached start cannon. It first searches the scene by name; failing that, it
    /// creates an empty object with that name, parented under the current theme's "{theme}_map1"
    /// segment.
    /// </summary>
    public GameObject GetFirstCannon()
    {
        if (m_firestCannon == null)
        {
            m_firestCannon = GameObject.Find("Fristcannon");
            if (m_firestCannon != null)
				m_firestCannon.transform.localPosition = new Vector3(0,-1.11f,0);
        }
        if (m_firestCannon == null)
        {
            m_firestCannon = new GameObject("Fristcannon");
			m_firestCannon.transform.localPosition = new Vector3(0,-1.11f,0);
            string name = string.Format("{0}_map1", (int)curTheme);
			for (int i = 0; i < m_maps.Count; i++)
            {
                if (m_maps[i].name == name)
                {
                    m_firestCannon.transform.parent = m_maps[i].transform;
					// Local position is set again after parenting, because changing the parent
					// keeps the world position.
					m_firestCannon.transform.localPosition = new Vector3 (0,-1.11f,0);
                }
            }
        }
        return m_firestCannon;
    }

    ///获取未延迟订阅Boom
    private ZSBoomAbstract GetLastCannon(ZSBoomAbstract[] mCannon)
    {
        // Returns the cannon with the lowest y; the first element seeds the search, and an empty
        // array gives null.
        ZSBoomAbstract mcanner = null;
        for (int i = 0; i < mCannon.Length; i++)
        {
            if (i == 0)
            {
                mcanner = mCannon[i];
            }
            else
            {
                if (mCannon[i].transform.position.y < mcanner.transform.position.y)
                {
                    mcanner = mCannon[i];
                }
            }
        }
        return mcanner;
    }

    /// <summary>
    /// Searches every MapElement under this controller, across all themes, for segment index mName,
    /// then a cannon with index mID. Otherwise it falls back to the start cannon's component.
    /// </summary>
    public ZSBoomAbstract GetCannonAsID(int mName, int mID)
    {
        var maps = transform.GetComponentsInChildren<MapElement>();
        for (int i = 0; i < maps.Length; i++)
        {
            if (maps[i].m_Index == mName)
            {
                var _boomes = maps[i].GetComponentsInChildren<ZSBoomAbstract>();
                for (int j = 0; j < _boomes.Length; j++)
                {
                    if (_boomes[j].m_index == mID)
                        return _boomes[j];
                }
            }
        }

        return GetFirstCannon().GetComponent<ZSBoomAbstract>();
    }

    /// <summary>
    /// 刷新MapController数据
    /// </summary>
    public void Refresh()
    {
        // Clears the current theme's segments and resets its counters, background and both wave
        // chains, so the next LoadMap starts at slot 0 and wave 1.
        for (int i = 0; i < m_maps.Count; i++)
        {
            PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
        }
        m_maps.Clear();
        m_loadMapCount = 0;
        m_count = 0;
        if (m_mapBackground != null)
        {
            Destroy(m_mapBackground);
            m_mapBackground = null;
        }
        curCannonWave = null;
        curCannonWave2 = null;
        createObstacleNum = 0;
        createObstacle2Num = 0;
    }


    /// <summary>
    /// Plays a break effect at the parent of every collider in the current segments, recycles those
    /// segments, and rebuilds two fresh segments just above height mY with the wave chains
    /// restarted.
    /// </summary>
    public void OnEnterCombosReach(float mY)
    {
        Debug.LogError("Call SceneController.OnEnterCombosReach...");
        for (int j = 0; j < m_maps.Count; j++)
        {
            var _colliders = m_maps[j].GetComponentsInChildren<Collider>();
            for (int i = 0; i < _colliders.Length; i++)
            {
                // Each effect is placed at the collider's parent, 1 unit nearer the camera on z,
                // and destroyed after one second.
                var _gameObject = _colliders[i].transform.parent.gameObject;
                var _obj = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Box01", null, 2).gameObject;
                _obj.transform.position = _gameObject.transform.position + new Vector3(0, 0, -1);
                KAsync.Start().WaitForSeconds(1).Then(() =>
                {
                    Destroy(_obj);
                });
            }
        }
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        for (int i = 0; i < m_maps.Count; i++)
        {
            var obj_name = m_maps[i].GetComponent<MapElement>().name;
            if (GameLauncher.instance.jsonMapTest && !obj_name.Contains("6001") && !obj_name.Contains("6002") && !obj_name.Contains("106001") && !obj_name.Contains("106002"))
            {
                RecoverPoolMap(m_maps[i]);
            }
            else
            {
                m_maps[i].GetComponent<MapElement>().OnRecovery();
                PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
            }
        }
        m_maps.Clear();

        // Restarts one slot above the segment containing mY; mY 100 gives (int)(6.67) + 1 = 7, so
        // new segments sit at y 105 and 120 when m_mapHight is 15.
        m_count = (int)(mY / 15) + 1;

        curCannonWave = null;
        curCannonWave2 = null;
        createObstacleNum = 0;
        createObstacle2Num = 0;

        // Set before the loads so the new segments are built as combo maps.
        isCombosMap = true; //标记要刷炮台数据
        LoadMap();
        LoadMap();

        // Restores the Update rule m_count == 2 + m_loadMapCount after the two loads.
        m_loadMapCount = m_count - 2;
    }

    /// <summary>
    /// Moves every current segment to z 60 while keeping x and y.
    /// </summary>
    public void OnCloseChangePosition()
    {
        for (int i = 0; i < m_maps.Count; i++)
        {
            m_maps[i].transform.position = new Vector3(m_maps[i].transform.position.x, m_maps[i].transform.position.y, 60f);
        }
    }
    /// <summary>
    /// 关卡模式下地图冲刺添加  如果要进制到分数模式，请参考当前地图创建流程。
    /// </summary>
    public int AdjustMapIndex(int index)
    {
        // Returns the index unchanged.
        return index;
    }

    /// <summary>
    /// Adds a "6000" segment at the next slot after a sprint. In level mode it is also inserted
    /// into _levelMaps and recorded so a respawn can replay it.
    /// </summary>
    public void OnCloseSprint()
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (_levelMaps != null)
            {
                // List.Insert accepts indexes 0 through Count, so this check keeps m_count a valid
                // insert position.
                if (_levelMaps.Count >= m_count)
                {
                    _levelMaps.Insert(m_count, "6000");

                    levelMeters = (_levelMaps.Count - 1) * 15;

                    // Recorded here and copied into insertMapsAll by Builder on respawn, so
                    // InitLevelMap can rebuild the same list.
                    insertMapIndexs.Add(m_count);
                }
            }
        }
        // Inserted in both modes; in score mode it only adds a segment and leaves the wave chains
        // untouched.
        LoadMap(6000);



        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {

            if (m_maps != null)
            {
                if (m_maps.Count >= 1)
                {
                    // The new segment now sits at index m_count - 1 of _levelMaps, so its m_Index
                    // matches the inserted entry. For example, an insert at 5 gets m_Index 5.
                    m_maps[this.m_maps.Count - 1].GetComponent<MapElement>().m_Index = this.m_count - 1;
                }
            }
        }


        // Resets the scroll boundary to the new top. After an insert at slot 5, m_loadMapCount
        // becomes 4, so Update loads next when the induction object passes y 75.
        m_loadMapCount = m_count - 2;
    }


    /// <summary>
    /// 加载地图
    /// </summary>
    public void LoadMap(int obstacleId, bool isRespawn = false)
    {
        // Places a segment with a fixed obstacle id. It takes the same spawn path as the MapData
        // overload, but records the current primary wave state with the given id.
        string _name = string.Format("{0}_map{1}", (int)curTheme, obstacleId);
        GameObject _obj = null;
        if (GameLauncher.instance.jsonMapTest && !obstacleId.Equals(6001) && !obstacleId.Equals(6002)&&!obstacleId.Equals(106002)&&!obstacleId.Equals(106001))
        {
            _obj = MapJsonController.Instance.CreateMap((int)curTheme,obstacleId, isRespawn);
        }
        else
        {
            _obj = PoolManager.instance.poolMap.DoSpawn(_name, this.gameObject.transform, curTheme).gameObject;
            _obj.GetComponent<MapElement>().DoAddChild(isRespawn);
        }
            _obj.transform.position = new Vector3(0, m_count * m_mapHight, 0);
        _obj.transform.parent = this.gameObject.transform;

        // Snapshots the primary wave state as it is, without advancing either wave chain.
        MapData _curMapData = new MapData(curCannonWave
            , waveIdList
            , createObstacleNum
            , obstacleId);

        mapDataDic[_obj] = _curMapData;

        var _mapElement = _obj.GetComponent<MapElement>();
        var _childNum = _mapElement.children.Count;
        // Level-ending triggers are reset on every spawn, so a pooled segment starts with its
        // tween from the beginning.
        for (int i = 0; i < _childNum; i++)
        {
            var _ending = _mapElement.children[i] as ObstacleTriggerLevelEnding;
            if (_ending != null)
            {
                _ending.OnTweenReset();
            }
        }
        // Segments spawned during slow motion get the slow effect immediately, so they match the
        // segments already on screen.
        if (!ZSController.IsNormalSpeed())
        {
            _mapElement.SetSlowEffect();
        }

        //地图MAP序列增加
        m_count++;
        m_maps.Add(_obj);
    }
    /// <summary>
    /// Returns the lowest cannon under the segments' parent, which is this controller, so cannons
    /// of every theme count. It returns null when there are no segments or no cannons.
    /// </summary>
    public ZSBoomAbstract FindBottomCannon()
    {
        ZSBoomAbstract _booms = null;

        if (m_maps.Count > 0)
        {
            // m_maps[0] is only used to reach the common parent; LoadMap parents every segment to
            // this controller.
            Transform _cannonParent = m_maps[0].transform.parent;

            var _booms_All = _cannonParent.GetComponentsInChildren<ZSBoomAbstract>();

            float _minYPos = 0;

            for (int i = 0; i < _booms_All.Length; i++)
            {
                if (_booms == null)
                {
                    _booms = _booms_All[i];
                    
                    _minYPos = _booms.transform.position.y;

                    continue;
                }
                if (_booms_All[i].transform.position.y < _minYPos)
                {
                    _booms = _booms_All[i];

                    _minYPos = _booms.transform.position.y;
                }
            }
        }

        return _booms;
    }

    #region 梯子
    /// <summary>
    /// 进度梯子显示
    /// </summary>
    public void LadderProgress_Spawn()
    {
        // Ladder target in world units: instantScore 200 with Dis_Rate 2 gives 600 / 2 = 300, so
        // the markers start at 75, 150, 225 and 300, each minus saveScore * 3.
        float _targetTotalPos = ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore * 3 / ModuleManager.GetGameDataModule().Dis_Rate;
        group_LadderProgress25 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress", this.transform);
        group_LadderProgress25.GetComponent<UIPanel>().enabled = true;
        // Only the initial height is set here; Update's DeployProgress then eases each marker to
        // its live position.
        group_LadderProgress25.position = new Vector3(group_LadderProgress25.position.x, _targetTotalPos * 0.25f - ModuleManager.GetGameController.saveScore * 3, group_LadderProgress25.position.z);
        group_LadderProgress25.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "25%";

        group_LadderProgress50 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress",  this.transform);
        group_LadderProgress50.position = new Vector3(group_LadderProgress50.position.x, _targetTotalPos * 0.5f - ModuleManager.GetGameController.saveScore * 3, group_LadderProgress50.position.z);
        group_LadderProgress50.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress50.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "50%";

        group_LadderProgress75 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress",  this.transform);
        group_LadderProgress75.position = new Vector3(group_LadderProgress75.position.x, _targetTotalPos * 0.75f - ModuleManager.GetGameController.saveScore * 3, group_LadderProgress75.position.z);
        group_LadderProgress75.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress75.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "75%";

        group_LadderProgress100 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdTarget",  this.transform);
        group_LadderProgress100.position = new Vector3(group_LadderProgress100.position.x, _targetTotalPos - ModuleManager.GetGameController.saveScore * 3, group_LadderProgress100.position.z);
        group_LadderProgress100.GetComponent<UIPanel>().enabled = true;
        // The 100% marker uses a different prefab, initialised through Effect_LadderTarget instead
        // of a text label.
        group_LadderProgress100.GetComponent<Effect_LadderTarget>().DoInit();
    }

    /// <summary>
    /// 销毁梯子+回收
    /// </summary>
    public void LadderProgress_Destroy()
    {
        // All four markers are spawned together, so testing the 25% one is enough before
        // despawning all four.
        if (group_LadderProgress25 != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress25);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress50);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress75);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress100);
            group_LadderProgress25 = null;
            group_LadderProgress50 = null;
            group_LadderProgress75 = null;
            group_LadderProgress100 = null;
        }
    }

    /// <summary>
    /// Marker transforms from the effect pool; null when no ladder is shown, which Update and
    /// OnRefreshTime check.
    /// </summary>
    private Transform group_LadderProgress25;
    private Transform group_LadderProgress50;
    private Transform group_LadderProgress75;
    private Transform group_LadderProgress100;

    #region 新增二倍积分
    //双倍记录
    private float ladder_doubleScoreCount;
    /// <summary>
    /// Score count when double score last turned on, and the total score gained across all
    /// double-score periods.
    /// </summary>
    private float ladder_doubleScoreTotalCount_from;
    private float ladder_doubleScoreTotalCount_end;

    /// <summary>
    /// Player height when double score last turned on, and the total height climbed across all
    /// double-score periods.
    /// </summary>
    private float ladder_doubleScorePos;
    private float ladder_doubleScoreTotalPos_From;
    private float ladder_doubleScoreTotalPos_end;

    /// <summary>
    /// Records the current count and height on every toggle. Opening stores the start values, and
    /// closing adds the count and height gained since the open to the running totals.
    /// </summary>
    private void e_RefreshDoubleScore(object mValue)
    {
        bool isOpen = (bool)mValue;
        ladder_doubleScoreCount = ModuleManager.GetGameDataModule().AllCount;
        ladder_doubleScorePos = PlayerController.instance.transform.position.y;
        if (isOpen)
        {//开启         记录临时数值
            ladder_doubleScoreTotalPos_From = PlayerController.instance.transform.position.y;
            ladder_doubleScoreTotalCount_from = ModuleManager.GetGameDataModule().AllCount;
        }
        else
        {//关闭         计算临时数值
            ladder_doubleScoreTotalCount_end += ModuleManager.GetGameDataModule().AllCount - ladder_doubleScoreTotalCount_from;
            ladder_doubleScoreTotalPos_end += PlayerController.instance.transform.position.y - ladder_doubleScoreTotalPos_From;
        }
    }

    private void e_UpdateAllCount(object mValue)
    { }
    #endregion


    /// <summary>
    /// 刷新梯子
    /// </summary>
    private void DeployProgress(Transform mTarget, float mCount, float mPosPlayerY, float mProgress)
    {
        float _pos = 0;
        float _doubleScoreValue = ModuleManager.GetGameDataModule().IsDoubleScore ? 2 : 1;
        // Score still needed for this marker, in world units, halved during double score. For
        // example, instantScore 200, progress 0.5, count 40 and Dis_Rate 2 give (100 - 40) * 3 / 2
        // = 90, or 45 with double score.
        _pos = ((ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore * mProgress - mCount) * 3 / _doubleScoreValue) / ModuleManager.GetGameDataModule().Dis_Rate;


        // All four markers take x and z from the 25% marker, so they stay in one column.
        Vector3 _target = new Vector3(group_LadderProgress25.position.x, mPosPlayerY + _pos, group_LadderProgress25.position.z);
        // Moves a deltaTime * 8 fraction of the remaining gap each frame, about 0.13 at 60 fps, so
        // markers ease toward the target without passing it.
        mTarget.position = Vector3.Lerp(mTarget.position, _target, Time.deltaTime * 8);
    }
    #endregion

    #region 关卡相关属性
    /// <summary>
    /// Static, so it outlives the controller. It holds the _levelMaps indexes where "6000" was
    /// inserted during the current life.
    /// </summary>
    public static List<int> insertMapIndexs = new List<int>();

    /// <summary>
    /// One list of insert indexes per earlier life since the last non-respawn start, replayed in
    /// order by InitLevelMap.
    /// </summary>
    public static List<List<int>> insertMapsAll = new List<List<int>>();
    #endregion
}
