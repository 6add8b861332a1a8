/*
 * Preloads a fixed set of sounds, prefabs, component prefabs and map JSON files, one at a time,
 * then switches the app to the GAME state. startLoad fills a path-to-type dictionary, copies its
 * keys into listPath and calls load. load starts an async load of listPath[loadIndex] with the
 * generic type matching its entry. Each completion in onLoadComplete advances loadIndex, updates
 * the percentage label and stores map JSON text in PoolMapJson. It then either chains the next
 * load or, after the last one, waits 0.2 seconds in DelaySwitchState before activating GAME and
 * hiding this object. Only one load is in flight at a time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;

/// <summary>
/// loadIndex counts finished loads and also indexes the next path in listPath, so the two must stay
/// in step; startLoad resets it to 0.
/// </summary>
public class Loading : MonoBehaviour
{
    //加载索引
    private int loadIndex = 0;
    //加载资源字典
    private Dictionary<string, Type> dicResourcesPath = new Dictionary<string, Type>();
    //加载资源列表
    private List<string> listPath = new List<string>();
    //加载进度
    public UILabel lblProgress;

    // Use this for initialization
    void Start()
    {
        // Start calls startLoad once; every later step is driven by load completions, not by
        // Update.
        startLoad();
    }

    private void startLoad()
    {
        // Reset so the chain starts at the first path, while entries already in the dictionary are
        // kept.
        loadIndex = 0;

        #region 游戏资源  

        #region DataPool
        // Assigning through the indexer never throws on a repeated key, so a path listed twice,
        // such as chest_sound or JiangJin, is stored once and loaded once.
        dicResourcesPath["PackFolder/Sound/BackGroundMusic"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/JiangJin"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/anniu"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/goumai_baoshi_02"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/card_fly_in_06"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/chest_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/chest_loop_02"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/unlock_box"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/SiWang_Judy_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/SiWang_Kowalski_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/SiWang_Marmot_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/SiWang_Panda_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/SiWang_Seadog_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_button_1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_button_2"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_Report_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_Respawn_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_JieSuo_Role"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/JieShu1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/JieShu2"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/get_sound_card_comon_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/get_sound_card_gems_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/get_sound_card_gold_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/get_sound_card_rare_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/get_jinbi_04"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/gold_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/golden_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/grab_card_01"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/huge_magical_chest_tap_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/huge_magical_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/iron_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/iron_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/unLockFail"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/legendary_arena_jingle_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/legendary_available_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/legendary_available_02_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/caidan_swipe_09"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Newbestgaizhang_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/NewBestWave_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/guocheng"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/kaishi"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/tap_coins_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/target_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/wooden_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/wooden_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/sliderSelectRole"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/jinbi1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/libaoshousuo_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/muxiangsui2_sound"] = typeof(AudioClip);

        dicResourcesPath["PackFolder/Sound/CannonLaunch1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/CannonLaunch2"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/CannonLaunch3"] = typeof(AudioClip);

        dicResourcesPath["PackFolder/Sound/Fail"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/die"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/zhuangji_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/chest_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/LeagueMatchshengji"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/LeagueMatchbaoji"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/LeagueMatchjiangji"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/zhisheng_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/JieShu1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/tap_gems_02_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Dush_button_1"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/LoopBackGroundMusic_0"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/Jelly_mixdown_sound"] = typeof(AudioClip);
        dicResourcesPath["PackFolder/Sound/JiangJin"] = typeof(AudioClip);

        #endregion

        #region 游戏物体
        // The GameObject type set in this section can be replaced: the component section below
        // reassigns several of these paths, and the last assignment wins.
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAim"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/arrow"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/BackGround"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/BackGround02"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/CameraBackGround"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/DirectionalLight"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/ice"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/OtherObj/CannonAim"] = typeof(GameObject);

        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile1"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile2"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile3"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonFixed"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile1"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile2"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile3"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonStill"] = typeof(GameObject);

        dicResourcesPath["GamePrefab/GamePre/GameObs/candestroy"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/Gold"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleAim1"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleAim2"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall1"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall2"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall3"] = typeof(GameObject);
        // BackGround was already registered above, so this line leaves the entry unchanged.
        dicResourcesPath["GamePrefab/GamePre/OtherObj/BackGround"] = typeof(GameObject);

        dicResourcesPath["GamePrefab/GamePre/GameRole/GameRolePrefab1"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameRole/GameRolePrefab2"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameRole/GameRolePrefab3"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameRole/GameRolePrefab4"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameRole/GameRolePrefab5"] = typeof(GameObject);


        #endregion

        #region 特效

        dicResourcesPath["GamePrefab/GameEffect/Effect_Role"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Boom"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Box01"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Cannon"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Gold"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_paokou_New"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield01"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield02"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield03"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield04"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield05"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Shield06"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_TakeOff"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Jet03"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Appear"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_StarsBoom"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_Teleporting"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GameEffect/Effect_planeRadiation"] = typeof(GameObject);


        #endregion

        #region UI界面

        dicResourcesPath["GamePrefab/UIView/UIEndUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIGradeUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIMainUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIOpitionUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIPlayUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIRoleLockUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIScoreUIView"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/UIView/UIShareUIView"] = typeof(GameObject);

        #endregion

        #region 物体脚本

        // Overwrites the GameObject entry set for CannonAim above, so this path is loaded as
        // ZSBoomAbstract; the CannonAimAndMobile, CannonMobile and CannonStill paths below end up
        // the same way.
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAim"] = typeof(ZSBoomAbstract);

        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile1"] = typeof(ZSBoomAbstract);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile2"] = typeof(ZSBoomAbstract);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonAimAndMobile3"] = typeof(ZSBoomAbstract);
        // CannonFixed keeps GameObject as its type, unlike the other cannon paths.
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonFixed"] = typeof(GameObject);

        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile1"] = typeof(ZSBoomAbstract);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile2"] = typeof(ZSBoomAbstract);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonMobile3"] = typeof(ZSBoomAbstract);
        dicResourcesPath["GamePrefab/GamePre/GameCannon/CannonStill"] = typeof(ZSBoomAbstract);

        // Gold_1, Gold_2 and ObstacleReflex are new keys added only in this section, while the
        // other obstacle paths replace their earlier GameObject entries.
        dicResourcesPath["GamePrefab/GamePre/GameObs/candestroy"] = typeof(ObstacleBase);

        dicResourcesPath["GamePrefab/GamePre/GameObs/Gold"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/Gold_1"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/Gold_2"] = typeof(ObstacleBase);

        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleAim1"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleAim2"] = typeof(ObstacleBase);

        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleReflex"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall1"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall2"] = typeof(ObstacleBase);
        dicResourcesPath["GamePrefab/GamePre/GameObs/ObstacleWall3"] = typeof(ObstacleBase);

        // The Prop paths are registered as GameObject and appear only in this section.
        dicResourcesPath["GamePrefab/GamePre/GameObs/Prop_doubleScore"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/Prop_doubleStar"] = typeof(GameObject);

        dicResourcesPath["GamePrefab/GamePre/GameObs/Prop_shiled"] = typeof(GameObject);
        dicResourcesPath["GamePrefab/GamePre/GameObs/Prop_sprint"] = typeof(GameObject);
        #endregion

        #region

        // Map file names are found on disk at run time and added as TextAsset entries keyed
        // MapJsonFile/<name>; the path is relative to the process working directory.
        List<string> infos = GetFile("Assets/Resources/MapJsonFile");
        for (int i = 0; i < infos.Count; i++)
        {
            dicResourcesPath[infos[i]] = typeof(TextAsset);
        }

        #endregion
        #endregion

        // Snapshot of the keys: load reads listPath in this order, and paths added to the
        // dictionary after this line are not loaded.
        listPath = dicResourcesPath.Keys.KToList();
        // Starts the chain at index 0; every later load is triggered from onLoadComplete.
        load();
    }

    /// <summary>
    /// Returns MapJsonFile/&lt;name&gt; for every file under fullPath, subfolders included, whose
    /// name contains .json and does not end in .meta. The subfolder part is dropped, so
    /// a/level1.json and b/level1.json both give MapJsonFile/level1.
    /// </summary>
    private List<string> GetFile(string fullPath)
    {
        List<string> res = new List<string>();
        // A missing folder yields an empty list, so no map JSON is loaded.
        if (Directory.Exists(fullPath))
        {
            DirectoryInfo folder = new DirectoryInfo(fullPath);
            // AllDirectories searches nested folders as well.
            FileInfo[] files = folder.GetFiles("*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Name.EndsWith(".meta"))
                {
                    continue;
                }
                // IndexOf finds the first .json, so level1.json gives level1 and x.json.bak gives
                // x; names without .json are skipped.
                int index = files[i].Name.IndexOf(".json");
                if (index < 0)
                {
                    continue;
                }
                string str = files[i].Name.Substring(0, index);
                // onLoadComplete strips this 12-character MapJsonFile/ prefix back off.
                res.Add("MapJsonFile/" + str);
            }
        }
        return res;
    }

    //资源加载完成调用
    private void onLoadComplete(string path, UnityEngine.Object obj)
    {
        // Counted before the end check, so after the last load loadIndex equals listPath.Count and
        // must not be used as an index again.
        loadIndex++;
        // The float cast avoids integer division: 30 of 120 loaded gives 0.25 * 100 = 25%.
        lblProgress.text = (int)((float)loadIndex / listPath.Count * 100) + "%";
        if (obj is TextAsset)
        {
            // Drops the 12-character MapJsonFile/ prefix, so MapJsonFile/level1 is stored under
            // the key level1.
            string key = path.Substring(12, path.Length - 12);
            PoolMapJson.dicMapJson[key] = obj as TextAsset;
        }

        // Greater-or-equal ends the chain even if loadIndex passes the count.
        if (loadIndex >= listPath.Count)
        {
            // StartCoroutine needs this object active; it still is, because it is only hidden
            // after the wait.
            StartCoroutine(DelaySwitchState(0.2f));
        }
        else
        {
            // The next path is loaded only after this one finishes, which keeps loads strictly
            // sequential.
            load();
        }
    }

    //延迟切换状态
    IEnumerator DelaySwitchState(float delaySeconds)
    {
        // During the 0.2 second wait the label already reads 100%.
        yield return new WaitForSeconds(delaySeconds);
        // Activates GameApp's GAME state, then hides this loader's GameObject; deactivating it
        // stops its coroutines, and this one has no steps left.
        ZS_Entity<GameApp>.GetEntity().ActiveState(StateNames.GAME);
        gameObject.SetActive(false);
    }

    //加载资源
    private void load()
    {
        // The generic type comes from the dictionary entry for the current path. Every type
        // registered in startLoad has a branch here; a type with no branch would start no load,
        // and the chain would stop before DelaySwitchState.
        if (dicResourcesPath[listPath[loadIndex]] == typeof(GameObject))
        {
            // onLoadComplete is passed as the completion callback, with the signature (string
            // path, Object obj).
            LoadController.LoadAsync<GameObject>(listPath[loadIndex], onLoadComplete);
        }
        else if (dicResourcesPath[listPath[loadIndex]] == typeof(AudioClip))
        {
            LoadController.LoadAsync<AudioClip>(listPath[loadIndex], onLoadComplete);
        }
        else if (dicResourcesPath[listPath[loadIndex]] == typeof(ObstacleBase))
        {
            LoadController.LoadAsync<ObstacleBase>(listPath[loadIndex], onLoadComplete);
        }
        else if (dicResourcesPath[listPath[loadIndex]] == typeof(ZSBoomAbstract))
        {
            LoadController.LoadAsync<ZSBoomAbstract>(listPath[loadIndex], onLoadComplete);
        }
        else if (dicResourcesPath[listPath[loadIndex]] == typeof(TextAsset))
        {
            // TextAsset results are the only ones onLoadComplete keeps, in PoolMapJson.dicMapJson;
            // the other results are only counted.
            LoadController.LoadAsync<TextAsset>(listPath[loadIndex], onLoadComplete);
        }
    }
}
