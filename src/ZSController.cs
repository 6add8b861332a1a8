/*
 * Runs one play session as a single MonoBehaviour: it receives game events in OperateEvent and
 * passes them on to the player, scene, camera, buff, edge and input controllers it owns.
 * ChangeGameType is the state switch. LOAD resets per-run counters and builds the scene and
 * controllers. STARUP spawns the player and its buffs and launches after a one-second delay.
 * RESPAWN rebuilds the map and player from values saved at death. OVER and ENDING stop effects and
 * audio, then reach the result or home screen through WaitOpenReport, DoOver and YieldDoOVer. A
 * death enters through ShowRespawn and YieldShowRespawn, which choose a skill respawn, a respawn
 * panel or the end of the run. Nearly every step also branches on the SkinChange UI mode and on
 * the Level or Infinite match type.
 */
using Game.Info;
using LocalModels.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Implements ZS_EVENT_EXECUTE, whose handler is OperateEvent below; the public static fields are
/// shared by every instance and by any class that reads them.
/// </summary>
public class ZSController : MonoBehaviour, ZS_EVENT_EXECUTE
{
	/// <summary>
	/// 已经起飞的
	/// </summary>
	public int ArriveCannon
	{
		// The backing field is declared further down as arriveCannon.
		get { return arriveCannon; }
		set
		{
			// Every assignment raises Refresh_ArriveCannon with the new value, including the reset
			// to 0 in LOAD and each increment from the EventName_ArriveCannon case, so listeners
			// see every change.
			arriveCannon = value;
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ArriveCannon, arriveCannon);
		}
	}

	/// <summary>
	/// Last score sent to analytics by the EventName_AllCount case, so each multiple of 5 is sent
	/// once; it is set to 0 on LOAD and on RESPAWN.
	/// </summary>
	int m_loadSendScore = 0;

	public MatchType m_mathchType = MatchType.Level;

	public bool isShowViewGold = false;

	/// <summary>
	/// Counts deaths that got neither a skill respawn nor a panel; YieldShowRespawn sets it to 0
	/// whenever a panel is shown or it reaches 2.
	/// </summary>
	int RespawnFlag = 0;

	/// <summary>
	/// Incremented by DoShowRespawn and zeroed on LOAD, so it counts the respawn panels shown in
	/// the current load.
	/// </summary>
	int RespawnTimes = 0;

	/// <summary>
	/// Set to 1 on LOAD and decremented by a skill respawn, so the skill respawn can happen at most
	/// once per load.
	/// </summary>
	int skillRespawnTimes = 0;

	public int ad_RespawnTimes = 0;

	public bool isArriveLadder = false;

	public bool isLadderUping = false;

	public bool isPlaySafeCannon = false;

	/// <summary>
	/// Static and never reset here, so it counts every run that reached WaitOpenReport since the
	/// app started.
	/// </summary>
	public static int TempBoardCount = 0;

	/// <summary>
	/// 当前跳跃阶的游戏距离
	/// </summary>
	public float saveDistance = 0;

	/// <summary>
	/// 保存当前获得的绝对值
	/// </summary>
	public float saveScore = 0;

	/// <summary>
	/// Static speed factor: 0 after Speed_Stop, 0.3 while the SlowTime buff is active, otherwise 1;
	/// LOAD, OVER and ENDING put it back to 1.
	/// </summary>
	public static float speedMultiply = 1;

	public void Speed_Stop()
	{
		speedMultiply = 0;
	}

	public void Speed_ReturnNormal()
	{
		// Reads BuffController.instance, so a buff controller must exist when this is called.
		bool isLog = BuffController.instance.HaveBuff(BuffType.SlowTime);
		speedMultiply = isLog ? 0.3f : 1;
	}

	public static bool IsNormalSpeed()
	{
		// Compares with an epsilon, so both the stopped value 0 and the slowed value 0.3 report
		// false.
		return Mathf.Abs(speedMultiply - 1) < Mathf.Epsilon;
	}


	public int RespawnTimes1
	{
		get
		{
			return RespawnTimes;
		}
	}

	/// <summary>
	/// Last reported progress fraction, raised in steps of 0.05 by e_UpdateAllCount and set to 0 on
	/// LOAD.
	/// </summary>
	float levelProgress;

	/// <summary>
	/// Start time of the timed part of the level. e_PlayerEMISSION sets it once; RESPAWN shifts it
	/// so that time spent dead is not counted.
	/// </summary>
	float levelTime;

	/// <summary>
	/// Elapsed play time saved by OnPlayerDeath, which RESPAWN uses to rebuild levelTime.
	/// </summary>
	float levelTempSaveTime;

	/// <summary>
	/// Makes sure e_PlayerEMISSION records the start time only once per LOAD.
	/// </summary>
	bool levelTempOpenTime;

	private int arriveCannon;

	private SceneController m_sceneController;

	private PlayerController m_playerController;

	private BuffController m_buffController;

	private CameraController m_cameraController;

	private GameHandlerController m_opController;

	private EdgeController m_edgeController;

	public GameType m_gameType;

	public SelectRoleBehaviourScript selectScript;

	/// <summary>
	/// Created on STARUP and set to null on OVER and ENDING; cannon-switch timing is recorded only
	/// while it exists.
	/// </summary>
	BoomTimeInterTool m_timeInterval;

    /// <summary>
    /// Set to false during LOAD, OVER and ENDING; set to true at once on RESPAWN and one second
    /// after STARUP.
    /// </summary>
    public static bool CanResponseScreenTouch = false;


    public LocalModels.Bean.Ladder_Reward ladderUpReward;

    /// <summary>
    /// Creates a new GameObject named ZSController carrying this component; Unity then calls Start
    /// on it before its first frame update.
    /// </summary>
    public static ZSController Builder()
	{
		GameObject controller = new GameObject("ZSController");

		return controller.AddComponent<ZSController>();
	}

	public SceneController GetSceneController
	{
		get { return m_sceneController; }
	}

	public PlayerController GetPlayerController
	{
		get { return m_playerController; }
	}

	public BuffController GetBuffController
	{
		get { return this.m_buffController; }
	}

	public CameraController GetCameraController
	{
		get { return this.m_cameraController; }
	}

	public GameHandlerController GetOpController
	{
		get { return this.m_opController; }
	}

	public GameDataModule GetGameDataModule
	{
		// Looks the module up again on every access; the result is not cached.
		get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
	}

	public ReadExcelDataModule GetExcelDataModule
	{
		get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ReadExcelDataModule>(DataNames.ExcelDataModule); }
	}

	public void ChangeGameType(GameType gameType)
	{
		// The type is stored before any branch runs, so m_gameType already shows the new state
		// while the branch works.
		this.m_gameType = gameType;

		if (gameType == GameType.LOAD)
		{
            CanResponseScreenTouch = false;


            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshPropsIcon, false);

			this.levelTempOpenTime = false;

			speedMultiply = 1;

			this.levelProgress = 0;

			// Goes through the property, so listeners receive a refresh event with 0.
			this.ArriveCannon = 0;

			saveDistance = 0;

			saveScore = 0;

			this.m_loadSendScore = 0;

			ad_RespawnTimes = 0;

			/// 是否到达电梯
			this.isArriveLadder = false;

			/// 是否电梯变化
			this.isLadderUping = false;

			/// 评价安全落地
			isPlaySafeCannon = false;

			/// 技能复活一次
			this.skillRespawnTimes = 1;



			// The reset counters above must come before WaitInstantiate, which builds the new
			// scene and input controller.
			this.RespawnTimes = 0;

			GetGameDataModule.InitDoubleCount();

			// m_opController and m_sceneController are replaced here, so the next line and the
			// player building below must come after this call.
			this.WaitInstantiate();

			m_opController.m_opListen.IsListen = true;

            GameDataModule.ClearVideoRespawnTimes();

            PropsDataModule.GetInstance.ClearBettleData();
            // Level mode builds the player now on the first cannon at (0, -2, 0). Infinite mode
            // instead puts a SelectRoleBehaviourScript on the first cannon, reusing one if
            // present, and the player is built at STARUP.
            if (m_mathchType == MatchType.Level)

            {
                m_playerController = PlayerController.Building(m_sceneController.GetFirstCannon().GetComponent<ZSBoomAbstract>(),
               ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
                m_playerController.transform.position = new Vector3(0, -2, 0);
            }

            else
            {
                this.selectScript = m_sceneController.GetFirstCannon().gameObject.GetComponent<SelectRoleBehaviourScript>();

                if (this.selectScript == null)
                {
                    this.selectScript = m_sceneController.GetFirstCannon().gameObject.AddComponent<SelectRoleBehaviourScript>();
                }
                // If the script has no parent it stays at the root; otherwise it moves up to its
                // grandparent.
                this.selectScript.transform.SetParent(this.selectScript.transform.parent == null ? this.selectScript.transform.parent : this.selectScript.transform.parent.parent);
            }

            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
			{
                ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
            }
            else {
                ZS_AudioController.Instantiate().PlayBackgroundMusic();
            }



            int levelIndex = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();

            /// 进入某关卡的记录(50以内)
            if (levelIndex >= 1 && levelIndex <= 50)
            {
                // Only level indexes 1 to 50 send the enter event; index 0 or 51 sends nothing.
                AnalyticsEventSender.Instance.EnterGameLevel(levelIndex);
            }
		}
		else if (gameType == GameType.RESPAWN)
		{
            CanResponseScreenTouch = true;

            // Rebuilds the start time from the elapsed time saved at death. Example: emission at
            // 10 s and death at 40 s save 30; a respawn at 55 s sets levelTime to 25, so at 60 s
            // the elapsed time reads 35.
            this.levelTime = Time.time - this.levelTempSaveTime;

            ModuleManager.GetGameDataModule().isRespawn = true;

            this.m_loadSendScore = 0;

			// Passing true makes WaitInstantiate reload the saved map (Infinite) or call
			// InitLevelMap(true) (Level), and it skips the map-created event.
			this.WaitInstantiate(true);

			m_opController.m_opListen.IsListen = true;

            if (m_mathchType == MatchType.Infinite)

            {
                // If a script is already on the first cannon it is cleared and dropped, so this
                // branch always ends with a newly added component.
                selectScript = m_sceneController.GetFirstCannon().gameObject.GetComponent<SelectRoleBehaviourScript>();
                if (selectScript != null)
                {
                    selectScript.Clear();
                    selectScript = null;
                }

                if (selectScript == null)
                {
                    selectScript = m_sceneController.GetFirstCannon().gameObject.AddComponent<SelectRoleBehaviourScript>();
                }
            }
            else if (m_mathchType == MatchType.Level)
            {
                if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
                {
                    ZS_AudioController.Instantiate().PlayBgMusic("PackFolder/Sound/BackGroundMusic");
                }
                // The arguments read the element name and cannon ID from the current
                // PlayerController.instance before Building runs, so the player reappears at the
                // cannon it was on.
                m_playerController = PlayerController.Building(m_sceneController.GetCannonAsID(PlayerController.instance.m_currentElementName, PlayerController.instance.m_currentCannonID),
              ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
                m_sceneController.SetInduction(m_playerController.gameObject);
            }
            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
			{
                ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).RespawnGame();
			}

            // Input listening was turned on above; this turns it off again through the controller
            // held by the GAME state.
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;

			// A new buff controller is built on the new player object.
			this.m_buffController = BuffController.Building(this.m_playerController.gameObject);
		}
		else if (gameType == GameType.STARUP)
		{
			// Clears the start time; e_PlayerEMISSION sets the real value when the player is
			// launched.
			this.levelTime = 0;

			this.m_timeInterval = new BoomTimeInterTool();

			if (selectScript != null)
			{
				selectScript.Clear();
			}

			// Only Infinite mode builds the player here, detached from any parent; Level mode
			// built it during LOAD.
			if (m_mathchType == MatchType.Infinite)
			{
				m_playerController = PlayerController.Building(m_sceneController.GetFirstCannon().GetComponent<ZSBoomAbstract>(),
					ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);

				m_playerController.transform.parent = null;

			}

			// Needs m_playerController to be set, which in Level mode depends on LOAD having run
			// first.
			m_sceneController.SetInduction(m_playerController.gameObject);

			this.m_buffController = BuffController.Building(m_playerController.gameObject);

			UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYSTART);

			UmengUtils.m_builder.SendMessageByID(GAEventType.shiyongjueseid, this.GetGameDataModule.LastPlayRoleId.ToString());

			m_opController.m_opListen.IsListen = true;




            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
            {
                ZS_AudioController.Instantiate().PlayBgMusic("PackFolder/Sound/BackGroundMusic");
            }


			// After one second the camera is re-centred on x = 0 and EMISSION is raised, which
			// OperateEvent passes to the player's SwitchType; only then is touch input enabled.
			KEngine.KAsync.Start().WaitForSeconds(1.0f).Then(() =>
			{
			    Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z);
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_PlayerType,
					PlayerType.EMISSION));
                CanResponseScreenTouch = true;
            });
		}
		else if (gameType == GameType.OVER)
		{
            // OVER keeps the controllers alive; they are destroyed later by DoOver or BackHomeUI.
            CanResponseScreenTouch = false;

            EffectController.Builder().CloseAllEffect();

            speedMultiply = 1f;

			saveDistance = 0;

			saveScore = 0;

			this.m_timeInterval = null;

			UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYFINISH);

			m_cameraController.m_isListen = false;

			ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_PlayerType,
				PlayerType.DEATH));

			ZS_AudioController.Instantiate().StopSound();
			// Only Infinite mode plays the fail sound and the current role's death sound.
			if (m_mathchType == MatchType.Infinite)
			{
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Fail", 0.1f);
				ZS_AudioController.Instantiate().PlayEffectAudio(string.Format("PackFolder/Sound/{0}", ModuleManager.GetRoleDataModule().GetCurrRole().roleData.audio_Die), 2);
			}

            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
            {
                ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
            }
            else {
                ZS_AudioController.Instantiate().PlayBackgroundMusic();
            }

            // The result screen opens after a delay (see WaitOpenReport); the cleanup lines below
            // run right away in this frame.
            StartCoroutine(WaitOpenReport(gameType));


			System.GC.Collect();

            PropsDataModule.GetInstance.ClearBettleData();

            OnCancleBuff();
		}
		else if (gameType == GameType.ENDING)
		{
            CanResponseScreenTouch = false;

            EffectController.Builder().CloseAllEffect();

            // ENDING saves the current level element's data, and grants the level box reward when
            // isOpenLevelPoint is set, before resetting the run values.
            ModuleManager.GetLevelDataModule().GetCurrentLevelElement().SaveData();

            int _currLevelindex = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();
            if (GameLauncher.instance.isOpenLevelPoint)
            {
                LevelBoxDataModule.GetInstance.GetBoxReward(_currLevelindex);
            }

            speedMultiply = 1f;

			saveDistance = 0;

			saveScore = 0;

			this.m_timeInterval = null;

			UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYFINISH);

			m_cameraController.m_isListen = false;

			ZS_AudioController.Instantiate().StopSound();

            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
            {
                ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
            }
            else
            {
                ZS_AudioController.Instantiate().PlayBackgroundMusic();
            }   

            StartCoroutine(WaitOpenReport(gameType));

			System.GC.Collect();

            PropsDataModule.GetInstance.ClearBettleData();

            OnCancleBuff();
        }
	}

    private void InitController()
	{
		// Called from WaitInstantiate on every load and respawn, so each call replaces the camera,
		// input and edge controller references.
		this.m_cameraController = CameraController.Builder(Camera.main);

		this.m_opController = new GameHandlerController();

		// Input starts off; the ChangeGameType branches turn it on once the player is in place.
		this.m_opController.m_opListen.IsListen = false;

		this.m_edgeController = EdgeController.Builder();
	}

	/// <summary>
	/// Raises one cancellation event for each of eight buff types, so no buff carries over past
	/// OVER or ENDING.
	/// </summary>
	private void OnCancleBuff()
	{
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Line);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleGold);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleScore);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon3);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.sprint);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.SlowTime);
	}

	/// <summary>
	/// 是否复活
	/// </summary>
	/// <param name="mIsRespawn"></param>
	private void WaitInstantiate(bool mIsRespawn = false)
	{
		// A new SceneController is created on every call, for a fresh load and for a respawn
		// alike.
		this.m_sceneController = SceneController.Builder();

        if (m_mathchType == MatchType.Infinite)
        {
            if (!mIsRespawn)
            {
                // A fresh Infinite run builds a new map; a respawn first loads the map data saved
                // at death, then calls LoadMap(null).
                this.m_sceneController.LoadInstantiateMap();
            }
            else
            {
                this.DoLoadSaveMap();
                this.m_sceneController.LoadMap(null);
            }
        }
        else {
            m_sceneController.InitLevelMap(mIsRespawn);
        }

		// Controllers are built after the map, so CameraController is created when the new scene
		// already exists.
		this.InitController();

		if (!mIsRespawn)
		{
			// The map-created event is raised only on a fresh load, never on a respawn.
			ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_CaeateMap, null));
		}
	}

    /// <summary>
    /// Waits 0.8 s so the death or ending can play out, then closes the play view, zooms the camera
    /// out to OVER and counts the run. Infinite mode waits a further 2 s, 2.8 s in total, before
    /// DoOver.
    /// </summary>
    IEnumerator WaitOpenReport(GameType gameType)
    {
        yield return new WaitForSeconds(0.8f);

        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.PLAY_VIEW);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_CameraSizeType,
				CameraSizeType.OVER));

        TempBoardCount++;

        if (m_mathchType == MatchType.Infinite)
        {
            yield return new WaitForSeconds(2.0f);
        }

        this.DoOver(gameType);
    }

    /// <summary>
    /// In SkinChange mode the controllers are destroyed first and isRespawn is always cleared.
    /// </summary>
    public void DoOver(GameType gameType)
	{
		if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
		{
			this.DestroyController();
		}

        ModuleManager.GetGameDataModule().isRespawn = false;

        if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
        {
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
            {
                if (GameDataModule.IsUnlockGameLadder() && !ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder())
                {
                    // Infinite SkinChange runs open the ladder view instead of the report when the
                    // ladder is unlocked, not at its highest step, AllCount is at least
                    // instantScore and canOpenLadderUp is set. Example: with instantScore 100 and
                    // canOpenLadderUp true, a score of 120 opens the ladder view and a score of 90
                    // goes to the report.
                    if (ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore && ModuleManager.GetGameDataModule().canOpenLadderUp)
                    {
                        ladderUpReward = ModuleManager.GetLadderDataModule().LadderElement.GetUpReward;
                        ModuleManager.GetGameDataModule().SaveHistoryScore();

                        // Set together with saving the history score, before the ladder view
                        // opens.
                        ReportViewModule.cantSaveData = true;

                        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("LadderInstantViewModule");
                    }
                    else
                    {
                        StartCoroutine(YieldDoOVer(gameType));
                    }
                }
                else
                {
                    StartCoroutine(YieldDoOVer(gameType));
                }
            }
            else
            {

                StartCoroutine(YieldDoOVer(gameType));
            }
        }
        else
        {

            StartCoroutine(YieldDoOVer(gameType));
        }
    }

    /// <summary>
    /// 电梯结算最终执行
    /// </summary>
    public void LadderUpResult() {


        StartCoroutine(YieldDoOVer(GameType.ENDING));
    }

     
	/// <summary>
	/// SkinChange mode opens the report view, waits 0.1 s, counts the game over and clears
	/// isShowViewGold. The other mode sends ENDING to the result view and any other type to the
	/// home UI.
	/// </summary>
	private IEnumerator YieldDoOVer(GameType gameType)
	{
		if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
		{
			ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.REPORT_VIEW);

			yield return new WaitForSeconds(0.1f);

			this.GetExcelDataModule.UpdateGameOverTimes();

			isShowViewGold = false;
		}
		else
		{
            if (gameType == GameType.ENDING)
            {
                int _currLevelindex = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();

                // An interstitial ad is shown only when ads are not blocked and the level index is
                // above 30; level 31 shows the ad and level 30 goes straight to the result view.
                if (!LocalDatabase.IsAdBlocked && _currLevelindex > 30)
                {

                    TorvadorAdManager.Instance.ShowInterstitialAd(OnInterstitialAdDismissed);

                }
                else
                {
                ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("GameResultUIViewModule");

            }
            }
			else
			{
				this.BackHomeUI();

				yield return new WaitForSeconds(0.1f);

				this.GetExcelDataModule.UpdateGameOverTimes();
			}

			// For ENDING in the non-SkinChange mode, the game-over count is updated after a
			// further 0.1 s.
			if (gameType == GameType.ENDING)
			{
				yield return new WaitForSeconds(0.1f);

				this.GetExcelDataModule.UpdateGameOverTimes();
			}
		}
	}


    /// <summary>
    /// Opens the same result view as the path without an ad, so the result appears once the ad is
    /// dismissed.
    /// </summary>
    private void OnInterstitialAdDismissed ()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("GameResultUIViewModule");
    }


	/// <summary>
	/// 显示复活面板
	/// </summary>
	private IEnumerator YieldShowRespawn(PlayerType dieType)
	{
		if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
		{
			ZS_AudioController.Instantiate().PlayEffectAudio(string.Format("PackFolder/Sound/{0}", ModuleManager.GetRoleDataModule().GetCurrRole().roleData.audio_Die), 2);
		}
		else
		{
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/RoleDeath", 0.5f);

        }

		// Finds the MapElement above the current cannon, or null when there is no current cannon.
		MapElement _mapElement = GetPlayerController.GetCurrentCannonBase() == null ? null : GetPlayerController.GetCurrentCannonBase().transform.GetComponentInParent<MapElement>();

		if (_mapElement != null &&
		    GetPlayerController != null &&
		    GetPlayerController.GetCurrentCannonBase() != null &&
		    GetSceneController.mapDataDic.ContainsKey(_mapElement.gameObject))
		{
            // The map data is saved only when the scene knows that map element; DoLoadSaveMap
            // reloads it on an Infinite respawn.
            UmengUtils.m_builder.SendMessageByID(GAEventType.DIEMAPID, GetPlayerController.GetCurrentCannonBase().transform.parent.name);
			saveCurrMapData = GetSceneController.mapDataDic[_mapElement.gameObject];
		}

		// Camera following and the scene controller stop while the death plays out.
		m_cameraController.m_isListen = false;
		if (m_sceneController != null)
		{
			m_sceneController.enabled = false;
		}

		// The DEATH state is raised only for PlayerType.DEATH; other death types leave the player
		// state alone here.
		if (dieType == PlayerType.DEATH)
		{
			ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_PlayerType,
				dieType));
		}

		yield return new WaitForSeconds(0.16f);
		 


		yield return new WaitForSeconds(0.6f);

		yield return new WaitForSeconds(0.02f);

		// The waits add up: 0.78 s before the camera zooms out, 0.82 s before effects close, and
		// about 1.72 s before the respawn choice below.
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_CameraSizeType,
			CameraSizeType.OVER));

		yield return new WaitForSeconds(0.02f);

		yield return new WaitForSeconds(0.02f);


		EffectController.Builder().CloseAllEffect();

        yield return new WaitForSeconds(0.8f);
        yield return new WaitForSeconds(0.1f);

        // A skill respawn needs a remaining count above 0, a special skill with ID 2 and that
        // skill unlocked; it then opens the respawn view in skill mode.
        bool _isSkillRespawn = false;  

		if (this.skillRespawnTimes > 0)
		{
			RoleDataElement roleData = ModuleManager.GetRoleDataModule().GetCurrRole();
			if (roleData.skill_Special != null)
			{
				if (roleData.skill_Special.ID == 2)
				{
					if (roleData.IsunLock_skillSpecial)
					{
						this.skillRespawnTimes--;
						ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.RESPAWN);
						ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<RespawnViewModule>(ViewNames.RESPAWN).DeploySkill();
		
						ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/Dush_Respawn_sound");

						_isSkillRespawn = true;
					}
				}
			}
		}

		// Without a skill respawn: a score of 20 or more always shows the panel, and so does a
		// second flagged death with a score of at least 10. Otherwise Level mode shows the panel
		// only if the player's distance passes 0.15 (0.3 in SkinChange) and else ends the run,
		// while Infinite mode always shows the panel.
		if (!_isSkillRespawn)
		{
			this.RespawnFlag++;

			int score = (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

			if (score >= 20)
			{
				RespawnFlag = 0;

				DoShowRespawn();
			}			
			else if (RespawnFlag == 2 && score >= 10)
			{
				this.RespawnFlag = 0;

				this.DoShowRespawn();
			}

			else if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
			{
                float rebornDetaY = 0.15f;
                if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
                {
                    rebornDetaY = 0.3f;
                }
				if (PlayerController.instance.PlayerDistance() > rebornDetaY)
				{
					RespawnFlag = 0;

					DoShowRespawn();
				}
				else
				{
					this.DoOver(GameType.OVER);

				}
			}
			else if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)

			{
				RespawnFlag = 0;

				DoShowRespawn();
			}

			// Covers the Level-mode case that ends the run on a second flagged death, so the flag
			// never passes 2. Example: a score of 5 and a distance of 0.1 leave the flag at 2
			// after DoOver, and it is set back to 0 here.
			if (this.RespawnFlag >= 2)
			{
				this.RespawnFlag = 0;
			}
		}
	}

	void DoShowRespawn()
	{
		// Counted before the view is set up, so DeployVideoAndGold gets 0 for the first panel in a
		// load and 1 for the second.
		this.RespawnTimes++;

        if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.RESPAWN);
			ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<RespawnViewModule>(ViewNames.RESPAWN).DeployVideoAndGold(RespawnTimes - 1);

			ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/Dush_Respawn_sound");
		}
		else {

            // The non-SkinChange mode closes the play view and opens the continue view instead of
            // the respawn view.
            ZS_AudioController.Instantiate().PlayNewBg("PackFolder/Sound/Dush_Respawn_sound");

			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.PLAY_VIEW);
			ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("GameContinueUIViewModule");
		}
	}

	private void BackHomeUI()
	{
		// Tears down all session controllers before switching audio and views to the home UI.
		this.DestroyController();

		ZS_AudioController.Instantiate().StopSound();

		ZS_AudioController.Instantiate().PlayBackgroundMusic();

		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameplayUIViewModule");

		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
	}

	public void DoLoadSaveMap()
	{
        // Writes a fixed obstacleId into the map data saved in YieldShowRespawn, then loads that
        // map.
        saveCurrMapData.obstacleId = 6000;
		this.m_sceneController.LoadMap(this.saveCurrMapData);
	}

	public void DoRespawn()
	{
        // Raises the event that OperateEvent handles by calling ChangeGameType with RESPAWN.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_GameType,
            GameType.RESPAWN));
	}

	/// <summary>
	/// Set only in YieldShowRespawn, when the map holding the death cannon is known to the scene.
	/// </summary>
	MapData saveCurrMapData;

	public void ShowRespawn(PlayerType dieType = PlayerType.DEATH)
	{
		ZS_AudioController.Instantiate().StopSound();

		/// 获取当前有效的游戏总距离
		if (this.GetPlayerController != null &&
			this.GetPlayerController.CurrentCannonBase != null &&
			this.GetPlayerController.CurrentCannonBase.m_barrel != null)
		{
			// Adds the current barrel height to the running total, since the respawned map starts
			// counting height again. Example: with saveDistance at 12 and the player at y 3,
			// GetPlayerDistance returns 15.
			saveDistance += this.GetPlayerController.CurrentCannonBase.m_barrel.transform.position.y;
		}

		// Snapshot of the score at the moment of death.
		saveScore = ModuleManager.GetGameDataModule().AllCount;


		StartCoroutine(YieldShowRespawn(dieType));
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		// Each case casts m_eventObject to the type it expects, so a payload of another type
		// throws InvalidCastException; unknown IDs are ignored.
		switch (eventObject.m_eventId)
		{
			case (int)EventName.EventName_PlayerType:

				if (this.m_playerController)
				{
					PlayerType playType = (PlayerType)eventObject.m_eventObject;

					this.m_playerController.SwitchType(playType);
				}

				break;
			case (int)EventName.EventName_ZSBoomAbstract:

				ZSBoomAbstract _cannonBoom = (ZSBoomAbstract)eventObject.m_eventObject;


                // Both switch-trigger flags are cleared on every cannon event, even when the
                // cannon does not change.
                PlayerController.isSwitchTriggerInvincible = false;
                SwitchTrigger.isTrigger = false;
                // Acts only for a cannon other than the current one, or while the player is
                // reflecting.
                if (_cannonBoom != m_playerController.GetCurrentCannonBase() || m_playerController.isReflecting)

                {

                    // Static auto-launch cannons are skipped. The first timed entry records only
                    // an enter time; each later one closes the previous interval and starts a new
                    // one.
                    if (!(_cannonBoom is BoomStaticAutoLaunch) && this.m_timeInterval != null && m_timeInterval.IsSend())
                    {
                        if (!this.m_timeInterval.IsHaveStartTime)
                        {
                            m_timeInterval.RefreshEnterTime();

                            m_timeInterval.IsHaveStartTime = true;
                        }
                        else
                        {
                            m_timeInterval.RefreshFinishTime();
                            m_timeInterval.RefreshEnterTime();
                        }
                    }

                    // The new cannon becomes the player's current base and the edge controller's
                    // target.
                    m_playerController.SetCurrentCannonBase(_cannonBoom);

                    m_edgeController.SetTarget(_cannonBoom.gameObject);

                }

                break;
			case (int)EventName.EventName_GameType:

				GameType gameType = (GameType)eventObject.m_eventObject;

				this.ChangeGameType(gameType);

				break;
			case (int)EventName.EventName_OverType:

				OverType overType = (OverType)eventObject.m_eventObject;

				this.GetPlayerController.CrashDeath(overType);

				break;
			case (int)EventName.EventName_AllCount:

				int score = (int)this.GetGameDataModule.AllCount;

				// Reports each multiple of 5 once. Example: 15 is sent, and a second event at 15
				// is skipped; 0 is never sent, because m_loadSendScore starts at 0.
				if (score % 5 == 0)
				{
					if (score != this.m_loadSendScore)
					{
                        UmengUtils.m_builder.SendMessageByID(GAEventType.SCORE, score.ToString());

						this.m_loadSendScore = score;
					}
				}

				break;
			case (int)EventName.EventName_Action:

				if (this.GetOpController != null)
				{
					this.GetOpController.m_opListen.IsListen = (bool)eventObject.m_eventObject;
				}

				break;
			case (int)EventName.EventName_Bomb:

				if (this.m_playerController != null)
				{
					this.m_playerController.OnBomb((float)eventObject.m_eventObject);
				}

				break;
			case (int)EventName.EventName_CameraType:

				if (this.m_cameraController != null)
				{
					this.m_cameraController.SwitchCameraType((CameraType)eventObject.m_eventObject);
				}

				break;

			case (int)EventName.EventName_CameraSizeType:

				if (this.m_cameraController != null)
				{
					this.m_cameraController.SwitchCameraType((CameraSizeType)eventObject.m_eventObject);
				}

				break;
			case (int)EventName.EventName_RefreshRoleUnlock:

				// The role is resolved in the Excel data first, then the select script, if any,
				// updates its unlock display.
				this.GetExcelDataModule.ResolveRole((int)eventObject.m_eventObject);

				this.selectScript?.UpdateUnLock((int)eventObject.m_eventObject);

				break;
			case (int)EventName.EventName_makeSingleRoleUnlock:

				// Unlocks the role even when its normal conditions are not met, and marks it ready
				// to unlock in the game data.
				this.GetExcelDataModule.ResolveRoleAnyway((int)eventObject.m_eventObject);

				this.GetGameDataModule.SetRoleReadyToUnlockID((int)eventObject.m_eventObject);

				break;
			case (int)EventName.EventName_RefreshRoleNextPosition:

				// Unlike the neighbouring cases there is no null check, so selectScript must exist
				// when this event arrives.
				this.selectScript.MatchNextUnlockedPosition();

				break;
			case (int)EventName.EventName_OpenChestRefreshRoleState: //刷新解锁角色
				this.selectScript?.OpenGiftRefreshRoleState();

				break;
			case (int)EventName.EventName_ArriveCannon:

				// Goes through the property, so each increment raises Refresh_ArriveCannon.
				this.ArriveCannon++;

				break;
			case (int)EventName.EventName_ChangeTheme:

				if (this.m_sceneController)
				{
					this.m_sceneController.ChangeTheme((ThemeType)eventObject.m_eventObject);
				}

				break;
			case (int)EventName.EventName_RefreshSelfPosition:
				if (m_playerController != null)
				{
					this.m_playerController.RefreshRolePosition(eventObject.m_eventObject);
				}

				break;
		}
	}

	void Start()
	{
		// Nothing happens unless the first level is cleared. SkinChange mode then switches to
		// Infinite and starts a LOAD; the other mode picks Level and waits for OnEnterChapterLVL.
		if (ModuleManager.GetLevelDataModule().IsClearFirstLevel())
		{
            if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
            {
                m_mathchType = MatchType.Infinite;

                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_GameType,
                GameType.LOAD));
            }
            else
            {
                m_mathchType = MatchType.Level;
            }
        }
	}

	public void DestroyLocal()
	{
		this.DestroyController();

		// The controllers are torn down before this object is destroyed.
		Destroy(this.gameObject);
	}

	public void RespawnDestroyController()
	{
		this.DestroyController();
	}

	private void DestroyController()
	{
		// MonoBehaviour references are tested with Unity's boolean conversion, so objects already
		// destroyed are skipped.
		if (this.m_playerController)
		{
			this.m_playerController.DestroyLocal();
		}

		if (this.m_buffController)
		{
			this.m_buffController.DestroyLocal();
		}

		if (this.m_sceneController)
		{
			this.m_sceneController.DestroyLocal();
		}

		// The input controller is created with new, so it is checked against null and then
		// cleared; the other references are kept.
		if (this.m_opController != null)
		{
			this.m_opController.m_opListen.DestroyLocal();
			this.m_opController = null;
		}

		if (this.m_cameraController)
		{
			this.m_cameraController.DestroyLocal();
		}

		if (this.m_edgeController)
		{
			this.m_edgeController.DestroyLocal();
		}
	}

    private bool CheckViewVideo()
    {
        bool isVideoPrepare = false;

        // Returns whether a rewarded video ad is ready, according to the ad events singleton.
        isVideoPrepare = IronSourceEvents.Instance.isReadyVideoAd();


        return isVideoPrepare;
    }

   

    public void e_ArriveLadderTarget(object mValue)
	{
		// Pauses the player and sets both ladder flags; the event value is ignored, and LOAD
		// clears both flags.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);

		this.isArriveLadder = true;

		this.isLadderUping = true;
	}

	public void On_RefreshSafeAnimation(object mValue)
	{
		isPlaySafeCannon = true;
	}

	/// <summary>
	/// Restarts as a Level match: the respawn point is cleared, the old controllers are destroyed,
	/// the camera is re-centred on x = 0, and only then is LOAD raised to build the new session.
	/// </summary>
	public void OnEnterChapterLVL(object mValue)
	{
		//初始化复活位置 
		SetRoleRespawnNull();

		this.m_mathchType = MatchType.Level;

		this.DestroyController();

		Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z);

		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_GameType,
			GameType.LOAD));
	}

	public void On_LevelEnding(object mValue)
	{
		// Raises ENDING and then switches the player to EMISSIONSmall.
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventName.EventName_GameType,
			GameType.ENDING));

		this.GetPlayerController.SwitchType(PlayerType.EMISSIONSmall);
	}

	public void On_CreateLevelMap(object mValue)
	{

	}

	public void e_UpdateAllCount(object mValue)
	{
		// Progress is tracked only while PlayerCurrDistance is below 1.1, and rises by at most one
		// 0.05 step per call, even after a larger jump.
		if (this.GetPlayerController != null && this.GetPlayerController.PlayerCurrDistance() < 1.1f)
		{
			if (this.GetPlayerController.PlayerCurrDistance() > this.levelProgress + 0.05f)
			{
				this.levelProgress += 0.05f;
				// Rounding to two decimals keeps the repeated 0.05 additions exact in the text.
				// Example: at 0.10 with a distance of 0.27 it becomes 0.15 and sends
				// "<levelID>_0.15"; the next call becomes 0.2.
				this.levelProgress = (float)Math.Round(this.levelProgress, 2);

				string levelType = string.Format("{0}_{1}", ModuleManager.GetLevelDataModule().CurrChapter_LevelID, this.levelProgress);

				// This local variable hides the field of the same name; the time part is the whole
				// number of seconds since the field's start time.
				string levelTime = string.Format("{0}_{1}_{2}", ModuleManager.GetLevelDataModule().CurrChapter_LevelID, levelProgress, (int)(Time.time - this.levelTime));

				UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jindu, levelType);

				UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jindu_shijian, levelTime);
			}
		}
	}

	public void OnPlayerDeath(object mValue)
	{
		// Stores the elapsed play time, which RESPAWN turns back into a start time.
		this.levelTempSaveTime = Time.time - this.levelTime;
	}

	public void e_PlayerEMISSION(object mValue)
	{
		if (!this.levelTempOpenTime)
		{
			this.levelTempOpenTime = true;

			// Only the first emission after a LOAD sets the start time, so relaunches from later
			// cannons do not restart the clock.
			this.levelTime = Time.time;
		}
	}

	/// <summary>
	/// 播飞舞台的距离
	/// </summary>
	/// <returns></returns>
	public float GetPlayerDistance()
	{
		// The total is the height banked in saveDistance plus the player's current y; with no
		// player instance only the banked height is returned.
		if (PlayerController.instance != null)
		{
            /// 计算绝对高度
            return this.saveDistance + PlayerController.instance.transform.position.y;
		}

		return this.saveDistance;
	}

    /// <summary>
    /// Map element found above the wall that caused the last death.
    /// </summary>
    MapElement roleDepthMap;

    //角色掉落地图探测复活位置
    public void OnRoleDeathByWall(ObstacleWall wall)
    {
        // The wall must sit under a MapElement; if it does not, reading respawnPointList below
        // throws a NullReferenceException.
        roleDepthMap = wall.GetComponentInParent<MapElement>();

        List<Vector3> temp = new List<Vector3>();

		var respawnList = roleDepthMap.respawnPointList.OrderByDescending(s => s.position.y).ToList();
		for (int i = 0; i < respawnList.Count; i++)
        {
            Vector3 ltp = new Vector3();
            ltp.x = respawnList[i].position.x;
            ltp.y = respawnList[i].position.y;
            ltp.z = respawnList[i].position.z;
            temp.Add(ltp);
        }
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].y < wall.transform.position.y)/// 仅仅是深度
            {
                roleRespawnPoint = temp[i];
                break;
            }
        }
    }

    /// <summary>
    /// Vector3.back is the reset value, the same one SetRoleRespawnNull writes.
    /// </summary>
    Vector3 roleRespawnPoint = Vector3.back;
    public Vector3 GetRoleRespawnPoint()
    {
        return roleRespawnPoint;
    }

    /// <summary>
    /// 清除角色深度探测
    /// </summary>
    public void SetRoleRespawnNull()
    {
        roleRespawnPoint = Vector3.back;
    }

    ZSBoomAbstract nextCannon;
    /// 获取火箭结束点
    public void GetRocketEndMap(MapElement rocketEndMap)
    {
        ZSBoomAbstract[] baseList = rocketEndMap.GetComponentsInChildren<ZSBoomAbstract>();
        nextCannon = null;
        float minDis = -5000;

		/// 找到Y值正方向最小的
		for (int i = 0; i < baseList.Length; i++)
        {
            float dis = baseList[i].transform.position.y - GetPlayerController.transform.position.y;
            if (dis > 0)
            {
                if (minDis == -5000 || dis < minDis)
                {
                    minDis = dis;
                    nextCannon = baseList[i];
                }
            }
        }
    }

    /// <summary>
    /// 获取火箭地图的下一关卡
    /// </summary>
    /// <returns></returns>
    public ZSBoomAbstract GetNextCannonByPlayPos()
    {
        return nextCannon;
    }




}
