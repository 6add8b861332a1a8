/*
 * Runs the theme-picker screen. ViewInit builds the prefab, hooks the grid's centering callback
 * and the drag events. ViewOpen puts the view under the main view's theme container, copies the
 * theme data and calls RefreshTheme, which fills a pool of cloned cards and then calls
 * CheckBGAndEff to fade in the centered theme's background and scene effect. Each time the grid
 * centers a new card, HandleOnCenterCallback stores that theme in centerThemeDataInfo. Every
 * button handler (use, try by rewarded video, unlock with diamonds) acts on that centered theme,
 * whichever card's button was pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static ThemeDataModule;
using LocalModels;
using LocalModels.Bean;

public class ThemeUIViewModule : ZS_VIEW_INTERFACE,ILanguage,ZS_EVENT_EXECUTE
{
	public string GetName()
	{
		return ViewNames.ThemeUI;
	}
	public GameDataModule GetGameDataModule()
	{
		// Fetched from the data system on every call rather than cached, so each check below does
		// a fresh lookup.
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
	}

	private LocalModelManager localModelM{
		get{
			return ZS_Entity<LocalModelManager>.GetEntity();
		}
	}
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	private UIGrid themeGrid;
	private UICenterOnChild themeCenterOnChild;
	private UICenterScale themeCenterScale;
	private ThemeItem themeItem;
	/// <summary>
	/// Pool of cloned cards. After RefreshTheme, themesList[i] shows datas[i]. The pool only grows,
	/// and spare cards stay hidden.
	/// </summary>
	private List<ThemeItem> themesList = new List<ThemeItem>();
	/// <summary>
	/// Backgrounds by theme. The Point entry is the scene's own WindowBackground3; every other
	/// theme gets a clone made on demand in CheckBGAndEff.
	/// </summary>
	private Dictionary<ThemeType,Transform> bgDic = new Dictionary<ThemeType, Transform>();
	/// <summary>
	/// Scene effect by theme, each parented under that theme's background in bgDic.
	/// </summary>
	private Dictionary<ThemeType,GameObject> bgEffDic = new Dictionary<ThemeType, GameObject>();
	
	public void ViewDestory()
	{
		
	}
	
	public GameObject ViewInit() 
	{
		// The lookups below assume the prefab has children named ThemeItem, ThemeGrid and
		// ThemeScrollView.
		m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIThemeUIView")) as GameObject;
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
		// Template card: RefreshTheme hides it and only ever clones it.
		themeItem = m_gameobjectDic["ThemeItem"].GetComponent<ThemeItem>();
		themeGrid = m_gameobjectDic["ThemeGrid"].GetComponent<UIGrid>();
		themeCenterOnChild = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterOnChild>();
		themeCenterScale = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterScale>();
		themeCenterScale.onCenter = HandleOnCenterCallback;

		// These drag listeners are added once at init and stay live while other views are shown,
		// so the handlers filter on curViewState.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);

		scrollview = m_gameobjectDic["ThemeScrollView"].GetComponent<UIScrollView>();
		// Sends an analytics event each time the player starts dragging the list.
		scrollview.onDragStarted += OnDragStarted_scrollview;
		return m_gameobject;
	}
	UIScrollView scrollview;

	void OnDragStarted_scrollview()
	{
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Theme);
	}

	private void e_OP_Drag_Start(object obj)
	{
		if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.view_Theme) { return; }
		// A free drag re-enables recentering so the grid snaps to the nearest card.
		themeCenterOnChild.IsRecenter = true;
	}

	private void e_OP_Drag_End(object obj)
	{
		// The drag-end sound plays in the theme, role and store states, before the theme-only
		// filter below.
		if (GetGameDataModule().curViewState == GameStartViewModule.ViewState.view_Theme ||
		    GetGameDataModule().curViewState == GameStartViewModule.ViewState.view_Role ||
		    GetGameDataModule().curViewState == GameStartViewModule.ViewState.view_Store)
		{
			ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/target_01_sound", 1f);
		}
		if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.view_Theme) { return; }
		// When IsSliderEffect is false, no stepping happens and IsRecenter stays as the drag start
		// left it.
		if (!GetGameDataModule().IsSliderEffect()){return;}
		// obj must be a boxed DragDirection, or the cast throws.
		DragDirection des = (DragDirection)obj;
		// Up moves one card forward. With curCenterIndex 2 and 5 cards, index 3 is centered; at
		// the last card nothing moves. Recentering is turned off so only this explicit CenterOn
		// decides the target.
		if (des == DragDirection.Up)
		{
			themeCenterOnChild.IsRecenter = false;
			int dex = curCenterIndex + 1;
			if (dex < themesList.Count)
			{
				themeCenterOnChild.CenterOn(themesList[dex].transform,true);
			}
		}
		else if (des == DragDirection.Down)
		{
			themeCenterOnChild.IsRecenter = false;
			// Down moves one card back. From index 0 the target is -1, which the >= 0 check
			// rejects.
			int dex = curCenterIndex - 1;
			if (dex < themesList.Count && dex >= 0)
			{
				themeCenterOnChild.CenterOn(themesList[dex].transform,true);
			}
		}
		else
		{
			// Any other direction just snaps back to the nearest card.
			themeCenterOnChild.IsRecenter = true;
			themeCenterOnChild.Recenter();
		}
	}

	/// <summary>
	/// Last centered card, kept so repeated callbacks for the same card are ignored.
	/// </summary>
	private GameObject centerObj;
	private int curCenterIndex = 0;
	/// <summary>
	/// Stays null until the first centering. Until then CheckCurTheme, CheckBGAndEff and the button
	/// handlers have no theme to act on.
	/// </summary>
	private ThemeDataInfo centerThemeDataInfo;
	private void HandleOnCenterCallback(GameObject centeredObject){
		if (centerObj != centeredObject)
		{
			if (datas == null || datas.Count == 0 || themesList.Count == 0) { return; }
			// A card's position in the pool is also its index into datas, because RefreshTheme
			// fills them in the same order.
			int dex = themesList.FindIndex(it => { return it.gameObject == centeredObject; });
			// Pooled cards beyond the current data count are not processed.
			if (dex >= datas.Count) { return; }
			for (int i = 0; i < themesList.Count; i++) {
				if (i == dex)
				{
					// The centered card and the others get mirrored ChangeAlpha arguments (0.5,1
					// against 1,0.5), so emphasis moves to the new card.
					ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(),0.5f,1,false,0.5f,0);
					Theme_sheet theme_sheet = localModelM.GetTheme_sheetModelInstance().GetElementById((int)datas[i].type);
					// Each card's effect is loaded once, from theme_sheet.effName, on its first
					// centering. Later centerings only show or hide its parent.
					if (themesList[i].eff_ == null)
					{
						themesList[i].eff_ = GameObject.Instantiate(Resources.Load<GameObject>("GamePrefab/GameEffect/" + theme_sheet.effName)) as GameObject;
						themesList[i].eff_.transform.SetParent(themesList[i].eff_parent.transform);
						themesList[i].eff_.transform.localPosition = Vector3.zero;
					}
					themesList[i].eff_parent.gameObject.SetActive(true);
				}
				else
				{
					ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(),1,0.5f,false,0.5f,0);
					themesList[i].eff_parent.gameObject.SetActive(false);
				}
			}
			// State is updated after the loop. CheckCurTheme then reruns RefreshTheme, which also
			// switches the background.
			centerThemeDataInfo = datas[dex];
			centerObj = centeredObject;
			curCenterIndex = dex;
			CheckCurTheme();
		}
	}
	
	//界面数据
	List<ThemeDataInfo> datas;
	Transform mainThemeView;
	public void ViewOpen()
	{
		// Needs ViewInit to have run and the start view's theme container to exist.
		mainThemeView = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetThemeView().transform;
		// Point reuses the existing background, so CheckBGAndEff never clones one for it.
		bgDic[ThemeType.Point] = mainThemeView.Find("WindowBackground3");
		// After reparenting, the local transform is reset so the view sits at the container origin
		// at unit scale.
		m_gameobject.transform.parent = mainThemeView;
		m_gameobject.transform.localPosition = Vector3.zero;
		m_gameobject.transform.localEulerAngles = Vector3.zero;
		m_gameobject.transform.localScale = Vector3.one;
		// Copied on each open. Card order follows the dictionary's enumeration order.
		datas = GetGameDataModule().ThemeDM.themeDataDic.Values.ToList();
		RefreshTheme();
		// Clears any pending video state. The listener is added on each open and removed in
		// ViewClose.
		isViewVideo = false;
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
	}

	public void ViewClose()
	{
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem){}
	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		
	}
	/// <summary>
	/// Hides every pooled card first, so cards beyond datas.Count stay hidden.
	/// </summary>
	public void RefreshTheme()
	{
		//从持久化数据里拿数据刷新UI
		for (int i = 0;i < themesList.Count ; i++) {
			themesList[i].gameObject.SetActive(false);
		}
		themeItem.gameObject.SetActive(false);
		if (datas == null) { return; }
		for (int i = 0; i < datas.Count; i++) {
			// A new card is cloned only when the pool is too small, and its four buttons are wired
			// once at that point.
			if (i >= themesList.Count) {
				ThemeItem Item = GameObject.Instantiate(themeItem) as ThemeItem;
				Item.transform.SetParent(themeGrid.transform);
				Item.transform.localScale = Vector3.one;
				Item.transform.localPosition = Vector3.zero;
				ViewTools.SetBtnFun(Item.useBtn.gameObject, new System.Action<object>(OnClickUse));
				ViewTools.SetBtnFun(Item.tryOneBtn.gameObject, new System.Action<object>(OnClickTry_One));
				ViewTools.SetBtnFun(Item.unlockBtn.gameObject,new System.Action<object>(OnClick_Unlock));
				ViewTools.SetBtnFun(Item.selectBtn.gameObject,new System.Action<object>(OnClickTry_Select));
				themesList.Add(Item);
			}
			// Looks up the theme's table row using the ThemeType value cast to int.
			Theme_sheet theme_sheet = localModelM.GetTheme_sheetModelInstance().GetElementById((int)datas[i].type);
			Texture texture = Resources.Load<Texture>("GameTexture/Theme/" + theme_sheet.icon);
			themesList[i].texture.mainTexture = texture;
			themesList[i].nameLabel.text = LanguageManager.GetInfoByID(theme_sheet.nameIndex);
			bool isUnlock = GetGameDataModule().ThemeDM.IsUnlockTheme(datas[i].type);
			themesList[i].lockObj.SetActive(!isUnlock);
			themesList[i].unlockObj.SetActive(isUnlock);
			if (isUnlock) {
				// For an unlocked theme, the select button shows unless it is already the current
				// theme; in that case unSelectBtn shows instead.
				themesList[i].selectBtn.gameObject.SetActive(GetGameDataModule().ThemeDM.curThemeType == datas[i].type ? false:true);
				themesList[i].unSelectBtn.gameObject.SetActive(GetGameDataModule().ThemeDM.curThemeType == datas[i].type ? true:false);
			}else {
				// A locked theme hides use and try and shows its unlock cost.
				themesList[i].useBtn.gameObject.SetActive(false);
				themesList[i].tryOneBtn.gameObject.SetActive(false);
				themesList[i].unlockCostLabel.text = theme_sheet.unlockCost+"";
			}
			themesList[i].gameObject.SetActive(true);
		}
		// The grid is enabled and repositioned after the cards are toggled, so the layout reflects
		// the active set.
		themeGrid.enabled = true;
		themeGrid.Reposition();
		//背景切换和动效挂载
		CheckBGAndEff();
	}
	/// <summary>
	/// The obj argument is ignored; the action applies to centerThemeDataInfo.
	/// </summary>
	private void OnClickUse(object obj)
	{
		onClickUseCurTheme(obj);
	}

	private void OnClickTry_One(object obj)
	{
		OnClickButton_Try_Theme(obj);
	}

	private void OnClick_Unlock(object obj)
	{
		OnClickButton_UnLock_Theme(obj);
	}

	/// <summary>
	/// Does the same as OnClickUse: applies the centered theme.
	/// </summary>
	private void OnClickTry_Select(object obj)
	{
		onClickUseCurTheme(obj);
	}

	//广告
	private void OnClickButton_Try_Theme(object obj)//观看视频
	{
		//记录播放数据
		UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_click);
		UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try);

		// isViewVideo marks that the next reward callback belongs to this screen.
		if (IronSourceEvents.Instance.isReadyVideoAd())
		{
			isViewVideo = true;
 			IronSourceEvents.Instance.showVideoAD();
		}
		else
		{
			Debug.Log("loading video ......");
			// Shows prompt text 1002 when no ad is ready.
			ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
		}
	}
	public bool isViewVideo;
	void OnViewVideo_Theme(object mValue){
		// OnViewVideo is also heard by TipsUIViewModule, so callbacks for ads this screen did not
		// start are ignored.
		if (mValue == null || !isViewVideo) { return; }
		VideoCallBack callBack = (VideoCallBack)mValue;
		if (callBack == VideoCallBack.Reward)
		{
			isViewVideo = false;
			// A reward sets tryTimes to 1 on the centered theme and saves it. After a refresh, the
			// theme is applied and the main view opens, the same as onClickUseCurTheme.
			centerThemeDataInfo.tryTimes = 1;
			GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
			CheckCurTheme();
			//记录播放数据相关
			UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_complete);
			UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try_complete);
			ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.e_ChangeTheme,centerThemeDataInfo.type));
			EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.view_Main);
		}
	}
	private void OnClickButton_UnLock_Theme(object obj)
	{
		Theme_sheet theme_sheet = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
		// Diamonds are spent only when enough are held. For example, 500 diamonds and a cost of
		// 300 leave 200 and save unlockState 1. Otherwise prompt 1040 shows and nothing changes.
		if(GetGameDataModule().GetDiamond() >= theme_sheet.unlockCost){
			GetGameDataModule().ChangeDiamond(-theme_sheet.unlockCost);
			centerThemeDataInfo.unlockState = 1;
			GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
			CheckCurTheme();
			UmengUtils.m_builder.SendMessageByID(GAEventType.theme_unlock_star);
			UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_unlock,((int)centerThemeDataInfo.type).ToString());
		}else{
			ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
		}
	}
	private void onClickUseCurTheme(object obj)
	{
		// Needs centerThemeDataInfo to have been set by a centering callback.
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.e_ChangeTheme,centerThemeDataInfo.type));
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.view_Main);
	}


	
	//刷新当前环境
	public void CheckCurTheme()
	{
		if(centerThemeDataInfo == null){return;}
		RefreshTheme();
	}
	private void CheckBGAndEff()
	{
		if(centerThemeDataInfo == null){return;}
		//检查是否有该背景
		if(!bgDic.ContainsKey(centerThemeDataInfo.type)){
			// Clones WindowBackground3 as a sibling and swaps in this theme's atlas and sprite.
			// Caching it in bgDic means each theme is cloned once.
			Transform source =  mainThemeView.transform.Find("WindowBackground3");
			Transform temp = GameObject.Instantiate(source) as Transform;
			temp.SetParent(source.parent);
			temp.localPosition = Vector3.zero;
			temp.localScale = Vector3.one;
			UISprite uisp = temp.GetComponent<UISprite>();
			Theme_sheet theme_sheet = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
			uisp.atlas = Resources.Load<UIAtlas>("Atlas/"+theme_sheet.bgAtlas);
			uisp.spriteName = theme_sheet.bgName;
			bgDic[centerThemeDataInfo.type] = temp;
		}
		if (!bgEffDic.ContainsKey(centerThemeDataInfo.type)) {
			Theme_sheet theme_sheet = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
			// Created inactive; the loop below shows it only while its theme is centered.
			GameObject effObj = GameObject.Instantiate(Resources.Load<GameObject>("GamePrefab/GameEffect/" + theme_sheet.effNameScene)) as GameObject;
			effObj.transform.SetParent(bgDic[centerThemeDataInfo.type].transform);
			effObj.transform.localPosition = Vector3.zero;
			effObj.transform.localScale = Vector3.one;
			effObj.SetActive(false);
			// If the effect has a UIPanelSort, it is tied to the main scroll view's panel.
			UIPanelSort panelSort = effObj.GetComponent<UIPanelSort>();
			if(panelSort != null){
				panelSort.m_panel = GameStartViewModule.m_MainScrollView.GetComponent<UIPanel>();
				panelSort.Delay();
			}
			bgEffDic[centerThemeDataInfo.type] = effObj;
		}
		// Fades in the centered theme's background, fades out the others, and leaves only its
		// effect active. Only backgrounds already in bgDic are touched.
		foreach (KeyValuePair<ThemeType, Transform> item in bgDic) {
			if(item.Key == centerThemeDataInfo.type){
				ViewTools.ChangeAlpha(item.Value.GetComponent<UISprite>(),0,1,false,1,0);
			}else{
				ViewTools.ChangeAlpha(item.Value.GetComponent<UISprite>(),1,0,false,1,0);
			}
			if (bgEffDic.ContainsKey(item.Key)) {
				bgEffDic[item.Key].SetActive(item.Key == centerThemeDataInfo.type);
			}
		}
	}
	
	
	public void OnLanguageChange(){}
	
	public void OnLanguageChange(LanguageType languageType)
	{}
}
