using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class WrapperTests
{
    [Fact]
    public void RewardedVideoReachesTheViewsAsRewardThenClose()
    {
        GameObject go = new GameObject("TorvadorAdManager");
        TorvadorAdManager ads = go.AddComponent<TorvadorAdManager>();
        ads.bannerAdUnits = new[] { "banner" };
        ads.interstitialAdUnits = new[] { "interstitial" };
        ads.rewardVideoAdUnits = new[] { "reward" };
        for (int i = 0; i < 5; i++) EngineLoop.Frame();

        List<VideoCallBack> results = new List<VideoCallBack>();
        EventDispatcher.EventHandler handler = mValue => results.Add((VideoCallBack)mValue);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, handler);
        Assert.True(IronSourceEvents.Instance.isReadyVideoAd());
        IronSourceEvents.Instance.showVideoAD();
        for (int i = 0; i < 3; i++) EngineLoop.Frame();
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, handler);
        Object.Destroy(go);
        EngineLoop.Frame();

        Assert.Equal(new[] { VideoCallBack.Reward, VideoCallBack.Close }, results);
    }

    [Fact]
    public void PurchaseIsAnsweredUnpaid()
    {
        PurchaseData result = null;
        TorvadorIAPManager.Instance.BuyProductID("com.torvador.taptapboom.3.99", new PurchaseEvent(data => result = data));

        Assert.Equal("com.torvador.taptapboom.3.99", result.ProductID);
        Assert.False(result.Success);
        Assert.Equal(PurchaseFailureReason.PaymentDeclined, result.FailureReason);
    }

    [Fact]
    public void ModulePrefsValuesRoundTripEncrypted()
    {
        ModulePrefs.SetInt("WrapperTests_Int", 1234);
        ModulePrefs.Setfloat("WrapperTests_Float", 2.5f);
        ModulePrefs.SetString("WrapperTests_String", "星星 stars");

        Assert.Equal(1234, ModulePrefs.GetInt("WrapperTests_Int"));
        Assert.Equal(2.5f, ModulePrefs.Getfloat("WrapperTests_Float"));
        Assert.Equal("星星 stars", ModulePrefs.GetString("WrapperTests_String"));
        Assert.NotEqual("1234", PlayerPrefs.GetString("WrapperTests_Int"));
    }
}
