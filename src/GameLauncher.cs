/*
 * Bootstraps the game and persists across scenes. Awake publishes the instance and finds the child
 * camera. Start grants first-run stars, starts the data modules, sets the UI root, starts GameApp,
 * sets the volume, subscribes to time refreshes and, in the Default UI system, schedules two
 * repeating jobs. Update handles keyboard shortcuts and, while canGetTime is set, saves the quit
 * time at intervals.
 */
using UnityEngine;

public class GameLauncher : MonoBehaviour {
	public GameObject roleUI;
	public GameObject shopUI;
	public GameObject levelUI;
	public GameObject scoreUI;
	public GameObject mainUI;
	public GameObject homeUI;
	public GameObject LevelSelectUI;
	public GameObject GameResultUI;
	public GameObject GameContinueUI;
	public GameObject GamePlayUI;
	public GameObject ModelDialogUI;
	public GameObject UIParticlePanel;
	public GameObject GameplayParticlePanel;

	public UIPanel rolePanelUI;
	public bool canGetTime;
	float pTime;


	public GameObject m_uiRoot;

	/// <summary>
	/// 显示层静态对象
	/// </summary>
	public static GameLauncher instance;

	public Camera uiCamera;

	[Tooltip("打开测试UI工具")]public bool isDebugUI;
	public bool isLocalTime;

	[Tooltip("是否开启道具")]public bool isOpenCustomspass = true;
	[Tooltip("是否开启关卡路径点")]public bool isOpenLevelPoint = true;
	[Tooltip("是否开启皇冠")]public bool isOpenCrown = true;

	public bool isDebugCannon = false;
	public bool jsonMapTest = false;

	public UISystemType gameUISystem = UISystemType.Default;
	public bool unlockAllLevels = false;
	private void Awake()
	{
		// Set in Awake so other components can use it from their Start; a later GameLauncher would
		// overwrite it.
		instance = this;
//		引入Crasheye插件
		Crasheye.RegisterLogCallback();

		//显示层只允许存在唯一的相机
		uiCamera = transform.GetComponentInChildren<Camera>();

		// This discards any value set in the Inspector.
		isDebugCannon = false;
	}
	public FatigueController fatigueController;
	private void doFatigueController()
	{
		fatigueController.UpdateFatigue();
	}
	void Start () {
		// The stored flag is false before the first run: 500 stars are granted once and the flag
		// is then set true.
		if (!LocalDatabase.IsFirstTimeRunGame)
		{
			LocalDatabase.StarCount += 500;
			LocalDatabase.IsFirstTimeRunGame = true;
		}

		GameDataModule.GameStart();
		DontDestroyOnLoad(transform.gameObject);
		if(m_uiRoot == null)
		{
			// The error is only logged, and startup continues with a null root.
			Debug.LogError("显示层需要有UIRoot!");
		}
		//设置UIRoot
		ZS_Entity<ZS_ViewSystemController>.GetEntity().SetUIRoot(m_uiRoot);

		//游戏程序初始
		ZS_Entity<GameApp>.GetEntity().Starup();
		ModuleManager.GetLevelDataModule().RefreshNextLevelID();
		AudioListener.volume = ModuleManager.GetExcelDataModule().IsAudioOpen == true ? 1 : 0;
		LanguageManager.SetLanguageForFirstLogin ();


		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);

		if (gameUISystem == UISystemType.Default)
		{
			// Both jobs start at once and repeat every second. They are found by method name
			// string, so renaming either method stops it without a compile error.
			InvokeRepeating("doTurntableController", 0f, 1f);
			InvokeRepeating("DoTurntableInvoke", 0f, 1f);

		}
		
		if (GameDataModule.GetGameStartTimes() == 2)
		{
			// A zero purchase count gives 0 instead of dividing by zero, e.g. 3 interstitials over
			// 12 gives 0.25; this is sent only on the second game start.
			var interailRate = GameDataModule.GetGameTimes_Iap() == 0 ? 0 : (float)GameDataModule.GetAD_interailTimes() / GameDataModule.GetGameTimes_Iap();
			UmengUtils.m_builder.SendMessageByID(GAEventType.ad_Interstitial_Iap,interailRate.ToString());
		}
	}
	float qTime = 15;

	void OnRefreshTime(object mValue)
	{
		// Moves the next quit-time save to one second from now.
		pTime = Time.time + 1;
    }

	void DoTurntableInvoke()
	{
		// Passes whole seconds since startup, truncated from Time.time.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshBlinkOne, (int)Time.time);
    }

	void doTurntableController()
	{
		ModuleManager.GetTurntableDataModule().DoController();
    }


	void Update ()
	{
		if(gameUISystem == UISystemType.Default)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.EXIT_VIEW);
			}

			if(Input.GetKeyDown(KeyCode.B))
			{
				ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
			}
			if (Input.GetKeyDown(KeyCode.C))
			{
				ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)GameEventId.ID_UPDAYE_PLAYER_TYPE_DATA, PlayerType.JumpEmission));

			}
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Outside the Default UI system, Escape asks for confirmation before quitting.
				ttbModelDialogUIView.Show("Quit Game?", OnQuitGame, null);
			}
		}
		if (canGetTime && Time.time > pTime)
		{
			// After a save the next one comes qTime - 1 = 14 seconds later.
			pTime = Time.time + qTime - 1;
			ModulePrefs.SetString("QuitTime",DateTimeTool.DateTimeToString(LocalTime.now));
		}
    }
	void OnQuitGame() {
		Application.Quit();
	}

	public static void RecordTestMap(int lvl) {
	}
	void OnApplicationPause(bool pause)
	{
		// Forwards both pausing and resuming, with the bool telling which one.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ApplicationPause,pause);
	}
}
