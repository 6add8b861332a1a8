/*
 * Builds and drives the ladder ranking screen. ViewInit instantiates the prefab, caches its
 * widgets by name, subscribes to the ranking, ladder-change and per-second events, and draws the
 * header and the list once from LadderDataModule. ViewOpen then does one of two things: it either
 * shows the pending season result (reward amounts, promotion/stay/demotion tier slots, chest
 * preview) or only the list, and then centers the player's own row. DeployList rebuilds the list
 * from pooled bars and player rows and records them in listPlayer, so ClearList can return them to
 * the pool before the next rebuild. Chest previews share one render texture per chest ID, and
 * claiming the reward sets the module's pending result to -1.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using KEngine;

/// <summary>
/// 天梯排行榜
/// </summary>
public class LadderViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE, ILanguage
{
	
	private UILabel pic_Main_Ladder_Icon, lbl_Main_Ladder_Name, lbl_Main_Ladder_Rank, lbl_Main_Ladder_Time, lbl_Reward_Gold, lbl_Reward_Diamond;
	private UITexture RankUI_Bar_Chest, pic_Reward_Box, pic_ResultReward_Box;
	private UISprite pic_Main_Ladder_IconBG, pic_Main_Ladder_Type, pic_Result_Rank_Rank_Icon, pic_Result_Rank_Rank_Icon_up, pic_Result_Rank_Rank_Icon_down, pic_Reward_LadderType;
	/// <summary>
	/// Result-panel groups. ViewOpen toggles the Up/Stay/Down headers and the current/up/down tier
	/// slots, and each Surpreme group is shown only when the ladder element it displays returns
	/// true from IsHightLadder.
	/// </summary>
	private GameObject Group_GetReward, group_Result_Up, group_Result_Stay, group_Result_Down, group_Rank_current, group_Rank_up, group_Rank_down,
					group_Result_Surpreme_cur, group_Result_Surpreme_up, group_Result_Surpreme_down, Rank_Title_Supreme, group_Rank_Window_Chest;
	private UILabel pic_Result_Rank_Rank_Lvl, pic_Result_Rank_Rank_Lvl_up, pic_Result_Rank_Rank_Lvl_down
		, lbl_Result_Surpreme_cur, lbl_Result_Surpreme_up, lbl_Result_Surpreme_down;
	
	private UILabel Rank_Title_Supreme_Num;
	/// <summary>
	/// Set by DeplyPlayer to the UICenterOnClick of the row whose player ID is "-1". ViewOpen calls
	/// SelectMe on it two frames after opening, so it refers to a row from the latest DeployList.
	/// </summary>
	private UICenterOnClick centerClick;
	/// <summary>
	/// Every bar and player row spawned by DeployList, in grid order; ClearList despawns all of
	/// them back to the effect pool.
	/// </summary>
	private List<Transform> listPlayer = new List<Transform>();
	/// <summary>
	/// One render texture per chest ID. It is created the first time that chest is shown and reused
	/// by every later bar or result panel showing the same chest.
	/// </summary>
	private Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();
	private UIScrollView ScrollView;
	private UIPanel panelView;
	/// <summary>
	/// Chest of the result being shown, chosen by reward type in ViewOpen. 0 hides the chest and
	/// skips the box view in OnClick_GetReward; a reward type outside Up/Stay/Down leaves the
	/// previous value.
	/// </summary>
	private int showBoxID = 0;	// 展示的奖励宝箱ID
	/// <summary>
	/// 排行榜列表
	/// </summary>
	private UIGrid uiGrid;
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	
	public string GetName()
    {
        return ViewNames.LadderUI;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameobject = Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UILadderUIView"));
		// Maps child names to GameObjects, so each lookup below throws if the prefab has no child
		// with that name.
		m_gameobjectDic = ViewTools.collectAllGameObjects( m_gameobject);
		
		m_gameobjectDic["Rank_Btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));
		
		pic_Main_Ladder_Icon = m_gameobjectDic["Rank_Title_Icon_Lv"].GetComponent<UILabel>();
		pic_Main_Ladder_IconBG = m_gameobjectDic["Rank_Title_Icon"].GetComponent<UISprite>();
		lbl_Main_Ladder_Name = m_gameobjectDic["Rank_Title_Text"].GetComponent<UILabel>();
		lbl_Main_Ladder_Time = m_gameobjectDic["Rank_Title_TimeText"].GetComponent<UILabel>();
		
		m_gameobjectDic["Rank_BtnReceive"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_GetReward));
		pic_Reward_LadderType = m_gameobjectDic["pic_Reward_LadderType"].GetComponent<UISprite>();
		lbl_Reward_Gold = m_gameobjectDic["Rank_Window_StarNum"].GetComponent<UILabel>();
		lbl_Reward_Diamond = m_gameobjectDic["Rank_Window_DiamondNum"].GetComponent<UILabel>();
		pic_Reward_Box = m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();
		pic_ResultReward_Box = m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();
		
		ScrollView = m_gameobjectDic["UIScrollView"].GetComponent<UIScrollView>();
		panelView = m_gameobjectDic["UIScrollView"].GetComponent<UIPanel>();
		
		Rank_Title_Supreme = m_gameobjectDic["Rank_Title_Supreme"];
		Rank_Title_Supreme_Num = m_gameobjectDic["Rank_Title_Supreme_Num"].GetComponent<UILabel>();
		
		group_Rank_Window_Chest = m_gameobjectDic["Rank_Window_Chest"];
		Group_GetReward = m_gameobjectDic["Rank_Result"];
		group_Result_Up = m_gameobjectDic["Rank_Promotion"];
		group_Result_Stay = m_gameobjectDic["Rank_Grading"];
		group_Result_Down = m_gameobjectDic["Rank_Drop"];
		group_Rank_current = m_gameobjectDic["Rank_Rank"];
		group_Rank_up = m_gameobjectDic["Rank_Rank_up"];
		group_Rank_down = m_gameobjectDic["Rank_Rank_down"];
		
		uiGrid = m_gameobjectDic["UIGrid"].GetComponent<UIGrid>();
		
		// The per-second event feeds e_Ladder_PerSecond, which rewrites the settle-time label.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
		
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
		// uiGrid and the header widgets, including Rank_Title_Supreme, are assigned above because
		// these two immediate refresh calls use them. The result-panel widgets assigned below are
		// only used later by ViewOpen.
		e_RefreshLadderRanking(ModuleManager.GetLadderDataModule().listPlayer);

		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
		e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);
		
		pic_Result_Rank_Rank_Icon = m_gameobjectDic["Rank_Rank_Icon"].GetComponent<UISprite>();
		pic_Result_Rank_Rank_Lvl = m_gameobjectDic["Rank_Rank_Lvl"].GetComponent<UILabel>();
		pic_Result_Rank_Rank_Icon_up = m_gameobjectDic["Rank_Rank_Icon_up"].GetComponent<UISprite>();
		pic_Result_Rank_Rank_Lvl_up = m_gameobjectDic["Rank_Rank_Lvl_up"].GetComponent<UILabel>();
		pic_Result_Rank_Rank_Icon_down = m_gameobjectDic["Rank_Rank_Icon_down"].GetComponent<UISprite>();
		pic_Result_Rank_Rank_Lvl_down = m_gameobjectDic["Rank_Rank_Lvl_down"].GetComponent<UILabel>();
		
		group_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme"];
		group_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_up"];
		group_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_down"];
		lbl_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
		lbl_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
		lbl_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();
		
        return m_gameobject;
    }

    public void ViewOpen()
    {
		// A non-null reward means a season result is pending; otherwise only the ranking list is
		// shown.
		Ladder_Reward mCurrReward = ModuleManager.GetLadderDataModule().GetShowReward();
		
		if (mCurrReward != null) 
		{
			Group_GetReward.SetActive(true);
			// ShowRewardType is stored as an int and cast to LadderReportType, both for this icon
			// and for the switch below.
			pic_Reward_LadderType.spriteName = ViewTools.GetLadderTypeIcon((LadderReportType)ModuleManager.GetLadderDataModule().ShowRewardType);
			lbl_Reward_Gold.text = string.Format("×{0}", mCurrReward.gold.ToString());
			lbl_Reward_Diamond.text = string.Format("×{0}", mCurrReward.diamond.ToString());
			
			// Start from a neutral state, with all three result headers hidden and only the
			// current tier slot visible; the switch then turns on the parts for the result type.
			group_Result_Up.SetActive(false);
			group_Result_Stay.SetActive(false);
			group_Result_Down.SetActive(false);
			group_Rank_current.SetActive(true);
			group_Rank_up.SetActive(false);
			group_Rank_down.SetActive(false);

			// Neighbouring tier shown next to the current one: the Up branch puts it in the main
			// slot and the Down branch in the down slot. When it is null, those slots keep
			// whatever they showed before.
			LadderDataElement mNextLadderElement = ModuleManager.GetLadderDataModule().GetShowRewardElement();
			
			// 重置升级、降级时会调用的已选中的天梯名称、图标、最顶端图标数量
			group_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme"];
			group_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_up"];
			group_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_down"];
			lbl_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
			lbl_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
			lbl_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();
			
			switch ((LadderReportType)ModuleManager.GetLadderDataModule().ShowRewardType) {
			
			// 升级
			case LadderReportType.Up :
				// 宝箱ID
				showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetUpReward.chest;
				// 升级天梯Grounp
				group_Result_Up.SetActive(true);
				group_Rank_up.SetActive(true);
				// 0.7秒后，天梯Grounp不显示
				KAsync.Start().WaitForSeconds(0.7f).
					Then(()=> {
						group_Rank_current.SetActive(false);	
					});
				// 把当前的天梯名称、图标、最顶端图标数量放到“向上升级”的天梯声称那里
				pic_Result_Rank_Rank_Icon_up.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
				pic_Result_Rank_Rank_Lvl_up.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
				group_Result_Surpreme_up.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
				lbl_Result_Surpreme_up.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);
				
				// 把下一个天梯信息放到原来展示当前的天梯那个位置
				if (mNextLadderElement != null) {
					pic_Result_Rank_Rank_Icon.spriteName = mNextLadderElement.LadderData.icon;
					pic_Result_Rank_Rank_Lvl.text = mNextLadderElement.LadderData.icon_lv;
					group_Result_Surpreme_cur.SetActive(mNextLadderElement.IsHightLadder());
					// Example: with LadderStar 5, the up slot shows ×5 and the main slot ×4.
					lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar - 1);
				}
				
				// 播放升级音效
				ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/LeagueMatchshengji", 1f);
				break;
			
			// 停滞段
			case LadderReportType.Stay:
				
				// 宝箱ID
				showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetStayReward.chest;
				// 停滞天梯Grounp
				group_Result_Stay.SetActive(true);
				// 当前天梯名称、图标、最顶端图标数量
				pic_Result_Rank_Rank_Icon.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
				pic_Result_Rank_Rank_Lvl.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
				group_Result_Surpreme_cur.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
				lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);

				// 播放停滞音效
				ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/LeagueMatchbaoji", 1f);
				break;
			
			// 下降段
			case LadderReportType.Down:
				
				// 宝箱ID
				showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetDownReward.chest;
				// 下降天梯Grounp
				group_Result_Down.SetActive(true);
				group_Rank_down.SetActive(true);
				// 当前天梯名称、图标、最顶端图标数量
				pic_Result_Rank_Rank_Icon.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
				pic_Result_Rank_Rank_Lvl.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
				group_Result_Surpreme_cur.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
				lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);

				// 把下一个天梯信息放到“向下降”的位置
				if (mNextLadderElement != null) {
					pic_Result_Rank_Rank_Icon_down.spriteName = mNextLadderElement.LadderData.icon;
					pic_Result_Rank_Rank_Lvl_down.text = mNextLadderElement.LadderData.icon_lv;
					group_Result_Surpreme_down.SetActive(mNextLadderElement.IsHightLadder());
					// Example: with LadderStar 5, the main slot shows ×5 and the down slot ×6.
					lbl_Result_Surpreme_down.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar + 1);
				}
				
				// 播放下降音效
				ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/LeagueMatchjiangji", 1f);
				break;
			}
			
			// 设置最顶上图标的显示
			group_Rank_Window_Chest.SetActive(showBoxID != 0);
			if (showBoxID != 0) {
				
				// The dictionary is shared with DeployBar, so a chest already drawn in a list bar
				// reuses that bar's render texture here, and the reverse also holds.
				if (!box_renderTexDic.ContainsKey(showBoxID)) {
					box_renderTexDic[showBoxID] = Camera_RenderTex.LoadRenderTex(pic_ResultReward_Box.transform);
				} 
				ViewTools.ShowBox( pic_ResultReward_Box, pic_ResultReward_Box.transform, showBoxID, box_renderTexDic[showBoxID]);
			}
			// 打点
			UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder_complete);
		} else {
			// 打开排行榜
			Group_GetReward.SetActive(false);
			// 打点
			UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder);
		}

		// 为Scroll设置选中条块名称
		panelView.enabled = false;
		// The panel stays disabled while the scroll view resets. Two frames later it is re-enabled
		// and the own row is centered through centerClick, and it is enabled once more a frame
		// after that.
		ScrollView.ResetPosition();
		KAsync.Start().
			WaitForFrames(2).
			Then(()=> {
				panelView.enabled = true;
				centerClick.SelectMe();	// 选中条块
				}).
			WaitForFrames(1).
			Then(()=> {
				panelView.enabled = true;
				});
		
		// Opening the screen clears the main red-point flag in both branches.
		ModuleManager.GetLadderDataModule().SetIsMainRedPoint(false);
    }

    public void ViewClose()
    {
    }

    /// <summary>
    /// 事件监测
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        // Event 24 is handled in OperateEvent as a language change.
        eventSystem.EventRegister(24, this);//语言改变事件
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
		// Events that arrive before ViewInit are ignored, because the redraw needs the cached
		// widgets.
		if (m_gameobject == null)
			return;
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 24:
                // The payload of event 24 must be a LanguageType; the cast throws for any other
                // object.
                LanguageType type = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(type);
                break;
        }
    }
	
	/// <summary>
	/// 排序天梯排行榜
	/// </summary>
	void DeployList() {
		// Old rows go back to the pool first, so repeated refreshes do not stack rows in the grid.
		ClearList();
		// The current ladder decides how many ranks fall in the promotion range (UpLenth) and the
		// stay range (StayLenth); later ranks come after the down bar.
		int UpLenth = ModuleManager.GetLadderDataModule().LadderElement.LadderData.upgradingNum;			// 升级数量
        int StayLenth = ModuleManager.GetLadderDataModule().LadderElement.LadderData.staygradingNum;     // 停滞数量
        int NullLenth = 0;																				// 空占位数，用于计位清空排序数据

        List<LadderPlayer> List = ModuleManager.GetLadderDataModule().listPlayer;
		
		// 第一条
		if (UpLenth != 0) {
			Transform mTran = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
			DeployBar(mTran, LadderReportType.Up, ModuleManager.GetLadderDataModule().LadderElement.GetUpReward);	// 升级的奖励
			listPlayer.Add(mTran);
		}
		
		// 进入天梯奖励
		for (int i = 0; i < UpLenth; i ++) {
			
			// Only players with a positive score get a row here, and each one counts toward
			// NullLenth. List[i] is read for every i below UpLenth, so the list must hold at least
			// UpLenth entries.
			if(List[i].m_Score > 0){ 
				NullLenth ++;
				Transform mTran = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
			    DeplyPlayer(mTran, List[i], i + 1);
				listPlayer.Add(mTran);
			}
		}
		
		// 停滞段
        Transform mStayTran = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
        DeployBar(mStayTran, LadderReportType.Stay, ModuleManager.GetLadderDataModule().LadderElement.GetStayReward);	// 停滞的奖励
		listPlayer.Add(mStayTran);
		
		for (int i = UpLenth; i < UpLenth + StayLenth; i++)
		{
			// Indices are bounds-checked here, so a list shorter than UpLenth + StayLenth just
			// yields fewer rows in the stay range.
			if (i >= 0 && i < List.Count && List[i].m_Score > 0) {
                NullLenth ++;
                Transform mTran = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
                DeplyPlayer(mTran, List[i], i + 1);
				listPlayer.Add(mTran);
            } 
		}

		// 下降条
		if (UpLenth + StayLenth != 15) {
			
			Transform mDownTran = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
	        DeployBar(mDownTran, LadderReportType.Down, ModuleManager.GetLadderDataModule().LadderElement.GetDownReward);  // 下降段的奖励
			listPlayer.Add(mDownTran);
		}

		// Remaining players are listed from index NullLenth on, whatever their score. Example:
		// UpLenth 3, StayLenth 5 and eight scored players give NullLenth 8, so the rows continue
		// with the ninth player at rank 9.
		for (int i = NullLenth; i < List.Count; i++) {
		    Transform mTran = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
            DeplyPlayer(mTran, List[i], i + 1);
			listPlayer.Add(mTran);
		}
		
		// The grid is hidden, shown again one frame later, and repositioned the frame after that,
		// so UIGrid lays out the newly spawned children.
		uiGrid.gameObject.SetActive(false);
		
		KAsync.Start().
			WaitForFrames(1).
			Then(()=> {
				uiGrid.gameObject.SetActive(true);
				}).
			WaitForFrames(1).
			Then(()=> {
				uiGrid.repositionNow = true;
				});
	}
	
	/// <summary>
	/// 生成分类UI
	/// </summary>
	private Transform DoSpawn(string mName, Transform mParent) {
		
		// Takes an instance from the effect pool and reparents it with zero local position and
		// unit scale, so a reused object does not keep a previous offset or size.
		Transform mTran = PoolManager.instance.poolEffect.DoSpawnNew(mName, mParent, 0f);
		mTran.parent = mParent;      // Tran的父节点，并且坐标和旋转设为零
		mTran.localPosition = Vector3.zero;
		mTran.localScale = Vector3.one;
		
		return mTran;
	}
	
	#region 排行列表UI设置 
	/// <summary>
	/// Fills a player row with its 1-based rank, name and score. The row whose ID is "-1" is drawn
	/// as the local player: its head icon comes from the current role, it gets the mine background,
	/// and its UICenterOnClick becomes centerClick.
	/// </summary>
	private void DeplyPlayer(Transform mBar, LadderPlayer mPlayer, int mIndex) {

		mBar.Find("Rank_Player_Rank").GetComponent<UILabel>().text = mIndex.ToString();
		mBar.Find("Rank_Player_Name").GetComponent<UILabel>().text = mPlayer.m_Name;
		mBar.Find("Rank_Player_Point").GetComponent<UILabel>().text = mPlayer.m_Score.ToString();
		
		if (mPlayer.m_ID != "-1") {
			mBar.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName = mPlayer.icon;
			mBar.Find("Rank_Player_BGMine").gameObject.SetActive(false);
			mBar.Find("Rank_Player_BGOther").gameObject.SetActive(true);
		} else {
			mBar.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName = ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
			mBar.Find("Rank_Player_BGOther").gameObject.SetActive(false);
			mBar.Find("Rank_Player_BGMine").gameObject.SetActive(true);
			centerClick = mBar.GetComponent<UICenterOnClick>();
		}
	} 
	
	/// <summary>
	///  停滞段和奖励段的UI显示设置
	/// </summary>
	/// <param name="mBar">Bar</param>
	/// <param name="mType">类型</param>
	/// <param name="mReward">奖励</param>
	private void DeployBar(Transform mBar, LadderReportType mType, Ladder_Reward mReward) {

		// The arrow sprite is set for every bar, with or without a reward.
		mBar.Find("RankUI_Bar_Arrow").GetComponent<UISprite>().spriteName = ViewTools.GetLadderTypeIcon(mType);

		// Gold, diamond, chest and title are filled only when the reward has a chest. Otherwise
		// the chest is hidden and the other labels keep what the pooled bar last showed.
		if (mReward != null && mReward.chest != 0) {
			// 金币和钻石
			mBar.Find("RankUI_Bar_Stars/RankUI_Bar_Stars_Num").GetComponent<UILabel>().text = string.Format("×{0}", mReward.gold.ToString());
			mBar.Find("RankUI_Bar_Diamond/RankUI_Bar_Diamond_Num").GetComponent<UILabel>().text = string.Format("×{0}", mReward.diamond.ToString());
			// 宝箱
			RankUI_Bar_Chest = mBar.Find("RankUI_Bar_Chest").GetComponent<UITexture>();	
			RankUI_Bar_Chest.gameObject.SetActive(true);
			if (!box_renderTexDic.ContainsKey(mReward.chest)) {
				box_renderTexDic[mReward.chest] = Camera_RenderTex.LoadRenderTex(RankUI_Bar_Chest.transform);
			}
			ViewTools.ShowBox( RankUI_Bar_Chest, RankUI_Bar_Chest.transform, mReward.chest, box_renderTexDic[mReward.chest]);
			
			// 停滞段或奖励段 显示不同的语言
			switch (mType) {
			case LadderReportType.Up :
				mBar.Find("RankUI_Bar_Title").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1070);
				break;
			case LadderReportType.Stay :
				mBar.Find("RankUI_Bar_Title").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1071);
				break;
			// Down bars keep their existing title text.
			case LadderReportType.Down :
				break;
			}
		} else { 
			mBar.Find("RankUI_Bar_Chest").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 清理排行榜
	/// </summary>
	private void ClearList() {

		// Entries that are already null are skipped for despawning; every slot is still nulled
		// before the list is cleared.
		for (int i = 0; i < listPlayer.Count; i ++) {
			if (listPlayer[i] != null) {
				PoolManager.instance.poolEffect.DoDeSpawn(listPlayer[i]);
			}
			listPlayer[i] = null;
		}
		listPlayer.Clear();
	}

	#endregion
	
	#region 影响界面数据变化的事件分发
	/// <summary>
	/// The payload is ignored; the list is always rebuilt from LadderDataModule.listPlayer.
	/// </summary>
	private void e_RefreshLadderRanking(System.Object mValue) {
		DeployList();
	}
	
	/// <summary>
	/// 刷新自己晋级天梯数据
	/// </summary>
	private void e_RefreshLadderID(System.Object mValue) {

		// Icon, level text and star count come from the module's current LadderElement, while the
		// name comes from the passed element. ladderName holds a numeric language ID, and
		// int.Parse throws on non-numeric text.
		LadderDataElement mData = mValue as LadderDataElement;
		pic_Main_Ladder_IconBG.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
		pic_Main_Ladder_Icon.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
		lbl_Main_Ladder_Name.text = LanguageManager.GetInfoByID(int.Parse(mData.LadderData.ladderName));
		Rank_Title_Supreme.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
		Rank_Title_Supreme_Num.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);
	}
	
	/// <summary>
	/// 排行榜结算时间的倒计时
	/// </summary>
	/// <param name="mValue">剩余秒数</param>
	private void e_Ladder_PerSecond(System.Object mValue) { 
		
		// The payload must be a boxed int of remaining seconds. Example: 90061 gives 1, 1, 1 and 1
		// (86400-, 3600-, 60- and 1-second parts), each number followed by the localized text for
		// IDs 1079 to 1082.
		int mTime = (int)mValue;
		string mTimeMessage = string.Format("{0}{4}{1}{5}{2}{6}{3}{7}", mTime / 86400, 
			mTime % 86400 / 3600, mTime % 3600 / 60, mTime % 60, LanguageManager.GetInfoByID(1079),LanguageManager.GetInfoByID(1080),
			LanguageManager.GetInfoByID(1081),LanguageManager.GetInfoByID(1082));
				
		// Zero clears the label instead of showing a string of zeros.
		lbl_Main_Ladder_Time.text = mTime == 0 ? string.Empty : mTimeMessage;
	}
	
	#endregion

	#region 按钮监测
	void OnClick_Close() {

		// Closing the ladder screen opens the game start view.
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().CloseView (ViewNames.LadderUI);
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().OpenView (ViewNames.GAME_START_VIEW);
	}

	void OnClick_GetReward() {
		
		// The result panel is hidden first. The box view opens only when a chest was chosen in
		// ViewOpen, and it reads the chest ID from BoxDataModule.
		Group_GetReward.SetActive(false);
		if (showBoxID != 0) {
			BoxDM.showBoxID = showBoxID;
			ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView (ViewNames.OPENBOX_VIEW);
		}
		// Both pending values are reset to -1 whether or not a chest was opened.
		ModuleManager.GetLadderDataModule().SetShowRewardID(-1);
		ModuleManager.GetLadderDataModule().SetShowRewardType(-1);
	}
	#endregion

	#region 属性

	private BoxDataModule BoxDM {
		// Looked up from the data system on every access; it is not cached.
		get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);  }
	}
	
	#endregion

    /// <summary>
    /// 语言变化监听
    /// </summary>
    public void OnLanguageChange()
    {

    }
	
	/// <summary>
	/// The language type is not used. The header and the whole list are redrawn, so the ladder name
	/// and the localized bar titles are fetched again.
	/// </summary>
	public void OnLanguageChange(LanguageType languageType)
	{
		e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);
		DeployList();
	}
}
