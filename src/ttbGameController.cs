/*
 * Persistent singleton that starts a level. EnterLevel raises the chapter-enter trigger, and its
 * handler requests the level map, enables fatigue cost and runs the delay coroutine. That
 * coroutine opens the gameplay UI. For a first single-player ladder start, it steps through up to
 * two tutorial prompts that pause the game through Time.timeScale and resume it from their
 * callbacks. Both the direct path and the completed tutorial chain end in LadderStartStep, which
 * broadcasts the star-up start event.
 */
using System.Collections;
using KEngine;
using UnityEngine;

/// <summary>
/// 游戏控制器
/// </summary>
public class ttbGameController : MonoBehaviour
{
    /// <summary>
    /// 是否注册
    /// </summary>
    private bool m_EnterLevelTriggerRegisterred;

    /// <summary>
    /// 实体，供外界调用
    /// </summary>
    private static ttbGameController ms_Instance = null;
    public static ttbGameController Instance
    {
        get { return ms_Instance; }     //通过此方式让多个对象共享此类实例
    }

    //环境一旦唤醒实例不被消灭
    private void Awake()
    {
        // The most recent Awake wins. An earlier instance stays alive but is no longer reachable
        // through Instance.
        ms_Instance = this;             //使此实例生效
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 进入战斗里，创建地图
    /// </summary>
    /// <param name="eventData"></param>
    public void EnterLevel(object eventData)
    {
        // The flag registers the handler once, so each EnterLevel call runs OnEnterChapterLVL
        // exactly once rather than once per registration.
        if (!m_EnterLevelTriggerRegisterred)
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_EnterChapterLvl, OnEnterChapterLVL);
            m_EnterLevelTriggerRegisterred = true;
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, eventData);
    }

    private void OnEnterChapterLVL(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CreateLevelMap, null);
        // Started through ZS_CorController under the GAMESTARTVIEWMODULE key rather than with
        // StartCoroutine on this object.
        ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, delay());
        ModuleManager.GetGameController.GetOpController.canCostFatigue = true;
    }

    public IEnumerator delay()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("GameplayUIViewModule");

        float loc_time = GameDefine.Ladder_StartEffect_Time;
        if (ModuleManager.GetGameController.m_mathchType == MatchType.SINGLE && GameDataModule.IsUnlockGameLadder() && !ModuleManager.GetGameDataModule().isRespawn
         && !ModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect && ModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            bool mbool = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(1);
            if (!mbool)
            {
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1175).Replace("\\n", "\n"), 1, 1, (bool mValue) =>
                {
                    LadderStart_ClickStep_1(mValue);
                });
                // The pause lands one second after the prompt appears.
                KAsync.Start().WaitForSeconds(1).Then(() =>
                {
                    Time.timeScale = 0;
                });
            }

            // WaitForSeconds uses scaled time, so while timeScale is 0 this wait does not advance
            // until the step 1 callback restores it.
            yield return new WaitForSeconds(loc_time);
            ModuleManager.GetLadderDataModule().LadderElement.SetIsShowStartUpEffect();
            // When task 1 was not done, the start step is left to the tutorial chain that begins
            // in LadderStart_ClickStep_1.
            if (!mbool)
            {
            }
            else
            {
                LadderStartStep();
            }
        }
        else
        {
            LadderStartStep();
        }
    }
    private void LadderStart_ClickStep_1(bool mValue)
    {
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(1, true);
        Time.timeScale = 1;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_LadderTutorial_Step, 1);
        bool bValue = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(2);
        // If task 2 is already done, the code goes straight to the start step. Otherwise the task
        // 2 prompt appears two seconds later and pauses the game again.
        if (!bValue)
        {
            KAsync.Start().WaitForSeconds(2).Then(() =>
            {
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1176).Replace("\\n", "\n"), 2, 0f, (bool mBool) =>
                {
                    LadderStart_ClickStep_2(mBool);
                });
                Time.timeScale = 0;
            });
        }
        else
        {
            LadderStartStep();
        }
    }
    private void LadderStart_ClickStep_2(bool mValue)
    {
        // Resumes time before marking task 2 done and broadcasting the start event.
        Time.timeScale = 1;
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(2, true);
        LadderStartStep();
    }

    private void LadderStartStep()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(1, GameType.STARUP));
    }
}
