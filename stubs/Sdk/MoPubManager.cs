// Stand-in for the MoPub Unity SDK's MoPubManager: the ad events, raised from its Update one frame
// after the call that causes them, as the SDK's native side calls back later.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubManager : MonoBehaviour
{
    public static event Action<string> OnSdkInitializedEvent;
    public static event Action<string, float> OnAdLoadedEvent;
    /// <summary>
    /// The failure, click and failed-to-play events are declared but never raised here, unlike the
    /// SDK, which raises them when an ad fails to load or play or is tapped.
    /// </summary>
    public static event Action<string, string> OnAdFailedEvent;
    public static event Action<string> OnAdClickedEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string> OnInterstitialShownEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent;
    public static event Action<string> OnRewardedVideoShownEvent;
    public static event Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;

    private static readonly Queue<Action> pending = new Queue<Action>();
    private static MoPubManager instance;

    internal static void EmitSdkInitialized(string adUnitId)
    {
        Later(() => { if (OnSdkInitializedEvent != null) OnSdkInitializedEvent(adUnitId); });
    }

    internal static void EmitAdLoaded(string adUnitId, float height)
    {
        Later(() => { if (OnAdLoadedEvent != null) OnAdLoadedEvent(adUnitId, height); });
    }

    internal static void EmitInterstitialLoaded(string adUnitId)
    {
        Later(() => { if (OnInterstitialLoadedEvent != null) OnInterstitialLoadedEvent(adUnitId); });
    }

    internal static void EmitInterstitialShown(string adUnitId)
    {
        Later(() => { if (OnInterstitialShownEvent != null) OnInterstitialShownEvent(adUnitId); });
    }

    internal static void EmitInterstitialDismissed(string adUnitId)
    {
        Later(() => { if (OnInterstitialDismissedEvent != null) OnInterstitialDismissedEvent(adUnitId); });
    }

    internal static void EmitRewardedVideoLoaded(string adUnitId)
    {
        Later(() => { if (OnRewardedVideoLoadedEvent != null) OnRewardedVideoLoadedEvent(adUnitId); });
    }

    internal static void EmitRewardedVideoShown(string adUnitId)
    {
        Later(() => { if (OnRewardedVideoShownEvent != null) OnRewardedVideoShownEvent(adUnitId); });
    }

    internal static void EmitRewardedVideoReceivedReward(string adUnitId, string label, float amount)
    {
        Later(() => { if (OnRewardedVideoReceivedRewardEvent != null) OnRewardedVideoReceivedRewardEvent(adUnitId, label, amount); });
    }

    internal static void EmitRewardedVideoClosed(string adUnitId)
    {
        Later(() => { if (OnRewardedVideoClosedEvent != null) OnRewardedVideoClosedEvent(adUnitId); });
    }

    private static void Later(Action raise)
    {
        pending.Enqueue(raise);
        if (instance == null)
        {
            GameObject go = new GameObject("MoPubManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MoPubManager>();
        }
    }

    private void Update()
    {
        // Events queued by these handlers wait for the next frame.
        for (int count = pending.Count; count > 0; count--)
        {
            pending.Dequeue()();
        }
    }
}
