/*
 * Drives the role page of the shared started game through clicks and reads back role data, saved
 * prefs and labels. Each test records what it will change, acts through OpenRoles and Click, and
 * copies its results into locals. It then undoes its changes (pieces, star, skill level,
 * selection, prefs, stars) and closes the page before any assertion runs, so a failing assert does
 * not leave the shared game changed for the other tests in the collection.
 */
using UnityEngine;
using Xunit;

// The role page (J26) in the started game: unlock from pieces and
// Fight, star-up from pieces, a normal skill's level paid in stars.
[Collection("Game")]
public class RoleTests
{
    readonly StartedGame game;

    public RoleTests(StartedGame game)
    {
        this.game = game;
    }

    /// <summary>
    /// The object is found by name anywhere under the role UI, inactive children included. The two
    /// frames that follow let the click's handlers take effect before the caller reads state.
    /// </summary>
    static void Click(string name)
    {
        UICamera.DispatchClick(StartedGame.Child(GameLauncher.instance.roleUI, name));
        EngineLoop.Frames(2);
    }

    // Opens the role page as the home's Role tab does (OnClick_Role; the started game plays level 1, so
    // the home is shown for the test) and selects the role at list index i (role ID i + 1).
    static RoleDataElement OpenRoles(int i)
    {
        // The view module calls fill the list and the selection before the grid child is clicked.
        // The role is then looked up by ID from the role data module, so the caller holds the same
        // element the page changed. For example, OpenRoles(1) clicks the grid's second child and
        // returns role 2.
        var views = ZS_Entity<ZS_ViewSystemController>.GetEntity();
        GameLauncher.instance.mainUI.SetActive(true);
        views.OpenView(ViewNames.Role);
        views.GetViewModule<RoleViewModule>(ViewNames.Role).DeployItemInfo();
        views.GetViewModule<RoleViewModule>(ViewNames.Role).OnSelectRole();
        EngineLoop.Frames(3);
        UICamera.DispatchClick(StartedGame.Child(GameLauncher.instance.roleUI, "UIGrid_Role").transform.GetChild(i).gameObject);
        EngineLoop.Frames(2);
        return ModuleManager.GetRoleDataModule().GetRoleAsID(i + 1);
    }

    static void CloseRoles()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.Role);
        GameLauncher.instance.mainUI.SetActive(false);
        EngineLoop.Frames(2);
    }

    [Fact]
    public void UnlockTakesThePiecesAndFightSelectsTheRole()
    {
        int stars = LocalDatabase.StarCount;
        // Ten pieces are given before the page opens, so the unlock click has pieces to spend; the
        // test expects all of them to be taken.
        ModuleManager.GetRoleDataModule().GetRoleAsID(2).SetPieceNum(10);
        RoleDataElement role = OpenRoles(1);
        Click("btn_Unlock");
        // The results are read here, before cleanup, because cleanup relocks the role and resets
        // the selection.
        bool unlocked = role.IsUnLock;
        int pieces = role.PieceNum;
        bool fightShown = StartedGame.Child(GameLauncher.instance.roleUI, "btn_Fight").activeInHierarchy;
        Click("btn_Fight");
        int selected = ModuleManager.GetRoleDataModule().RoleSelectedID;
        int lastPlayed = PlayerPrefs.GetInt("LastPlayRoleId");

        // Cleanup puts the selection back on role 1, locks role 2 again in memory and drops the
        // saved unlock key.
        ModuleManager.GetRoleDataModule().SetRoleSelectedID(1);
        role.SetIsUnLock(false);
        PlayerPrefs.DeleteKey("RoleUnlockIds");
        // Puts back the star count recorded before the unlock, using the same event the skill test
        // uses to set stars.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(21, stars));
        CloseRoles();
        Assert.True(unlocked);
        Assert.Equal(0, pieces);
        Assert.True(fightShown);
        Assert.Equal(2, selected);
        Assert.Equal(2, lastPlayed);
    }

    [Fact]
    public void LevelUpIsRefusedWithTooFewPiecesAndSpendsThemForAStar()
    {
        // Nine pieces is expected to be too few for a star. With 12 pieces, 10 are spent, which
        // leaves 2; the label then shows those 2 against the next star's 20 as "2/20".
        ModuleManager.GetRoleDataModule().GetRoleAsID(1).SetPieceNum(9);
        RoleDataElement role = OpenRoles(0);
        Click("btn_LevelUp");
        int starRefused = role.attr_Star;
        role.SetPieceNum(12);
        // Reopening the page makes it read the new piece count before the second click.
        OpenRoles(0);
        Click("btn_LevelUp");
        int star = role.attr_Star;
        int pieces = role.PieceNum;
        int kept = PlayerPrefs.GetInt("Prefs_RoleAttr_Star_1");
        EngineLoop.Frames(60);
        string shown = game.Label(GameLauncher.instance.roleUI, "lbl_Piece");

        role.SetPieceNum(0);
        PlayerPrefs.DeleteKey("Prefs_RoleAttr_Star_1");
        // Cleanup resets the star both in prefs and in memory. DeployStar is non-public, so it is
        // called through reflection to make the role act on the reset star.
        role.attr_Star = 1;
        typeof(RoleDataElement).GetMethod("DeployStar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(role, null);
        CloseRoles();
        Assert.Equal(1, starRefused);
        Assert.Equal(2, star);
        Assert.Equal(2, pieces);
        Assert.Equal(2, kept);
        Assert.Equal("2/20", shown);
    }

    [Fact]
    public void ASkillLevelIsPaidInStarsAndRefusedWithoutThem()
    {
        int stars = LocalDatabase.StarCount;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(21, 200)); // exactly the level's cost
        RoleDataElement role = OpenRoles(0);
        // This opens the second normal skill's panel. With stars exactly equal to the cost, the up
        // button is expected to be enabled.
        Click("btn_NormalSkill_2");
        bool affordable = StartedGame.Child(GameLauncher.instance.roleUI, "btn_UpNormalSkill").GetComponent<UIButton>().isEnabled;
        Click("btn_UpNormalSkill");
        int level = role.attr_SkillNormal_2;
        // Stars were set to 200, so the amount paid is 200 minus what is left; the test expects
        // all 200 to be spent, which leaves 0.
        int paid = 200 - LocalDatabase.StarCount;
        // Reopening the panel at level 2 with no stars left should keep the level at 2 and disable
        // the up button.
        Click("btn_NormalSkill_2");
        int levelAtCap = role.attr_SkillNormal_2;
        bool upEnabled = StartedGame.Child(GameLauncher.instance.roleUI, "btn_UpNormalSkill").GetComponent<UIButton>().isEnabled;

        // The skill level lives both in a pref and in the field, so both are reset.
        PlayerPrefs.DeleteKey("Prefs_RoleAttr_SkillNormal_1_2");
        role.attr_SkillNormal_2 = 1;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(21, stars));
        // The skill panel is closed before the role page.
        Click("btn_CloseUpNormalSkill");
        CloseRoles();
        Assert.True(affordable);
        Assert.Equal(2, level);
        Assert.Equal(200, paid);
        Assert.Equal(2, levelAtCap);
        Assert.False(upEnabled);
    }
}
