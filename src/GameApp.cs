/*
 * Sets up the game at startup. It registers data modules with the shared data controller, UI view
 * modules with the shared view controller, and the GameState with this state machine. Starup fixes
 * the order: data modules first, then views, then states.
 */
using UnityEngine;

public class GameApp : ZS_StateMachineController
{
    /// <summary>
    /// Empty constructor; nothing is registered until Starup is called.
    /// </summary>
    public GameApp()
    { }

    /// <summary>
    /// Runs the three registration steps in a fixed order; nothing else in this class triggers
    /// them, so modules and the game state exist only after this call.
    /// </summary>
    public void Starup()
    {
        RegisterAllDataModules();
        RegisterAllViewModules();
        RegisterAllState();
    }

    //数据系统模块注册
    private void RegisterAllDataModules()
    {
        // The controller is a shared entity, so modules added here are reachable by any code that
        // fetches it through ZS_Entity.
        ZS_DataSystemController dataController = ZS_Entity<ZS_DataSystemController>.GetEntity();

        // Fifteen data modules are added, each as a fresh instance, in the order of the calls
        // below.
        dataController.AddDataSystem(new GameDataModule());

        dataController.AddDataSystem(new LanguageDataModule());

        dataController.AddDataSystem(new ChestDataModule());

		dataController.AddDataSystem(new BoxDataModule());

        dataController.AddDataSystem(new RoleDataModule());

        dataController.AddDataSystem(new ThemeDataModule());

        dataController.AddDataSystem(new TurntableDataModule());

        dataController.AddDataSystem(new ShopDataModule());

        dataController.AddDataSystem(new RankingDataModule());

        dataController.AddDataSystem(new LadderDataModule());

        dataController.AddDataSystem(new HomepageGiftDataModule());

        dataController.AddDataSystem(new LevelDataModule());

        dataController.AddDataSystem(new PropsDataModule());

        dataController.AddDataSystem(new LevelBoxDataModule());

        dataController.AddDataSystem(new ReadExcelDataModule());



    }

    //逻辑模块注册
    private void RegisterAllViewModules()
    {
        // Every view module goes to the shared view controller with a layout layer; all use
        // VL_NORMAL except WarningViewModule.
        ZS_ViewSystemController viewController = ZS_Entity<ZS_ViewSystemController>.GetEntity();

        viewController.RegisterViewModule(new RespawnViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new ReportViewModule(), ZS_ViewSystemLayout.VL_NORMAL);


        viewController.RegisterViewModule(new PlayViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new GameStartViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new ExitViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new RoleLockViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new SettingViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new ShareViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new ChestViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new OpenBoxViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new RoleViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new TipsUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new PromptViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ThemeUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new TurntableViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ShopViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new LadderViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new RankingViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new BoxWindowUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new TurntableTipsViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        // The only module placed in the VL_FORWARD layer rather than the normal one.
        viewController.RegisterViewModule(new WarningViewModule(), ZS_ViewSystemLayout.VL_FORWARD);

        viewController.RegisterViewModule(new LadderInstantViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new SaleViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new SurprisViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new LevelViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new CustomspassViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new Customspass_2ViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new TutorialViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new LevelBoxViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new ColliderViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new SaleToolsViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        viewController.RegisterViewModule(new CustomspassVideoViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

        // The ttb-prefixed views are registered the same way as the rest, each as a new instance
        // in the normal layer.
        viewController.RegisterViewModule(new ttbHomeUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ttbLevelSelectViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ttbGameResultUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ttbGameContinueUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ttbGamePlayUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

		viewController.RegisterViewModule(new ttbModelDialogUIViewModule(), ZS_ViewSystemLayout.VL_NORMAL);

    }

    //注册模块
    private void RegisterAllState()
    {
        // The only state registered here. CameraController fetches a GameState from the app's
        // state machine under StateNames.GAME to reach the game controller and player.
        StateMachineRegister(new GameState());

    }
}
