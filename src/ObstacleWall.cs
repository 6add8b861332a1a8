/*
 * Static wall obstacle that takes its model name from the mesh and first material of its children,
 * or from a wall sprite, and kills the player on contact. A collision is passed through, ignored
 * or absorbed, in this order: under IsSpring (the wall breaks with an effect and sound), with
 * switch-trigger invincibility, in JumpEmission, with a shield, or when the player type is NONE.
 * Otherwise, a rocket-riding player gets an explosion, loses the rocket and goes through
 * OnRoleDeathByWall. Every fatal case then shows the respawn screen and sends analytics. The
 * crash-over event goes out at once, or one second later after a rocket crash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///有些背景是单独的对象，有些背景是绑定在墙壁障碍物的
public class ObstacleWall : ObstacleBase
{
    #region 基本生命周期
    /// <summary>
    /// 对象创建的时候调用
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
    }

    /// <summary>
    /// 获取子类型
    /// 
    /// //默认0
    /// </summary>
    public override int GetSubType()
    {
        return 0;
    }

    protected string GetModelNameUnity()
    {

        // With a MeshFilter, the mesh and the first shared material are matched by name; without
        // one, only a SpriteRenderer is checked. ObstacleWallEmpty is returned when nothing
        // matches.
        MeshFilter mMeshFilter = GetComponentInChildren<MeshFilter>();
        if (mMeshFilter != null)
        {
            // A MeshFilter without a mesh falls straight through to ObstacleWallEmpty without
            // checking sprites.
            if (mMeshFilter.sharedMesh != null)
            {

                // Searched separately from the MeshFilter, so it can belong to a different child.
                MeshRenderer meshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer == null)
                    return "ObstacleWallEmpty";
                if (meshRenderer.sharedMaterials.Length == 0)
                    return "ObstacleWallEmpty";

                // Any exception while reading names, such as a null first material, is logged, and
                // the method falls back to ObstacleWallEmpty.
                try
                {
                    // Tests run top to bottom and the first match wins; for example, Quad with
                    // guandao_001 gives ObstaclePipeline2.
                    if (mMeshFilter.sharedMesh.name.Equals("zhuan01") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                    {
                        return "ObsW1";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("zhuan02") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                    {
                        return "ObsW2";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("zhuan03") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                    {
                        return "ObsW3";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002"))
                    {
                        return "ObstacleGear";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_003"))
                    {
                        return "ObstaclePipeline1";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_001"))
                    {
                        return "ObstaclePipeline2";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_002"))
                    {
                        return "ObstaclePipeline3";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_001"))
                    {
                        return "ObstacleReinforcement";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002_2"))
                    {
                        return "ObstacleSaw";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_005"))
                    {
                        return "ObsW4";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_007"))
                    {
                        return "ObsW5";
                    }
                    if (mMeshFilter.sharedMesh.name.Equals("Cube") && meshRenderer.sharedMaterials[0].name.Equals("shexian_0001"))
                    {
                        return "ObstacleLaser";
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                }
            }
        }
        else
        {
            SpriteRenderer mSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
            if (mSpriteRenderer != null)
            {
                // Only sprites named exactly WallL or WallR give a side-wall name.
                if (mSpriteRenderer.sprite.name == "WallL")
                {
                    return "WallLobj_left";
                }
                if (mSpriteRenderer.sprite.name == "WallR")
                {
                    return "WallRobj_right";
                }
            }
        }
        return "ObstacleWallEmpty";
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
    public override void OnEnable()
    {
        base.OnEnable();
    }

    #endregion

    public override void OnCollisionRegister(Collision collision)
    {
        //护用火箭时--穿墙
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            // While IsSpring is on, the player breaks through: the wall is hidden, the box effect
            // is spawned one unit lower on z under the same parent, and a breaking sound plays.
            this.gameObject.SetActive(false);
            var obj = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2.0f).gameObject;
            obj.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
            obj.transform.parent = this.gameObject.transform.parent;
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound",0.3f);
            return;
        }
        //跳跃和火箭--教育类型进行免疫
        if (PlayerController.isSwitchTriggerInvincible)
        {
            // Besides the checks the puffer and gas make, this wall also yields to the static
            // isSwitchTriggerInvincible flag.
            return;
        }
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission)
        {
            // While the player is in JumpEmission, the wall has no effect.
            return;
        }

        //魔法盾抵挡
        if (ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield == true)
        {
            // The shield absorbs the hit; the shield-crash refresh fires and no death is reported.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }

        // Cleared before the NONE check, so the reflex flag is reset even when no death follows.
        ReflexController.isReflexListen = false;

        if (PlayerController.instance.m_playerType == PlayerType.NONE)
        {
            return;
        }
        // The player counts as riding a rocket in any of the RocketExit, RocketReady or RocketStay
        // states.
        bool rocket = false;
        if (ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketExit ||
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketReady ||
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketStay)
        {
            rocket = true;
        }
        if (rocket == true)
        {
            //爆炸特效--
            PoolManager.instance.poolEffect.DoSpawn("Effect_Boom", ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.transform);
            // After the explosion spawns on the player, the rocket trail effect is returned to the
            // pool and the rocket model hidden.
            PoolManager.instance.poolEffect.DoDeSpawn(ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.Effect_weiyan);
            ViewTools.setGameObjectActive(ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.main_Rocket, false);
            // Stores the m_Index of the parent MapElement on the player controller before
            // OnRoleDeathByWall runs, so the wall must sit under a MapElement.
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_currentElementName = GetComponentInParent<MapElement>().m_Index;
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.OnRoleDeathByWall(this);
        }

        // Rocket and non-rocket deaths both show the respawn screen at once, with the generic
        // DEATH type.
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);

        // Analytics are sent only when a level is loaded, and chapter and distance events only in
        // Level matches.
        if (PlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "1");

            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");

                //关卡关卡-距离统计
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu,
                 ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu,
                    ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());

                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu,
               ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu,
                    ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }

        }

        // Without a rocket, the crash-over event goes out immediately; after a rocket crash it is
        // delayed by one second in YieldTriggerOverEvent.
        if (rocket == false)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(2, OverType.CRASH_OVER));
        }
        else
        {
            StartCoroutine(YieldTriggerOverEvent());
        }
    }

    IEnumerator YieldTriggerOverEvent()
    {
        // Waits one second, then dispatches the same crash-over event as the non-rocket path.
        yield return new WaitForSeconds(1);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(2, OverType.CRASH_OVER));
    }

}
