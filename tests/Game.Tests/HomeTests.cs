/*
 * Drives NGUI parts of the started game's home. A pooled level item is initialized for a locked
 * level and then an open one. The main bar's Role tab is locked, clicked, flown home and unlocked,
 * while Options is asked to unlock and stays locked. Values are captured first and state is undone
 * before the asserts, so a failure leaves the shared game as it was.
 */
using UnityEngine;
using Xunit;

// The NGUI home (J3) and its level list (J4), in the started game.
[Collection("Game")]
public class HomeTests
{
    readonly StartedGame game;

    public HomeTests(StartedGame game)
    {
        this.game = game;
    }

    [Fact]
    public void ALevelButtonIsLockedUntilItsPrerequisiteIsCleared()
    {
        ChapterDataElement chapter = ModuleManager.GetLevelDataModule().GetChapterDataElement(1);
        // The item comes straight from its pool prefab, outside any pool.
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("GamePrefab/UIViewPool/UIPool_lvlItem"));
        ChapterLVLItem item = go.GetComponent<ChapterLVLItem>();

        // A locked level shows as a disabled button collider plus an active Lock child.
        // Reinitializing the same item with level 1 shows both flags follow the level given.
        item.DoInit(chapter.GetLevelAsIndexNew(13)); // needs level 12, not cleared
        bool lockedClickable = item.btn.GetComponent<BoxCollider>().enabled;
        bool lockShown = StartedGame.Child(go, "Lock").activeSelf;
        item.DoInit(chapter.GetLevelAsIndexNew(1)); // needs nothing
        bool openClickable = item.btn.GetComponent<BoxCollider>().enabled;
        bool openLockShown = StartedGame.Child(go, "Lock").activeSelf;

        EngineLoop.Frame();
        // The item is taken off these three events before it is destroyed, so triggers from later
        // tests don't reach it.
        EventRegistrar.Builder.RemoveObject(EventNameList.On_SaveLevelData, item);
        EventRegistrar.Builder.RemoveObject(EventNameList.Refresh_RoleSelectedID, item);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_ChangeChapter, item);
        Object.Destroy(go);
        EngineLoop.Frame();
        Assert.False(lockedClickable);
        Assert.True(lockShown);
        Assert.True(openClickable);
        Assert.False(openLockShown);
    }

    [Fact]
    public void ALockedTabDoesNothingUntilItsButtonFliesHomeAndOptionsNeverUnlocks()
    {
        var views = ZS_Entity<ZS_ViewSystemController>.GetEntity();
        GameStartViewModule home = views.GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
        GameObject mainUI = GameLauncher.instance.mainUI;
        GameObject roleTab = StartedGame.Child(mainUI, "btn_Role");
        // Deleting the pref and resetting the bar item makes the Role tab start locked.
        PlayerPrefs.DeleteKey("btn_view_Role");
        StartedGame.Child(mainUI, "_role").GetComponent<MainBtnItem>().SetUnlockState(false);

        // A click on the locked tab must open no Role view.
        UICamera.DispatchClick(roleTab);
        bool openedWhileLocked = views.IsOpened(ViewNames.Role);
        // The fly animation is prepared, then started. The 60 frames let it land, after which the
        // tab is unlocked, its collider is on and its sprite is changed.
        home.GetFlyMainBtnObj(GameStartViewModule.ViewState.view_Role);
        home.StartFlyMainBtnObj(GameStartViewModule.ViewState.view_Role);
        EngineLoop.Frames(60);
        bool unlocked = GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Role);
        bool clickable = roleTab.GetComponent<BoxCollider>().enabled;
        string sprite = roleTab.GetComponent<UISprite>().spriteName;
        // Options is asked to unlock, but it must stay locked.
        GameDataModule.UnlockMainBtn(GameStartViewModule.ViewState.view_Options);
        bool optionsUnlocked = GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Options);

        // Both prefs and the bar item are put back for the tests that follow.
        PlayerPrefs.DeleteKey("btn_view_Role");
        PlayerPrefs.DeleteKey("btn_view_Options");
        StartedGame.Child(mainUI, "_role").GetComponent<MainBtnItem>().SetUnlockState(false);
        Assert.False(openedWhileLocked);
        Assert.True(unlocked);
        Assert.True(clickable);
        Assert.Equal("menu bar_Button2", sprite);
        Assert.False(optionsUnlocked);
    }
}
