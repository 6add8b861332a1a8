/*
 * Runs the continue panel shown after a failed run. The player continues by paying
 * CONTINUE_START_CONSUME stars or watching a rewarded video, or returns home. ContinueGame and
 * BackHomeUI both call RespawnDestroyController and swap views by their string names.
 */
using UnityEngine;

public class ttbGameContinueUIView : MonoBehaviour
{
    /// <summary>
    /// Star cost of a continue, also shown by RefreshData.
    /// </summary>
    public const int CONTINUE_START_CONSUME = 300;

    public UILabel consumeStarCountLabel;

    public void RefreshData()
    {
        consumeStarCountLabel.text = CONTINUE_START_CONSUME.ToString();
    }

    public void OnShowAdButton()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        TorvadorAdManager.Instance.ShowRewardVideoAd(OnRewardVideoAdDismissed);
    }

    private void OnRewardVideoAdDismissed(bool receivedReward)
    {
        // Closing the video without a reward sends the player home; there is no retry.
        if (receivedReward)
        {
            ContinueGame();
        }
        else
        {
            BackHomeUI();
        }
    }

    public void OnYesButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        // For example, 450 stars becomes 150 and the game continues; 299 opens the confirm dialog.
        if (LocalDatabase.StarCount >= CONTINUE_START_CONSUME)
        {
            int _currentStarCount = LocalDatabase.StarCount;
            ModuleManager.GetGameDataModule().SetStarCount(_currentStarCount - CONTINUE_START_CONSUME);
            ContinueGame();
        }
        else
        {
            // Confirming the dialog goes home. No callback is passed for the other choice.
            ttbModelDialogUIView.Show("Star not enough! Back to Home?", OnStarNotEnough, null);
        }
    }

    private void OnStarNotEnough()
    {
        BackHomeUI();
    }

    private void ContinueGame()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        ZSController mGameLogicController = ModuleManager.GetGameController;
        // The destroy runs before the view swap and camera reset, and DoRespawn runs last.
        mGameLogicController.RespawnDestroyController();
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameContinueUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("GameplayUIViewModule");
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.e_ChangeCameraSize, CameraSizeType.START));
        mGameLogicController.DoRespawn();
        ZS_AudioController.Instantiate().PlayBackgroundMusic();
    }

    public void OnNoButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        BackHomeUI();
    }

    //返回到HOME界面
    private void BackHomeUI()
    {
        ZS_AudioController.Instantiate().StopSound();
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameplayUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameContinueUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
        ZS_AudioController.Instantiate().PlayBackgroundMusic();
        // Reaches the controller through the GameApp game state, then clears isRespawn.
        ZSController _mGameLogicController = ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController;
        _mGameLogicController.RespawnDestroyController();
        ModuleManager.GetGameDataModule().isRespawn = false;
    }
}
