/*
 * Configures the ad manager with one unit per ad kind, gives it frames to load, then asks for a
 * rewarded video and an interstitial whose answers only arrive during later engine frames.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.Frame();
    }

    [Fact]
    public void RewardedVideoPaysAndInterstitialIsDismissed()
    {
        GameObject go = new GameObject("TorvadorAdManager");
        TorvadorAdManager ads = go.AddComponent<TorvadorAdManager>();
        ads.bannerAdUnits = new[] { "banner" };
        ads.interstitialAdUnits = new[] { "interstitial" };
        ads.rewardVideoAdUnits = new[] { "reward" };
        // Five frames let the manager load its units before anything is shown.
        Frames(5);

        bool? rewarded = null;
        bool dismissed = false;
        TorvadorAdManager.Instance.ShowRewardVideoAd(watched => rewarded = watched);
        TorvadorAdManager.Instance.ShowInterstitialAd(() => dismissed = true);
        Assert.False(dismissed); // a loaded ad answers later, from the SDK's callbacks
        Frames(3);
        // Destroying the manager and running one more frame lets it deliver its pending answers
        // before the asserts.
        Object.Destroy(go);
        EngineLoop.Frame();

        Assert.True(rewarded);
        Assert.True(dismissed);
    }
}
