/*
 * Runs the end-of-level panel, which shows the level number. Yes starts the next level through a
 * load state, and No advances the level and returns home. OnYieldShowProp waits, then either shows
 * the custom pass view or directly starts the next level or restarts the current one.
 */
using UnityEngine;
using System.Collections;

public class ttbGameResultUIView : MonoBehaviour
{
    public UILabel currentLevelTipLabel;

    public void RefreshData()
    {
        currentLevelTipLabel.text = string.Format("LEVEL {0}", ModuleManager.GetLevelDataModule().GetCurrentLevelIndex());
    }

    //下一关往前走一关 点击下一关还是进入关卡
    public void OnYesButtonClick()
    {
        // Order: destroy the controller, close the panel, refresh world props, set the Level match
        // type, enter LOAD, then start the next level.
        ModuleManager.GetGameController.RespawnDestroyController();
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameResultUIViewModule");
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.OnRefreshWorldProp, null));
        ModuleManager.GetGameController.m_mathchType = MatchType.Level;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.e_ChangeGameState, GameType.LOAD));
        ModuleManager.GetLevelDataModule().StartNextLvl(true);
    }

    public void OnNoButtonClick()
    {
        // Passes false to StartNextLvl, unlike the Yes path, then swaps views back to home.
        ModuleManager.GetLevelDataModule().StartNextLvl(false);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameplayUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameResultUIViewModule");
        ZS_AudioController.Instantiate().PlayBackgroundMusic();
        ModuleManager.GetGameController.RespawnDestroyController();
    }

    private IEnumerator OnYieldShowProp(int levelId, bool isNext = false)
    {
        yield return new WaitForSeconds(0.75f);
        if (GameLauncher.instance.isOpenCustomspass)
        {
            // With the custom pass option on, the level starts only when its callback reports
            // true.
            CustomspassViewModule.Show (delegate(bool result) {
                if (result) {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity ().CloseView (ViewNames.LvlUI);
                    // isNext picks the next level; otherwise the current level restarts.
                    if (isNext) {
                        ModuleManager.GetLevelDataModule ().StartNextLvl (true);
                    } else {
                        ModuleManager.GetLevelDataModule ().RestartCurLvl ();
                    }
                }
            }, levelId);
        } else {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
            if (isNext)
            {
                ModuleManager.GetLevelDataModule().StartNextLvl(true);
            }
            else
            {
                ModuleManager.GetLevelDataModule().RestartCurLvl();
            }
        }
    }
}
