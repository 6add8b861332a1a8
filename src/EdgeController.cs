/*
 * Ends the run when something hits the bottom collider of an edge prefab, unless a shield is
 * equipped. Builder instantiates the prefab, Start hooks OnCollisionRegister onto the bottom
 * collider's BoomOnTriggerController, and SetTarget moves the edge to the target's height. A hit
 * without a shield shows the respawn panel, sends UmengUtils death events and distributes a crash
 * game-over event.
 */
using UnityEngine;

public class EdgeController : MonoBehaviour
{

    public Collider m_bottom;
    /// <summary>
    /// Built from m_bottom's GameObject in Start, so m_bottom must be assigned before Start runs.
    /// </summary>
    BoomOnTriggerController m_bottomRegister;

    //追踪的目标
    public GameObject m_target;

    public static EdgeController Builder()
    {
        // The loaded prefab is cloned, and the returned component belongs to the clone.
        GameObject prefab = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/GamePre/GameEdgeController/EdgeController"));
        EdgeController controller = prefab.GetComponent<EdgeController>();
        return controller;
    }


    void Start()
    {
        m_bottomRegister = BoomOnTriggerController.Instance(m_bottom.gameObject);
        // Assigned with =, so any callback already set on this register is replaced.
        m_bottomRegister.CollisionEnterBack = OnCollisionRegister;
    }

    public void OnCollisionRegister(Collision collision)
    {
        //检查是否有盾牌
        if (ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            // Returning here skips the respawn panel, the death events and the game-over event.
            return;
        }

        Debug.Log("OnCollisionRegister");
        //游戏失败
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        if (PlayerController.instance.currLevel != null)
        {
            //死亡“关卡名称”一级应用事件
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "1");

            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                //死亡“张数+关卡ID”一级应用事件
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");

                //关卡ID_游戏类型ID_失败里程
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());
                // Uses the same value as the line above, CurrChapter_LevelID + "_1_" + distance;
                // level ID 5 at distance 120 gives 5_1_120.
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());

                //无进度关卡ID
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }
        }

        // Sent on every unshielded hit, even when no current level exists.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)KEventsTypes.GAME, OverType.CRASH_OVER));
    }

    public void SetTarget(GameObject target)
    {
        m_target = target;

        // x and z are set to 0, and only the target's y at the moment of this call is copied.
        transform.position = new Vector3(0, m_target.transform.position.y, 0);
    }

    public void DestroyLocal()
    {
        GameObject gameObj = this.gameObject;
        Destroy(gameObj);
    }
}
