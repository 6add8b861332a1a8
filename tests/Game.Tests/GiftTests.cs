using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A chest opened and its items shown (J31), and the stars of the result screen's video (J34) kept, in the
// started game.
[Collection("Game")]
public class GiftTests
{
    readonly StartedGame game;

    public GiftTests(StartedGame game)
    {
        this.game = game;
    }

    [Fact]
    public void AnOpenedChestCreditsEachItemItShows()
    {
        int stars = LocalDatabase.StarCount;
        int diamonds = ModuleManager.GetGameDataModule().GetDiamond();
        int logged = game.Log.Count;

        ViewTools.OpenBoxView(true, 2); // as the ladder's instant promotion opens its chest
        List<BoxReward> rewards = new List<BoxReward>(OpenBoxViewModule.rewards);
        GameObject view = GameLauncher.instance.m_uiRoot.transform.Find("UIOpenBoxUIView(Clone)").gameObject;
        EngineLoop.Frames(60);
        List<string> shown = new List<string>();
        for (int i = 0; i < 10 && view.activeSelf; i++)
        {
            shown.Add(StartedGame.Child(view, "Detail").activeSelf ? StartedGame.Child(view, "icon").GetComponent<UISprite>().spriteName : "");
            UICamera.DispatchClick(StartedGame.Child(view, "ScreenButton"));
            EngineLoop.Frames(60);
        }
        int starItem = rewards.Where(r => r.itemID == 1).Sum(r => r.num);
        int diamondItem = rewards.Where(r => r.itemID == 2).Sum(r => r.num);
        int gotStars = LocalDatabase.StarCount - stars;
        int gotDiamonds = ModuleManager.GetGameDataModule().GetDiamond() - diamonds;
        LocalDatabase.StarCount = stars;
        ModuleManager.GetGameDataModule().ChangeDiamond(-gotDiamonds);

        Assert.False(view.activeSelf);
        Assert.True(rewards.Count >= 2);
        Assert.Equal("star2", shown[0]);
        Assert.Equal(starItem, gotStars);
        Assert.Equal(diamondItem, gotDiamonds);
        Assert.InRange(starItem, 40, 60); // Box_Sheet1 row 2: starMin..starMax
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheResultVideosTwoHundredStarsAreKept()
    {
        int stars = LocalDatabase.StarCount;

        ViewTools.DoConsumption(200, CurrencyType.star); // what the result screen's video pays (YieldDoVideoReward)
        int kept = PlayerPrefs.GetInt("__Prefkey__StarCount");
        LocalDatabase.StarCount = stars;

        Assert.Equal(stars + 200, kept);
    }
}
