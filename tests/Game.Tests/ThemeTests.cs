/*
 * Drives the Theme tab and the level 2 prop tutorial in the shared game. The theme test unlocks
 * the tab, buys and selects the Point1 theme, enters level 1 and reads the segment name from the
 * cannon's parent. Its cleanup switches back to Point, relocks Point1, restores the diamonds and
 * re-enters level 1. The tutorial test enters level 2 and checks the view, the granted props, the
 * time scale and the saved flag, then clears the flag, restores the prop count and returns to
 * level 1.
 */
using UnityEngine;
using Xunit;

// Themes (J41) from the home's Theme tab, and the prop tutorial (J35) configured on the scene's
// TutorialManager, in the started game.
[Collection("Game")]
public class ThemeTests
{
    readonly StartedGame game;

    public ThemeTests(StartedGame game)
    {
        this.game = game;
    }

    static void Click(GameObject go)
    {
        UICamera.DispatchClick(go);
        EngineLoop.Frames(2);
    }

    /// <summary>
    /// Sets the level index before firing the enter event. The 60 frames let the level build, so
    /// PlayerController's current cannon can be read afterwards.
    /// </summary>
    static void EnterLevel(int level)
    {
        ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(level);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|" + level);
        EngineLoop.Frames(60);
    }

    [Fact]
    public void UnlockTakesTheCostAndUseBuildsTheNextLevelFromTheThemesSegments()
    {
        GameDataModule data = ModuleManager.GetGameDataModule();
        GameObject mainUI = GameLauncher.instance.mainUI;
        int diamonds = data.GetDiamond();
        // Adding 300 lets the unlock be paid whatever the balance was. The cost is computed as
        // start plus 300 minus what is left, and is expected to be 200.
        data.ChangeDiamond(300);
        // The tab is unlocked both in saved data and on its button item, so that the tab click is
        // handled.
        GameDataModule.UnlockMainBtn(GameStartViewModule.ViewState.view_Theme);
        StartedGame.Child(mainUI, "_theme").GetComponent<MainBtnItem>().SetUnlockState(true);
        mainUI.SetActive(true);

        Click(StartedGame.Child(mainUI, "btn_Theme"));
        bool opened = ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.ThemeUI);
        // The grid's second child is the item expected to unlock the Point1 theme.
        GameObject night = StartedGame.Child(mainUI, "ThemeGrid").transform.GetChild(1).gameObject;
        Click(night);
        EngineLoop.Frames(60); // the grid springs to it; the centred item is the one the buttons act on
        Click(StartedGame.Child(night, "unlockBtn"));
        int paid = diamonds + 300 - data.GetDiamond();
        bool unlocked = data.ThemeDM.IsUnlockTheme(ThemeType.Point1);
        Click(StartedGame.Child(night, "selectBtn"));
        ThemeType chosen = data.ThemeDM.curThemeType;
        mainUI.SetActive(false);
        EnterLevel(1);
        // Under Point1 the segment is expected to be "2_map1001". After the reset to Point,
        // re-entering gives "1_map1001", so the name's prefix follows the theme.
        string segment = PlayerController.instance.CurrentCannonBase.transform.parent.name;

        // Cleanup sends the theme change event back to Point, marks Point1 locked and saves it,
        // restores the diamonds, removes the saved tab key and relocks the button.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameList.e_ChangeTheme, ThemeType.Point));
        ThemeDataModule.ThemeDataInfo info = data.ThemeDM.themeDataDic[ThemeType.Point1];
        info.unlockState = 0;
        data.ThemeDM.SaveThemeData(info);
        data.ChangeDiamond(diamonds - data.GetDiamond());
        PlayerPrefs.DeleteKey("btn_view_Theme");
        StartedGame.Child(mainUI, "_theme").GetComponent<MainBtnItem>().SetUnlockState(false);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.ThemeUI);
        EnterLevel(1);
        Assert.True(opened);
        Assert.Equal(200, paid);
        Assert.True(unlocked);
        Assert.Equal(ThemeType.Point1, chosen);
        Assert.Equal("2_map1001", segment);
        Assert.Equal("1_map1001", PlayerController.instance.CurrentCannonBase.transform.parent.name);
    }

    [Fact]
    public void Level2sTutorialGrantsItsPropsPausesUntilUsedAndShowsOnce()
    {
        var views = ZS_Entity<ZS_ViewSystemController>.GetEntity();
        PropsDataModule props = ModuleManager.GetPropsDataModule();
        int had = props.GetPropCount(PropsDataModule.PropType.JumpCannon1);
        EnterLevel(2);
        bool shown = views.IsOpened(ViewNames.TutorialViewModule);
        int granted = props.GetPropCount(PropsDataModule.PropType.JumpCannon1);
        float paused = Time.timeScale;
        GameObject play = views.GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).ViewRootObj;
        // Using the prop on the play view is what ends the tutorial. The test expects the view to
        // close and tutorial_id_1 to be saved as 1.
        Click(StartedGame.Child(play, "PropItem1"));
        bool closed = !views.IsOpened(ViewNames.TutorialViewModule);
        int done = PlayerPrefs.GetInt("tutorial_id_1");
        // The saved flag is expected to keep the tutorial from showing on a second entry into
        // level 2.
        EnterLevel(2);
        bool shownAgain = views.IsOpened(ViewNames.TutorialViewModule);

        PlayerPrefs.DeleteKey("tutorial_id_1");
        props.SetPropCount(PropsDataModule.PropType.JumpCannon1, had - props.GetPropCount(PropsDataModule.PropType.JumpCannon1));
        // Entering level 1 leaves level 2; the final assertion expects the time scale to be back
        // at 1.
        EnterLevel(1);
        Assert.True(shown);
        Assert.Equal(2, granted);
        Assert.Equal(0f, paused);
        Assert.True(closed);
        Assert.Equal(1, done);
        Assert.False(shownAgain);
        Assert.Equal(1f, Time.timeScale);
    }
}
