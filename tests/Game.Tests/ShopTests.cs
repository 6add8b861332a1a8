using System.Linq;
using UnityEngine;
using Xunit;

// The shop (J24), the homepage sale (J22) and the report's ad board through the game's own views, in the started game.
[Collection("Game")]
public class ShopTests
{
    readonly StartedGame game;

    public ShopTests(StartedGame game)
    {
        this.game = game;
    }

    static GameDataModule GameDM
    {
        get { return ModuleManager.GetGameDataModule(); }
    }

    static ZS_ViewSystemController Views
    {
        get { return ZS_Entity<ZS_ViewSystemController>.GetEntity(); }
    }

    // The shared game may sit in level 1 (a first run's home drops into it): the test shows the home panel
    // as the home's ViewOpen leaves it, and hides it again afterwards.
    static bool homeWasShown;
    static int homeState;

    static void ShowHome()
    {
        homeWasShown = GameLauncher.instance.mainUI.activeSelf;
        homeState = GameDM.MainUIState;
        GameLauncher.instance.mainUI.SetActive(true);
        GameDM.MainUIState = 1;
    }

    static void RestoreHome()
    {
        GameLauncher.instance.mainUI.SetActive(homeWasShown);
        GameDM.MainUIState = homeState;
    }

    // The Store tab opened (unlocked for the test); the item of `container` whose name or price reads `text`.
    static ShopItem OpenShopItem(string container, string text)
    {
        ShowHome();
        GameObject mainUI = GameLauncher.instance.mainUI;
        StartedGame.Child(mainUI, "_store").GetComponent<MainBtnItem>().SetUnlockState(true);
        UICamera.DispatchClick(StartedGame.Child(mainUI, "btn_Store"));
        EngineLoop.Frames(2);
        return StartedGame.Child(GameLauncher.instance.shopUI, container).GetComponentsInChildren<ShopItem>()
            .First(i => (i.nameLabel != null && i.nameLabel.text == text) || i.numPriceLabel.text == text);
    }

    static void CloseShop()
    {
        GameObject mainUI = GameLauncher.instance.mainUI;
        UICamera.DispatchClick(StartedGame.Child(mainUI, "btn_Main"));
        Views.CloseView(ViewNames.ShopUI);
        StartedGame.Child(mainUI, "_store").GetComponent<MainBtnItem>().SetUnlockState(false);
        EngineLoop.Frames(2);
        RestoreHome();
    }

    static void SetDiamonds(int count)
    {
        GameDM.ChangeDiamond(count - GameDM.GetDiamond());
    }

    [Fact]
    public void DiamondItemGrantsItsRewardAndTakesItsCostAndTooFewIsRefused()
    {
        int diamonds = GameDM.GetDiamond(), stars = LocalDatabase.StarCount;
        SetDiamonds(150);
        ShopItem pack = OpenShopItem("Container_Gift", "Starter Pack");
        string price = pack.numPriceLabel.text;

        UICamera.DispatchClick(pack.btn.gameObject);
        int afterBuy = GameDM.GetDiamond(), starsAfterBuy = LocalDatabase.StarCount;
        UICamera.DispatchClick(pack.btn.gameObject);
        int afterRefusal = GameDM.GetDiamond(), starsAfterRefusal = LocalDatabase.StarCount;
        string prompt = game.Label(GameObject.Find("UIPromptUIView(Clone)"), "Label");

        Views.CloseView(ViewNames.PromptUI);
        CloseShop();
        SetDiamonds(diamonds);
        LocalDatabase.StarCount = stars;
        Assert.Equal("100", price);
        Assert.Equal(150 - 100 + 20, afterBuy);
        Assert.Equal(stars + 1000, starsAfterBuy);
        Assert.Equal(70, afterRefusal);
        Assert.Equal(starsAfterBuy, starsAfterRefusal);
        Assert.Equal("Not enough diamonds", prompt);
    }

    [Fact]
    public void RealMoneyItemIsRefusedByTheStoreAndAPaidOneGrantsItsReward()
    {
        int diamonds = GameDM.GetDiamond();
        ShopItem pack = OpenShopItem("Container_Diamond", "$0.99");

        UICamera.DispatchClick(pack.btn.gameObject);
        int afterRefusal = GameDM.GetDiamond();
        var store = Billing.Store;
        Billing.Store = (id, onResult) => onResult(true, UnityEngine.Purchasing.PurchaseFailureReason.PaymentDeclined, "receipt:" + id);
        UICamera.DispatchClick(pack.btn.gameObject);
        Billing.Store = store;
        int afterPaid = GameDM.GetDiamond();

        CloseShop();
        SetDiamonds(diamonds);
        Assert.Equal(diamonds, afterRefusal);
        Assert.Contains(game.Log, l => l.Contains("Purchase failed, ID: com.example.cannon.p099"));
        Assert.Equal(diamonds + 60, afterPaid);
    }

