/*
 * A singleton that survives scene loads and holds the tutorials set up in the inspector.
 * startTutorialByLevel stores the id of the first unfinished tutorial that matches a level and a
 * view. getTutorialView then opens the tutorial view, passes it that item, shows the tutorial
 * camera and turns off UI camera input; closeTutorial reverses each of these steps. Completion is
 * saved in PlayerPrefs for each tutorial id.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 教程管理器
/// </summary>
public class TutorialManager : MonoBehaviour
{

	/// <summary>
	/// 教程类型
	/// </summary>
	public enum TutorialType : byte
	{
		/// <summary>
		/// 准备道具（进度条上的gif）
		/// </summary>
		[EnumLabel ("准备道具")]PREPARE_ITEM,
		/// <summary>
		/// 使用道具
		/// </summary>
		[EnumLabel ("使用道具")]USE_ITEM
	}

	public enum ViewType {
		[EnumLabel ("游戏界面")]PlayViewModule,
		[EnumLabel ("主界面")]GameStartViewModule,
		[EnumLabel ("返回界面")]ExitViewModule,
		[EnumLabel ("设置界面")]SettingViewModule,
		[EnumLabel ("分享界面")]ShareViewModule,
		[EnumLabel ("宝箱界面")]OpenBoxViewModule,
		[EnumLabel ("复活界面")]RespawnViewModule,
		[EnumLabel ("角色界面")]RoleViewModule,
		[EnumLabel ("转盘UI")]m_TurntableViewModule,
		[EnumLabel ("商城UI")]ShopUI,
		[EnumLabel ("联赛UI")]m_RankingViewModule,
		[EnumLabel ("关卡页面")]LevelViewModule,
		[EnumLabel ("准备道具页面")]CustomspassViewModule
	}

	/// <summary>
	/// This switch is checked only by startTutorialByLevel.
	/// </summary>
	[Tooltip ("是否开启教程")]
	public bool isOpenTutorial = true;

	[Tooltip ("道具缩放动画曲线")]
	public AnimationCurve scaleAnimation;
	[Tooltip ("道具位移动画曲线")]
	public AnimationCurve posAnimation;
	public List<TutorialItem> tutorialList = new List<TutorialItem> ();

	#region 私有成员
	
	//单例
	public static TutorialManager instance;
	//教程拍摄UI的摄像机
	private Camera tutorialCamera;
	//教程对话框界面
	private TutorialViewModule view;
	//游戏道具类型与教程关卡ID映射
	private Dictionary<PropsDataModule.PropType,int> TutorialConfig = new Dictionary<PropsDataModule.PropType, int>{
		{PropsDataModule.PropType.JumpCannon1, 6},
		{PropsDataModule.PropType.SlowTime, 4},
		{PropsDataModule.PropType.JumpCannon3, 5},
	};
	/// <summary>
	/// -1 means there is no current tutorial, and GetTutorialItem treats any value of 0 or less as
	/// none.
	/// </summary>
	private int nowTutorialId = -1;
	#endregion
	
	void Awake ()
	{
		instance = this;
		// The manager survives scene loads, and the static instance points to whichever copy ran
		// Awake last.
		DontDestroyOnLoad (this.gameObject);
	}
	
	
	void Start ()
	{
		// GameObject.Find sees only active objects, so if no active TutorialCamera exists when
		// Start runs, GetComponent throws NullReferenceException.
		tutorialCamera = GameObject.Find ("TutorialCamera").GetComponent<Camera> ();
		tutorialCamera.gameObject.SetActive (false);
	}
	


	/// <summary>
	/// 根据教程ID执行教程步骤
	/// </summary>
	/// <param name="tutorialId">教程ID</param>
	public void startTutorialByID (int tutorialId)
	{

	}
	/// <summary>
	/// 查询教程是否完成
	/// </summary>
	/// <returns><c>true</c>, if is completer by identifier was checked, <c>false</c> otherwise.</returns>
	public bool checkTutorialIsCompleterByID(PropsDataModule.PropType itemType){
		// A prop type missing from TutorialConfig throws KeyNotFoundException. SlowTime maps to 4,
		// and the result comes from the first item whose tutorialId is 4, or false if no item has
		// that id.
		int levelID=TutorialConfig[itemType];
		for (int i = 0; i < tutorialList.Count; i++) {
			if(tutorialList[i].tutorialId == levelID){
				return tutorialList[i].IsCompleter;
			}
		}
		return false;
	}

	/// <summary>
	/// Each read searches the list again, and getTutorialView reads this property several times.
	/// </summary>
	public TutorialItem GetTutorialItem{
		get{
			if(nowTutorialId<=0)
				return null;
			for (int i = 0; i < tutorialList.Count; i++) {
				if(tutorialList[i].tutorialId == nowTutorialId){
					return tutorialList[i];
				}
			}
			return null;
		}
	}
	
	public bool startTutorialByLevel(int levelId,ViewType viewType){
		if(isOpenTutorial){
			for (int i = 0; i < tutorialList.Count; i++) {
				// The first item in list order that matches the level and the view and is not yet
				// finished wins.
				if(tutorialList[i].levelId==levelId && !tutorialList[i].IsCompleter && viewType == tutorialList[i].view){
					nowTutorialId=tutorialList[i].tutorialId;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 跳过教程关卡，直接设置解锁
	/// </summary>
	/// <param name="levelId">Level identifier.</param>
	public void SetItemLoack(int levelId ,ViewType viewType){
		// This writes the unlock flag to ModulePrefs for every matching entry and does not mark
		// the tutorial as finished.
		for (int i = 0; i < tutorialList.Count; i++) {
			if(tutorialList[i].levelId==levelId && viewType == tutorialList[i].view){
				PropsDataModule.PropType type=GetItemType(levelId);
				if(type!=PropsDataModule.PropType.NONE)
				{
					string isUnLockKey="IsUnLockItem_"+(int)type;
					ModulePrefs.SetInt(isUnLockKey,1);
				}
			}
		}
	}
	/// <summary>
	/// Looks for the entry whose value is one less than the level: level 5 matches the first
	/// KVP_Props entry with value 4, and if there is none the result is NONE.
	/// </summary>
	private PropsDataModule.PropType GetItemType(int levelId){
		foreach (var item in GameDefine.KVP_Props) {
			if(item.Value == levelId-1){
				return item.Key;
			}
		}
		return PropsDataModule.PropType.NONE;
	}

	public TutorialViewModule getTutorialView(){
		// 判断教程是否完成
		if (GetTutorialItem == null || GetTutorialItem.tutorialId <= 0) {
			return null;
		}
		
		// Only the first call opens and sets up the view, and later calls return the cached view
		// until closeTutorial clears it.
		if (view == null) {
			//打开教程界面
			ZS_Entity<ZS_ViewSystemController>.GetEntity ().OpenView (ViewNames.TutorialViewModule);
			//获取教程界面
			view = ZS_Entity<ZS_ViewSystemController>.GetEntity ().GetViewModule<TutorialViewModule> (ViewNames.TutorialViewModule);
			//播放教程动画流程
			view.SetTutorialItem (GetTutorialItem);
			//显示教程摄像头
			tutorialCamera.gameObject.SetActive (true);
			//禁用点击
			GameLauncher.instance.uiCamera.GetComponent<UICamera> ().enabled = false;
		}
		return view;
	}

	public void closeTutorial(){
		// Clearing the cached view makes the next getTutorialView open it again, and closing does
		// not set IsCompleter.
		view = null;
		nowTutorialId = -1;
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().CloseView (ViewNames.TutorialViewModule);
		tutorialCamera.gameObject.SetActive (false);
		GameLauncher.instance.uiCamera.GetComponent<UICamera> ().enabled = true;
	}

	/// <summary>
	/// Maps a ViewType to its view name and looks up that view. Two of the cases use literal names
	/// instead of ViewNames constants.
	/// </summary>
	public static ITutorialView GetViewByType(ViewType type){
		string viewName = string.Empty;
		switch (type) {
		case ViewType.PlayViewModule:
			viewName = ViewNames.PLAY_VIEW;
			break;
		case ViewType.GameStartViewModule:
			viewName = ViewNames.GAME_START_VIEW;
			break;
		case ViewType.ExitViewModule:
			viewName = ViewNames.EXIT_VIEW;
			break;
		case ViewType.SettingViewModule:
			viewName = ViewNames.SETTING;
			break;
		case ViewType.ShareViewModule:
			viewName = ViewNames.SHARE;
			break;
		case ViewType.OpenBoxViewModule:
			viewName = ViewNames.OPENBOX_VIEW;
			break;
		case ViewType.RespawnViewModule:
			viewName = ViewNames.RESPAWN;
			break;
		case ViewType.RoleViewModule:
			viewName = ViewNames.Role;
			break;
		case ViewType.m_TurntableViewModule:
			viewName = "m_TurntableViewModule";
			break;
		case ViewType.ShopUI:
			viewName = ViewNames.ShopUI;
			break;
		case ViewType.m_RankingViewModule:
			viewName = "m_RankingViewModule";
			break;
		case ViewType.LevelViewModule:
			viewName = ViewNames.LvlUI;
			break;
		case ViewType.CustomspassViewModule:
			viewName = ViewNames.CustomspassUI;
			break;
		}
		// An unmapped type leaves the name empty, and the as-cast yields null when the view does
		// not implement ITutorialView.
		ITutorialView view = ZS_Entity<ZS_ViewSystemController>.GetEntity ().GetViewModule<ZS_VIEW_INTERFACE> (viewName) as ITutorialView;
		return view;
	}
	/// <summary>
	/// Configuration for one tutorial: the level and view it runs in, its steps, and its completion
	/// flag.
	/// </summary>
	[System.Serializable]
	public class TutorialItem
	{
		[Tooltip("教程ID")]
		public int tutorialId;
		[Tooltip("关卡ID")]
		public int levelId;
		[EnumLabel ("UI")]
		public ViewType view;
		//大炮，转跳板应该有两次机会.....
		[Tooltip("第几次进入大炮")]
		public int goCannonIndex = -1;
		[Tooltip("是否暂停游戏")]
		public bool isPauseGame;
		[Tooltip("步骤列表")]
		public List<TutorialItemStep> stepList = new List<TutorialItemStep>();
		/// <summary>
		/// The completion key for tutorial id 6, for example, is tutorial_id_6.
		/// </summary>
		private string key = "tutorial_id_";
		private bool isCompleter;
		[Tooltip("道具数量")]
		public int itemCount;
		/// <summary>
		/// The getter reads PlayerPrefs on every access instead of the private field, so completion
		/// persists between runs and is shared by any items with the same id.
		/// </summary>
		public bool IsCompleter{
			set{
				isCompleter = value;
				PlayerPrefs.SetInt(key+tutorialId,isCompleter?1:0);
			}
			get{ 
				// A key that was never saved reads as 0, which counts as not finished.
				return PlayerPrefs.GetInt (key + tutorialId,0) == 1; 
			}
		}
	}

	/// <summary>
	/// Plain per-step data for a tutorial: the arrow target, the item animation settings and the
	/// dialog layout.
	/// </summary>
	[System.Serializable]
	public class TutorialItemStep
	{
		[Tooltip("步骤索引")]
		public int index;
		[Tooltip("箭头指向的物体")]
		public string PointToObjName;
		[Tooltip("箭头指向物体的高度")]
		public int pointToObjHeight;
		[Tooltip("道具的初始位置")]
		public Vector3 itemStartPos;
		[Tooltip("道具位移动画的事件")]
		public float itemMoveTweenTime;
		[Tooltip("是否有对话框")]
		public bool isHaveDialogBg=false;
		[Tooltip("角色图标名称")]
		public string roleImageName;
		[Tooltip("对话框标题(多语言ID)")]
		public int dialogTitle;
		[Tooltip("对话框内容(多语言ID)")]
		public int dialogText;
		[Tooltip("对话框位置")]
		public Vector3 dialogPos;
		[Tooltip("对话框泡泡1位置")]
		public Vector3 dialogPao1Pos;
		[Tooltip("对话框泡泡2位置")]
		public Vector3 dialogPao2Pos;
	}

	public delegate void ClickEvent (params object[] param);


}
