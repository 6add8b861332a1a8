/*
 * Drives the level-select screen built on the launcher's level UI object. ViewInit caches named
 * children, hooks scroll callbacks, and listens for chapter-change and refresh-current-level
 * events. ViewOpen re-parents the UI under the start view's chapter view and schedules a panel
 * depth change. It then builds the ScrollGrid with one page per twelve levels, passing setItem so
 * each shown page's LevelItemModule deploys. It scrolls to the current level's page once that
 * level is past 36. On_ChangeChapter slides the chapter grid one cell at a time, and isMoving
 * blocks new moves until DelayChangeChapter finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels;
using ZhuShou;

public class LevelViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	private ChapterLVLItem lvlItemPre;
	private List<GameObject> chapterObjs = new List<GameObject>();
	private Dictionary<int, List<GameObject>> lvlObjDic = new Dictionary<int, List<GameObject>>();
	/// <summary>
	/// Level item lists per chapter; RefreshMenu skips any chapter that has no entry here.
	/// </summary>
	private Dictionary<int, List<ChapterLVLItem>> lvlDic = new Dictionary<int, List<ChapterLVLItem>>();
	/// <summary>
	/// Chapter-keyed objects; only the current chapter's entry is kept active.
	/// </summary>
	private Dictionary<int, GameObject> pss = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> bgs = new Dictionary<int, GameObject>();
	private UIGrid grid;
	private UIPanel panelChapter_1;
	private UIPanel panelChapter_2;
	public ScrollGrid m_sg;
	private UIScrollView scrollView_1;
	private int m_posNum = 12;
	/// <summary>
	/// Length of the chapter slide in seconds; DelayChangeChapter splits it into 0.2 and 0.8 parts,
	/// 0.1 s and 0.4 s by default.
	/// </summary>
	float moveTime = 0.5f;
	private bool isMoving;
	public float m_mapHight = 1453;
	private int m_PosMapIndex;
	public int m_loadMapCount = -2;

	public int m_count;
	public float m_lastY;
	public List<Transform> listMaps = new List<Transform>();

	GameDataModule GetGameDataModule()
	{
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
	}

	public string GetName()
	{
		return ViewNames.LvlUI;
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		m_gameobject = GameLauncher.instance.levelUI;
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

		panelChapter_1 = m_gameobjectDic["chapter_1"].GetComponent<UIPanel>();
		scrollView_1 = m_gameobjectDic["chapter_1"].GetComponent<UIScrollView>();
		scrollView_1.onMomentumMove += OnScrollDrag;
		scrollView_1.onMoveing += OnScrollDrag;
		m_sg = m_gameobjectDic["ScrollGrid"].GetComponent<ScrollGrid>();

		panelChapter_2 = m_gameobjectDic["chapter_2"].GetComponent<UIPanel>();
		grid = m_gameobjectDic["Grid"].GetComponent<UIGrid>();

		EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapter, On_ChangeChapter);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_UIRefreshCurrLevel, On_UIRefreshCurrLevel);
		m_lastY = scrollView_1.transform.localPosition.y;
		return m_gameobject;
	}
	/// <summary>
	/// ScrollGrid callback: element i of t shows page start + i, so start 3 with three transforms
	/// gives pages 3, 4 and 5. A page is redeployed only when its Index differs, which skips
	/// rebuilding pages already showing the right levels.
	/// </summary>
	private void setItem(Transform[] t, int start, int end)
	{
		for (var i = 0; i < t.Length; i++)
		{
			var item = t[i].GetComponent<LevelItemModule>();
			if (item.Index != (start + i))
			{
				item.OnDeployMap(start + i);
			}
		}
	}
	public void OnScrollDrag()
	{
	}

	public void SetLevelBg(Texture texture)
	{
		m_gameobjectDic["LevelBg"].GetComponent<UITexture>().mainTexture = texture;
	}

	public void ViewOpen()
	{
		ChapterLVLItem.isSelect = false;
		// With offset 0 the handler returns before touching isMoving or the chapter, so this call
		// moves nothing.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, (int)0);
		GetGameDataModule().LevelDM.isSelectingLVL = true;
		// Re-parenting keeps the old local transform, so position, rotation and scale are reset to
		// sit at the parent's origin.
		m_gameobject.transform.parent = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetChapterView().transform;
		m_gameobject.transform.localPosition = Vector3.zero;
		m_gameobject.transform.localEulerAngles = Vector3.zero;
		m_gameobject.transform.localScale = Vector3.one;

		// Runs a frame later, after the start view has set up its own panel.
		ZS_CorController.CoroutineInit(ZS_CoroutineType.Change_Theme, ChangePanelDepath());

		RefreshMenu();

		if (panelChapter_1.depth != 0)
		{
			panelChapter_1.depth = 0;
			panelChapter_2.depth = 0;
		}
		// Integer division drops a partial page: 30 levels give 2 pages, and levels 25 to 30 get
		// no page.
		m_sg.SetGrid(ModuleManager.GetLevelDataModule().ltl.Count / 12, setItem);
		var level = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();
		// Page holding the current level; for example level 40 gives page 3. Levels up to 36 leave
		// the grid at its default scroll.
		m_PosMapIndex = level / 12;
		if (level > 36)
		{
			m_sg.GoToIndexNew(m_PosMapIndex);
		}
	}

	/// <summary>
	/// Waits one frame, then sets this UI's panel depth 10 below the start view's main scroll
	/// panel. NGUI draws lower depths first, so the level UI is drawn beneath that panel.
	/// </summary>
	System.Collections.IEnumerator ChangePanelDepath()
	{
		yield return null;

		int mPanelDepath = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetPanelDepath_m_MainScrollView();

		UIPanel p_panel = m_gameobject.GetComponent<UIPanel>();
		p_panel.depth = mPanelDepath - 10;
	}

	/// <summary>
	/// Clears the page children so the next ViewOpen or refresh builds the grid again.
	/// </summary>
	public void ViewClose()
	{
		m_sg.ClearChild();
		GetGameDataModule().LevelDM.isSelectingLVL = false;
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
	}

	/// <summary>
	/// For each chapter with an item list, items past the level count are hidden. The rest are
	/// matched to the level whose index is i + 1, and stars, click collider and label are set from
	/// it. Afterwards the chapter objects and backgrounds are switched to the current chapter.
	/// </summary>
	public void RefreshMenu()
	{
		foreach (KeyValuePair<int, ChapterDataElement> kvp in GetGameDataModule().LevelDM.chapterDic)
		{
			if (!lvlDic.ContainsKey(kvp.Key))
				continue;
			int levelCount = kvp.Value.listLevel.Count;

			List<ChapterLVLItem> lvlItemList = lvlDic[kvp.Key];
			int lvlItemCount = lvlItemList.Count;
			for (int i = 0; i < lvlItemCount; i++)
			{
				ChapterLVLItem item = lvlItemList[i];
				if (i >= levelCount)
				{
					item.gameObject.SetActive(false);
					continue;
				}
				item.gameObject.SetActive(true);
				LevelDataElement lvl = kvp.Value.listLevel.Find((LevelDataElement vt) => { return vt.data.index == i + 1; });

				for (int j = 0; j < item.queIcons.Length; j++)
				{
					// Shows the first GetMaxStarIcon() star icons; for example 2 lights icons 0
					// and 1.
					item.queIcons[j].SetActive(j < lvl.GetMaxStarIcon());
				}
				// The collider is on only when progress is non-zero, so a level with zero progress
				// cannot be clicked.
				bool isLvlLock = lvl.GetLVL_Process() != 0;
				item.btn.GetComponent<BoxCollider>().enabled = isLvlLock;
				item.lvlNum.text = lvl.data.name.ToString();
			}
		}
		RefreshChapterPssState();

		//同样的循环,刷新背景状态
		foreach (KeyValuePair<int, GameObject> kvp in bgs)
		{
			kvp.Value.SetActive(GetGameDataModule().LevelDM.curChapter == kvp.Key);
		}
	}

	private void RefreshChapterPssState()
	{
		foreach (KeyValuePair<int, GameObject> kvp in pss)
		{
			kvp.Value.SetActive(GetGameDataModule().LevelDM.curChapter == kvp.Key);
		}
	}

	public void OnLanguageChange()
	{

	}

	public void OnLanguageChange(LanguageType languageType)
	{
	}

	/// <summary>
	/// Same flow as LevelItemModule's click handler, but it sets curChapter on the level data
	/// module and closes this view by its own name.
	/// </summary>
	private void OnClickLvl(object o)
	{
		ModuleManager.GetLevelDataModule().SaveClickLevel();
		GetGameDataModule().LevelDM.isSelectingLVL = false;
		string[] datas = o.ToString().Split('|');
		int chapter = int.Parse(datas[0]);
		int level = int.Parse(datas[1]);
		ModuleManager.GetLevelDataModule().curChapter = chapter;
		ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(level);
		if (GameLauncher.instance.isOpenCustomspass)
		{
            CustomspassViewModule.Show((result) =>
            {
				if (result)
				{
					ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
					EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
				}
			}, level);
		}
		else
        {
			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
			EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the grid from scratch. ClearChild runs first so every page deploys anew, and the
	/// scroll rule is the same as in ViewOpen.
	/// </summary>
	private void On_UIRefreshCurrLevel(object mValue)
	{

		ChapterLVLItem.isSelect = false;
		m_sg.ClearChild();
		m_sg.SetGrid(ModuleManager.GetLevelDataModule().ltl.Count / 12, setItem);
		var level = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();
		m_PosMapIndex = level / 12;
		if (level > 36)
		{
			m_sg.GoToIndexNew(m_PosMapIndex);
		}
	}
	//左右选择关卡
	private void On_ChangeChapter(object obj)
	{
		// Drops requests while a slide is running, so rapid presses cannot stack tweens or skip
		// chapters.
		if (isMoving)
		{
			return;
		}
		// The payload must be a boxed int, or the cast throws; ViewOpen sends (int)0.
		int offset = (int)obj;
		if (offset == 0)
			return;
		isMoving = true;

		int chapter = GetGameDataModule().LevelDM.curChapter + offset;
		// When the target chapter has no data, the flag is released and neither the chapter nor
		// the grid changes.
		if (GetGameDataModule().LevelDM.GetChapterDataElement(chapter) != null)
		{
			GetGameDataModule().LevelDM.curChapter = chapter;
			// Only the sign of offset counts: +1 or +3 both slide the grid one cellWidth to the
			// left, and -1 slides it one cell right.
			iTween.MoveTo(grid.gameObject, iTween.Hash("position", grid.transform.localPosition + Vector3.left * Mathf.Sign(offset) * grid.cellWidth, "islocal", true, "time", moveTime));
			ZS_CorController.CoroutineInit(ZS_CoroutineType.Chapter_Change, DelayChangeChapter());
		}
		else
		{
			isMoving = false;
		}
	}

	/// <summary>
	/// Raises the completion event twice: once at 20% of moveTime, together with the chapter-object
	/// switch, and again when the slide ends, when isMoving is also cleared.
	/// </summary>
	System.Collections.IEnumerator DelayChangeChapter()
	{
		yield return new WaitForSeconds(moveTime * 0.2f);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapterComplete, (int)GetGameDataModule().LevelDM.curChapter);
		RefreshChapterPssState();
		yield return new WaitForSeconds(moveTime * 0.8f);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapterComplete, (int)GetGameDataModule().LevelDM.curChapter);
		isMoving = false;
	}
}
