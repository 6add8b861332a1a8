// Stand-in for the MoPub Unity SDK's MoPubAndroid: a plain ad service with an ad of every kind ready.
// It is initialised at once, every requested ad loads, a shown rewarded video is watched to its reward
// and closed, a shown interstitial is dismissed; banners are created, shown, hidden and destroyed.
using System.Collections.Generic;
using UnityEngine;

public static class MoPubAndroid
{
    // Banner ad unit -> visible.
    private static readonly Dictionary<string, bool> banners = new Dictionary<string, bool>();

    public static bool IsSdkInitialized { get; private set; }

    public static void InitializeSdk(MoPubBase.SdkConfiguration sdkConfiguration)
    {
        IsSdkInitialized = true;
        MoPubManager.EmitSdkInitialized(sdkConfiguration.AdUnitId);
    }

    public static void LoadBannerPluginsForAdUnits(string[] bannerAdUnitIds)
    {
    }

    public static void LoadInterstitialPluginsForAdUnits(string[] interstitialAdUnitIds)
    {
    }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] rewardedVideoAdUnitIds)
    {
    }

    public static void AddFacebookTestDeviceId(string hashedDeviceId)
    {
    }

    public static void CreateBanner(string adUnitId, MoPubBase.AdPosition position)
    {
        Debug.Log("MoPub banner created: " + adUnitId);
        banners[adUnitId] = true;
        MoPubManager.EmitAdLoaded(adUnitId, 50f);
    }

    public static void DestroyBanner(string adUnitId)
    {
        Debug.Log("MoPub banner destroyed: " + adUnitId);
        banners.Remove(adUnitId);
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        Debug.Log("MoPub banner " + (shouldShow ? "shown: " : "hidden: ") + adUnitId);
        if (banners.ContainsKey(adUnitId))
        {
            banners[adUnitId] = shouldShow;
        }
    }

    public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords)
    {
        MoPubManager.EmitInterstitialLoaded(adUnitId);
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Debug.Log("MoPub interstitial shown: " + adUnitId);
        MoPubManager.EmitInterstitialShown(adUnitId);
        MoPubManager.EmitInterstitialDismissed(adUnitId);
    }

    public static void RequestRewardedVideo(string adUnitId, List<MoPubBase.MediationSetting> mediationSettings, string keywords, string userDataKeywords, double latitude, double longitude, string customerId)
    {
        MoPubManager.EmitRewardedVideoLoaded(adUnitId);
    }

    public static void ShowRewardedVideo(string adUnitId, string customData)
    {
        Debug.Log("MoPub rewarded video shown: " + adUnitId);
        MoPubManager.EmitRewardedVideoShown(adUnitId);
        MoPubManager.EmitRewardedVideoReceivedReward(adUnitId, "reward", 1f);
        MoPubManager.EmitRewardedVideoClosed(adUnitId);
    }
}
