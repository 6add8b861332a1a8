/*
 * Fills the level-result screen from GameLauncher's last-level fields and records progress.
 * RefreshData lights the stars, saves the level to resume from, updates the next-level label, adds
 * the earned stars to the stored total and broadcasts Refresh_Star. Each call adds the stars
 * again, so it is meant to run once per result.
 */
using UnityEngine;
public class ttbGameResultUIView : MonoBehaviour {
    public UILabel nextLevelTip;
    public ItemStar[] starItems;
    public UIGrid mGrid_Get;
    public UnityEngine.GameObject mObj_GetItem;

    public UnityEngine.GameObject nextLevelButton;

    public void RefreshData()
    {
        int level_number = GameLauncher.instance.LevelNumber;
        LevelDataModule levelDataModule = ModuleManager.GetLevelDataModule();
        int starNum = GameLauncher.instance.starNum;
        int maxStar = GameLauncher.instance.maxStar;
        bool isTapMill = GameLauncher.instance.isTapMill;
        bool isWin = GameLauncher.instance.isWin;
        nextLevelButton.SetActive(true);
        for (int i = 0; i < starItems.Length; i++)
        {
            // Star slots beyond maxStar are hidden, and of the visible ones the first starNum are
            // lit: for starNum 2 and maxStar 3, slots 0 and 1 are lit and slot 2 shows unlit.
            starItems[i].SetActive(i < maxStar);
            starItems[i].SetStarActive(i < starNum, maxStar);
        }



        if (LevelInfo.curChapter != -1)
        {
            // Only a full-star result saves the following level as progress: level 5 with 3 of 3
            // stars saves 6, fewer stars save 5 again.
            if (starNum >= maxStar)
            {
                ModuleManager.GetLevelDataModule().SaveLevelProcessDataByChapter(LevelInfo.curChapter, level_number + 1, false, false);
            }
            else
            {
                ModuleManager.GetLevelDataModule().SaveLevelProcessDataByChapter(LevelInfo.curChapter, level_number, true);
            }
        }
        else
        {
            // Outside chapter mode (curChapter -1) the plain save is used with the same full-star
            // rule and no extra flags.
            if (starNum >= maxStar)
            {
                ModuleManager.GetLevelDataModule().SaveLevelProcessData(level_number + 1);
            }
            else
            {
                ModuleManager.GetLevelDataModule().SaveLevelProcessData(level_number);
            }
        }


        SetNextLevelTip(level_number);
        // Each call adds starNum to the stored total and mirrors it into LevelDM before
        // Refresh_Star tells listeners to update.
        LocalDatabase.StarCount += starNum;
        ModuleManager.GetGameDataModule().LevelDM.StarCount = LocalDatabase.StarCount;
        ZS_EventAgent.send(EventNameList.Refresh_Star, null);
    }

    private void SetNextLevelTip(int currentLevel)
    {
        var nextLevel = currentLevel + 1;
        nextLevelTip.text = nextLevel.ToString();
    }

    void UpdateLabelText(int currentLevel)
    {
        var nextLevel = currentLevel + 1;
        nextLevelTip.text = nextLevel.ToString();

        nextLevelButton.SetActive(true);
    }

    #region 按钮回调函数

    private void OnTrophyButtonClicked()
    {
        ;
    }

    #endregion 按钮回调函数
}
