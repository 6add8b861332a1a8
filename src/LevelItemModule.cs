/*
 * Fills one map page of twelve level nodes and turns a click on a node into level entry.
 * OnDeployMap takes a page index and covers level IDs index*12+1 to index*12+12. It sets the page
 * background from the first of those levels and pushes a matching backdrop to LevelViewModule. For
 * each slot it initialises the path item, reuses or spawns a ChapterLVLItem, and binds that item's
 * button to OnClickLvl. OnClickLvl stores the chosen chapter and level, then either waits on the
 * confirmation view or closes the level UI at once and raises the enter event.
 */
using UnityEngine;
using System.Collections.Generic;
using ZhuShou;
using LocalModels;
using LocalModels.Bean;
using System;

public class LevelItemModule : MonoBehaviour
{
	/// <summary>
	/// Named child objects, filled in Awake; OnDeployMap indexes it by name, so Awake must have run
	/// before the first deploy.
	/// </summary>
	private Dictionary<string, GameObject> m_chapterDic;
	/// <summary>
	/// Path items keyed by level ID; cleared at the start of each deploy so redeploying the same
	/// page does not make Add throw on a duplicate key.
	/// </summary>
	private Dictionary<int, Level_PathItem> LevelPathDic = new Dictionary<int, Level_PathItem>();
	/// <summary>
	/// Starts at a value no page index matches, so LevelViewModule.setItem sees a mismatch and
	/// deploys the page the first time.
	/// </summary>
	private int m_Index = -500;
	public int Index
	{
		get
		{
			return m_Index;
		}
		set
		{
			m_Index = value;
		}
	}

	void Awake()
	{
		m_chapterDic = ViewTools.collectAllGameObjects(this.gameObject);
	}

	public void OnDeployMap(int mIndex)
	{
		LevelPathDic.Clear();
		m_Index = mIndex;
		// First level ID of the page minus one; for example page 2 gives 24, so the slots cover
		// levels 25 to 36.
		int level = m_Index * 12;


		// Uses the first level of the page in the current chapter; when it is null, the background
		// and decorations keep their previous state.
		LevelDataElement tmpEle = ModuleManager.GetLevelDataModule().GetLevelDataElement(ModuleManager.GetLevelDataModule().curChapter, level + 1);
		if (tmpEle != null)
		{
			m_chapterDic["Container_PathItem"].SetActive(GameLauncher.instance.isOpenLevelPoint);
			string bgName = tmpEle.GetBackGroundName();
			m_chapterDic["BG_1"].GetComponent<UITexture>().mainTexture = LoadController.Load<Texture>("GameTexture/" + bgName);
			// IndexOf returns -1 when the substring is absent, so these two decorations show only
			// for backgrounds without it.
			m_chapterDic["bg_1 (4)"].SetActive(bgName.IndexOf("huang_guanka") <= -1);
			m_chapterDic["bg_1 (5)"].SetActive(bgName.IndexOf("huang_guanka") <= -1);
			string p_bg_name = string.Empty;
			if (bgName.IndexOf("huang_guanka") > -1)
			{
				p_bg_name = "huang_guanka_bg";
			}
			else
			{
				p_bg_name = "jing_01_bg";
			}
			ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).SetLevelBg(LoadController.Load<Texture>("GameTexture/" + p_bg_name));
		}

		// Slots 1 to 12 need children named lvl_1_i and bg_lu_an_i_1 to bg_lu_an_i_3 in
		// m_chapterDic, or the lookup throws KeyNotFoundException.
		for (int i = 1; i < 13; i++)
		{
			int mapID = level + i;

			GameObject o_obj = m_chapterDic[string.Format("lvl_{0}_{1}", 1, i)];
			Level_PathItem levelItem = o_obj.GetComponent<Level_PathItem>();
			List<GameObject> listgos = new List<GameObject>();
			for (int j = 0; j < 3; j++)
			{
				string p_name = string.Format("bg_lu_an_{0}_{1}", i, j + 1);
				GameObject p_go = m_chapterDic[p_name];
				listgos.Add(p_go);
			}
			levelItem.Init(listgos, 1, mapID);
			LevelPathDic.Add(mapID, levelItem);
			o_obj.GetComponent<UISprite>().enabled = false;
			ChapterLVLItem o_Item = o_obj.transform.GetComponentInChildren<ChapterLVLItem>();
			// Reuses the level item left under the slot by an earlier deploy, and spawns from the
			// UI pool only the first time.
			if (o_Item == null)
			{
				o_Item = PoolManager.instance.poolUI.DoSpawn("UIPool_lvlItem", o_obj.transform).GetComponent<ChapterLVLItem>();
			}
			// Looks the level up in chapter 1 whatever curChapter is; a null result hides the item
			// and skips the button and path setup.
			LevelDataElement lvlData = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(mapID);
			o_Item.gameObject.SetActive(lvlData != null);
			if (lvlData != null)
			{
				o_Item.DoInit(lvlData);
				// Clearing first keeps a redeployed slot from also firing the handlers bound for
				// its previous level.
				o_Item.btn.onClick.Clear();
				o_Item.btn.onClick.Add(new EventDelegate(() => {
					// mapID is declared inside the loop, so each closure keeps its own value; slot
					// 1 of page 2 sends "1|25".
					OnClickLvl(string.Format("{0}|{1}", 1, mapID));
				}));

				// Finds the level that follows this one (index mapID + 1); when that level's
				// progress is non-zero, the path item is refreshed.
				var t_lvlData = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).LevelDM.chapterDic[1].listLevel.Find((LevelDataElement vt) => {
					return vt.data.index == mapID + 1; });
				if(t_lvlData.GetLVL_Process()!=0)
				{
					levelItem.OnRefesh();
				}
			}
		}
	}
	void testV()
	{

	}

	/// <summary>
	/// Parses the "chapter|level" payload built in OnDeployMap, and stores chapter and level before
	/// the enter event so its listeners read the new selection.
	/// </summary>
	private void OnClickLvl(object o)
	{
		ModuleManager.GetLevelDataModule().SaveClickLevel();
		ModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = false;
		string[] datas = o.ToString().Split('|');
		int chapter = int.Parse(datas[0]);
		int level = int.Parse(datas[1]);
		ModuleManager.GetGameDataModule().LevelDM.curChapter = chapter;
		ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(level);
		if (GameLauncher.instance.isOpenCustomspass)
        {
			// With the confirmation view on, the level UI closes only if the callback reports
			// true; false leaves the player on the level map.
			CustomspassViewModule.Show((result) =>
			{
				if (result)
				{
					ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
					EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
				}
			}, level);
		}
		else
        {
			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
		}
	}
}
