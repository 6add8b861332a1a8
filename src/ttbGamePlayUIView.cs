/*
 * Runs the in-game heads-up display: level number, star count with a pulse tween, and level
 * progress bar. OnViewInit subscribes once to count updates, and OnViewOpen resets the display.
 * Star changes arrive through OnOperateEvent, which the module forwards.
 */
using UnityEngine;

public class ttbGamePlayUIView : MonoBehaviour
{
    public UILabel currentLevelNumberLabel;

    public TweenScale starIconTween;
    public UILabel starCountLabel;

    public UIProgressBar levelProgressBar;

    public void OnViewOpen()
    {
        currentLevelNumberLabel.text = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex().ToString();
        SetStarCount(LocalDatabase.StarCount);
        levelProgressBar.value = 0;
    }

    public void OnViewInit()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, e_UpdateAllCount);
    }

    public void OnOperateEvent(ZS_EVENTDATA eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)EventNameList.e_UpdateStarCount:
                // The payload must be a boxed int.
                int _starCount = (int)eventObject.m_eventObject;
                SetStarCount(_starCount);
                break;
            default:
                break;
        }
    }

    private void SetStarCount(int number)
    {
        starCountLabel.text = number + string.Empty;
        // Resetting first replays the pulse on every update.
        starIconTween.ResetToBeginning();
        starIconTween.PlayForward();
    }

    //关卡距离进度显示
    private void e_UpdateAllCount(object mValue)
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (PlayerController.instance != null)
            {
                // Progress is player height over level length; for example, 45 / 150 gives 0.3.
                // Outside Level matches, the bar is left unchanged.
                float progress = PlayerController.instance.transform.position.y / SceneController.instance.levelMeters;
                levelProgressBar.value = progress;
            }
            else
            {
                levelProgressBar.value = 0;
            }
        }
    }
}