    // The offer's settings come from the config host, which LocalTime asks when it starts (the started
    // game's own LocalTime found no network).
    static HomepageGiftDataModule LoadSale()
    {
        LocalServers.Enabled = true;
        GameObject clock = new GameObject("LocalTime");
        clock.AddComponent<LocalTime>();
        EngineLoop.Frames(3);
        UnityEngine.Object.Destroy(clock);
        LocalServers.Enabled = false;
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
    }

    [Fact]
    public void SalePopsUpOnTheHomeAfterEightBoardsAndItsBuyIsRefused()
    {
        HomepageGiftDataModule sale = LoadSale();
        int boards = GameDM.tempBoardCount, diamonds = GameDM.GetDiamond();
        ShowHome();

        // What the home's ViewOpen asks each time it is shown.
        GameDM.tempBoardCount = 7;
        sale.CheckHomepageGameTimes();
        EngineLoop.Frames(2);
        bool openAtSeven = Views.IsOpened(ViewNames.SaleViewModule);
        GameDM.tempBoardCount = 8;
        sale.CheckHomepageGameTimes();
        EngineLoop.Frames(2);
        bool openAtEight = Views.IsOpened(ViewNames.SaleViewModule);
        GameObject view = GameObject.Find("UISaleUIView(Clone)");
        bool artwork = view.transform.Find("A_" + sale.showID).gameObject.activeSelf;
        string price = game.Label(view, "btn_Sale_Buy_Price"), countdown = game.Label(view, "Sale_CountDown_Time");
        UICamera.DispatchClick(view.transform.Find("btn_Sale_Buy").gameObject);
        int afterBuy = GameDM.GetDiamond();
        bool stillOpen = Views.IsOpened(ViewNames.SaleViewModule);

        Views.CloseView(ViewNames.SaleViewModule);
        RestoreHome();
        GameDM.tempBoardCount = boards;
        Assert.False(openAtSeven);
        Assert.True(openAtEight);
        Assert.True(artwork);
        Assert.Equal(sale.showID == 31 ? "$4.99" : "$0.99", price);
        Assert.Equal(diamonds, afterBuy);
        Assert.True(stillOpen);
        Assert.InRange(System.TimeSpan.Parse(countdown).TotalSeconds, 7190, 7200); // the config host gives two hours
    }

    // Each home open asks again while the sale has not popped up (the started game sits in level 1, so it
    // does not): the two hours count down from the first ask on.
    [Fact]
    public void SaleCountdownRunsOnAcrossHomeOpensBeforeItPopsUp()
    {
        HomepageGiftDataModule sale = LoadSale();
        int boards = GameDM.tempBoardCount;
        GameDM.tempBoardCount = 8;
        sale.CheckHomepageGameTimes();
        EngineLoop.Frames(240);
        sale.CheckHomepageGameTimes();
        EngineLoop.Frames(240);
        sale.CheckHomepageGameTimes();
        int left = sale.leftTime;
        bool opened = Views.IsOpened(ViewNames.SaleViewModule);

        GameDM.tempBoardCount = boards;
        Assert.False(opened);
        Assert.InRange(left, 7190, 7194); // eight seconds of frames off the config host's two hours
    }

    // Under SkinChange the report's star video is followed by an ad-board offer (ReportViewModule.SwitchTips).
    [Fact]
    public void TheReportsAdBoardShowsItsPriceAndItsBuyIsRefused()
    {
        UISystemType ui = GameLauncher.instance.gameUISystem;
        GameLauncher.instance.gameUISystem = UISystemType.SkinChange;
        Views.OpenView(ViewNames.REPORT_VIEW);
        GameObject report = GameObject.Find("scoreUI");
        UICamera.DispatchClick(StartedGame.Child(report, "Btn_RewarGold"));
        EngineLoop.Frames(60);
        int diamonds = GameDM.GetDiamond(), stars = LocalDatabase.StarCount;
        int n = Enumerable.Range(1, 7).First(i => StartedGame.Child(report, "group_Empty_" + i).activeSelf);
        string price = game.Label(report, "group_Empty_" + n + "_Btn_1_Price");
        int logged = game.Log.Count;
        UICamera.DispatchClick(StartedGame.Child(report, "group_Empty_" + n + "_Btn_1"));
        EngineLoop.Frame();
        bool offered = StartedGame.Child(report, "group_Empty_" + n + "_Btn_1").activeInHierarchy;

        Views.CloseView(ViewNames.REPORT_VIEW);
        GameLauncher.instance.gameUISystem = ui;
        Assert.Equal(new[] { "$1.99", "$0.99", "$4.99", "$2.99", "$4.99", "$4.99", "$0.99" }[n - 1], price); // ADBoard -> Shop_Config -> Shop_Point
        Assert.Contains(game.Log.Skip(logged), l => l.StartsWith("Log: Purchase failed, ID: com.example.cannon.p"));
        Assert.True(offered);
        Assert.Equal(diamonds, GameDM.GetDiamond());
        Assert.Equal(stars, LocalDatabase.StarCount);
    }
}
