/*
 * Drives MoPub banner, interstitial and rewarded video ads on Android from ad unit lists set in
 * the inspector. Start checks that each list has at least one unit, subscribes handlers to
 * MoPubManager events and initializes the SDK; OnDestroy unsubscribes them under the same check.
 * When the SDK reports it is ready, a rewarded video is requested and, unless LocalDatabase says
 * ads are blocked, a banner is created and an interstitial is requested. Load callbacks store the
 * ready unit ID, the Show methods play it and report to the caller's callback, and each dismissal
 * or close requests the next ad from a randomly picked unit.
 */
using System;
using System.Collections;
using UnityEngine;

public class TorvadorAdManager : MonoBehaviour
{
	[Tooltip("是否输出日志")]
	public bool enableLog;

	[Header("MoPub")]
	public string[] bannerAdUnits;

	public string[] interstitialAdUnits;

	public string[] rewardVideoAdUnits;

	public string facebookTestDeviceId;

	/// <summary>
	/// Set in Start; OnDestroy removes the handlers only when this is true, matching the case in
	/// which they were added.
	/// </summary>
	private bool m_CheckDataPassed;

	/// <summary>
	/// Set when the SDK reports initialization.
	/// </summary>
	private bool m_AdSDKInitialized;

	private int m_CurrentBannerAdIndex;

	/// <summary>
	/// Stops CreateBannerAd from creating another banner; cleared when a banner load fails.
	/// </summary>
	private bool m_IsBannerAdShown;

	/// <summary>
	/// Unit ID of the current banner, or null when none exists; SetBannerVisible and
	/// TryDestroyMoPubBanner act only when it is set.
	/// </summary>
	private string m_BannerAdID;

	private int m_CurrentInterstitialAdIndex;

	private bool m_IsInterstitialAdShown;

	/// <summary>
	/// Unit ID of a loaded interstitial ready to show; set to null when a new request starts and
	/// set again only when a load succeeds.
	/// </summary>
	private string m_InterstitialAdID;

	/// <summary>
	/// Unit most recently requested, kept so that after a failed load the next show attempt can
	/// request the same unit again.
	/// </summary>
	private string m_PreloadInterstitialAdID;

	/// <summary>
	/// Set on a load failure; cleared on a successful load or once the retry request is issued.
	/// </summary>
	private bool m_InterstitialAdLoadFailed;

	/// <summary>
	/// When set, called with true and null once an interstitial is shown, and with false and the
	/// reason when a load fails.
	/// </summary>
	private Action<bool, string> m_OnInterstitialAdShown;

	private Action m_OnInterstitialAdDismissed;

	private int m_CurrentRewardVideoAdIndex;

	private bool m_IsRewardVideoAdShown;

	/// <summary>
	/// Reset at the start of each show and set by the reward event; passed to the dismissal
	/// callback so the caller can tell whether a reward was earned.
	/// </summary>
	private bool m_RewardVideoAdReceiveReward;

	private string m_RewardVideoAdID;

	private string m_PreloadRewardVideoAdID;

	private bool m_RewardVideoAdLoadFailed;

	private Action<bool, string> m_OnRewardVideoAdShown;

	private Action<bool> m_OnRewardVideoAdDismissed;

	private static TorvadorAdManager ms_Instance = null;

	/// <summary>
	/// Refers to the instance whose Awake ran last; null before any Awake.
	/// </summary>
	public static TorvadorAdManager Instance => ms_Instance;

	public void SetBannerVisible(bool visible)
	{
		if (!string.IsNullOrEmpty(m_BannerAdID))
		{
			MoPubAndroid.ShowBanner(m_BannerAdID, visible);
		}
	}

	/// <summary>
	/// Returns without calling the callback before SDK initialization or while the flag is set.
	/// With a loaded ad, the callback runs later from OnInterstitialAdDismissed. With none, it runs
	/// at once and, if the last load failed, that same unit is requested again.
	/// </summary>
	public void ShowInterstitialAd(Action onInterstitialAdDismissed)
	{
		if (!MoPubAndroid.IsSdkInitialized || m_IsInterstitialAdShown)
		{
			return;
		}
		OutputLog("ShowInterstitialAd");
		m_IsInterstitialAdShown = true;
		m_OnInterstitialAdDismissed = onInterstitialAdDismissed;
		if (!string.IsNullOrEmpty(m_InterstitialAdID))
		{
			MoPubAndroid.ShowInterstitialAd(m_InterstitialAdID);
		}
		else
		{
			OutputLog("No InterstitialAd");
			if (m_OnInterstitialAdDismissed != null)
			{
				m_OnInterstitialAdDismissed();
			}
			if (m_InterstitialAdLoadFailed)
			{
				RequestNextInterstitialAd(m_PreloadInterstitialAdID);
				m_InterstitialAdLoadFailed = false;
			}
		}
		// The flag is cleared when this method returns, so it only blocks re-entry during the call
		// itself, not while the ad is on screen.
		m_IsInterstitialAdShown = false;
	}

	/// <summary>
	/// Works like ShowInterstitialAd; when no video is loaded, the callback receives false at once
	/// because no reward can have been earned.
	/// </summary>
	public void ShowRewardVideoAd(Action<bool> onRewardVideoAdDismissed)
	{
		if (!MoPubAndroid.IsSdkInitialized || m_IsRewardVideoAdShown)
		{
			return;
		}
		OutputLog("ShowRewardVideoAd");
		m_IsRewardVideoAdShown = true;
		m_RewardVideoAdReceiveReward = false;
		m_OnRewardVideoAdDismissed = onRewardVideoAdDismissed;
		if (!string.IsNullOrEmpty(m_RewardVideoAdID))
		{
			MoPubAndroid.ShowRewardedVideo(m_RewardVideoAdID, null);
		}
		else
		{
			OutputLog("No RewardedVideo");
			if (m_OnRewardVideoAdDismissed != null)
			{
				m_OnRewardVideoAdDismissed(false);
			}
			if (m_RewardVideoAdLoadFailed)
			{
				RequestNextRewardVideoAd(m_PreloadRewardVideoAdID);
				m_RewardVideoAdLoadFailed = false;
			}
		}
		m_IsRewardVideoAdShown = false;
	}

	/// <summary>
	/// Keeps this object across scene loads; a later instance's Awake would replace the static
	/// reference.
	/// </summary>
	private void Awake()
	{
		ms_Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	/// <summary>
	/// Handlers are attached before InitializeMoPubSDK, so OnAdSDKInitialized is already subscribed
	/// when initialization reports back.
	/// </summary>
	private void Start()
	{
		m_CheckDataPassed = CheckData();
		if (!m_CheckDataPassed)
		{
			return;
		}
		InitializeData();
		MoPubManager.OnSdkInitializedEvent += OnAdSDKInitialized;
		MoPubManager.OnAdLoadedEvent += OnBannerAdLoadSucceed;
		MoPubManager.OnAdFailedEvent += OnBannerAdLoadFailed;
		MoPubManager.OnAdClickedEvent += OnBannerAdClicked;
		MoPubManager.OnInterstitialLoadedEvent += OnInterstitialAdLoadSucceed;
		MoPubManager.OnInterstitialFailedEvent += OnInterstitialAdLoadFailed;
		MoPubManager.OnInterstitialShownEvent += OnInterstitialAdShown;
		MoPubManager.OnInterstitialDismissedEvent += OnInterstitialAdDismissed;
		MoPubManager.OnRewardedVideoLoadedEvent += OnRewardVideoAdLoadSucceed;
		MoPubManager.OnRewardedVideoFailedEvent += OnRewardVideoAdLoadFailed;
		MoPubManager.OnRewardedVideoShownEvent += OnRewardVideoAdShown;
		MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardVideoAdPlayFailed;
		MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardVideoAdReceivedReward;
		MoPubManager.OnRewardedVideoClosedEvent += OnRewardVideoAdClosed;
		InitializeMoPubSDK();
	}

	private void OnDestroy()
	{
		if (!m_CheckDataPassed)
		{
			return;
		}
		MoPubManager.OnSdkInitializedEvent -= OnAdSDKInitialized;
		MoPubManager.OnAdLoadedEvent -= OnBannerAdLoadSucceed;
		MoPubManager.OnAdFailedEvent -= OnBannerAdLoadFailed;
		MoPubManager.OnAdClickedEvent -= OnBannerAdClicked;
		MoPubManager.OnInterstitialLoadedEvent -= OnInterstitialAdLoadSucceed;
		MoPubManager.OnInterstitialFailedEvent -= OnInterstitialAdLoadFailed;
		MoPubManager.OnInterstitialShownEvent -= OnInterstitialAdShown;
		MoPubManager.OnInterstitialDismissedEvent -= OnInterstitialAdDismissed;
		MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardVideoAdLoadSucceed;
		MoPubManager.OnRewardedVideoFailedEvent -= OnRewardVideoAdLoadFailed;
		MoPubManager.OnRewardedVideoShownEvent -= OnRewardVideoAdShown;
		MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardVideoAdPlayFailed;
		MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardVideoAdReceivedReward;
		MoPubManager.OnRewardedVideoClosedEvent -= OnRewardVideoAdClosed;
	}

	/// <summary>
	/// Each list needs at least one unit because later code indexes into it with a random index and
	/// reads bannerAdUnits[0]; with an empty array Random.Range(0, 0) returns 0 and that index
	/// throws.
	/// </summary>
	private bool CheckData()
	{
		if (bannerAdUnits.Length == 0)
		{
			Debug.LogError("Can not found any bannerAdUnits! Please add one at least!");
			return false;
		}
		if (interstitialAdUnits.Length == 0)
		{
			Debug.LogError("Can not found any interstitialAdUnits! Please add one at least!");
			return false;
		}
		if (rewardVideoAdUnits.Length == 0)
		{
			Debug.LogError("Can not found any rewardedVideoAdUnits! Please add one at least!");
			return false;
		}
		return true;
	}

	private void InitializeData()
	{
	}

	/// <summary>
	/// Uses the first banner unit to initialize the SDK, sets up AdMob and Facebook as bidders and
	/// networks, and passes an npa setting to AdMob. It then loads the plugins for every configured
	/// unit of each ad type. A Facebook test device is registered only when an ID is set.
	/// </summary>
	private void InitializeMoPubSDK()
	{
		MoPubBase.SdkConfiguration sdkConfiguration = new MoPubBase.SdkConfiguration();
		sdkConfiguration.AdUnitId = bannerAdUnits[0];
		sdkConfiguration.AdvancedBidders = new MoPubBase.AdvancedBidder[2]
		{
			MoPubBase.AdvancedBidder.AdMob,
			MoPubBase.AdvancedBidder.Facebook
		};
		sdkConfiguration.NetworksToInit = new MoPubBase.RewardedNetwork[2]
		{
			MoPubBase.RewardedNetwork.AdMob,
			MoPubBase.RewardedNetwork.Facebook
		};
		sdkConfiguration.MediationSettings = new MoPubBase.MediationSetting[1]
		{
			new MoPubBase.MediationSetting.AdMob
			{
				{
					"npa",
					"1"
				}
			}
		};
		MoPubAndroid.InitializeSdk(sdkConfiguration);
		MoPubAndroid.LoadBannerPluginsForAdUnits(bannerAdUnits);
		MoPubAndroid.LoadInterstitialPluginsForAdUnits(interstitialAdUnits);
		MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(rewardVideoAdUnits);
		if (!string.IsNullOrEmpty(facebookTestDeviceId))
		{
			MoPubAndroid.AddFacebookTestDeviceId(facebookTestDeviceId);
		}
	}

	/// <summary>
	/// Destroys any earlier banner before creating one at the bottom center from a random unit;
	/// with 3 units, Random.Range(0, 3) gives index 0, 1 or 2.
	/// </summary>
	private void CreateBannerAd()
	{
		if (MoPubAndroid.IsSdkInitialized && !m_IsBannerAdShown)
		{
			TryDestroyMoPubBanner();
			m_IsBannerAdShown = true;
			m_BannerAdID = bannerAdUnits[UnityEngine.Random.Range(0, bannerAdUnits.Length)];
			MoPubAndroid.CreateBanner(m_BannerAdID, MoPubBase.AdPosition.BottomCenter);
		}
	}

	private void TryDestroyMoPubBanner()
	{
		if (!string.IsNullOrEmpty(m_BannerAdID))
		{
			MoPubAndroid.DestroyBanner(m_BannerAdID);
			m_BannerAdID = null;
		}
	}

	/// <summary>
	/// Clearing the ready ID makes the Show path treat the interstitial as unavailable until the
	/// new load succeeds. A random unit is picked but replaced by adID when one is given, so a
	/// retry reuses the unit that failed.
	/// </summary>
	private void RequestNextInterstitialAd(string adID = null)
	{
		m_InterstitialAdID = null;
		m_PreloadInterstitialAdID = interstitialAdUnits[UnityEngine.Random.Range(0, interstitialAdUnits.Length)];
		m_PreloadInterstitialAdID = ((adID != null) ? adID : m_PreloadInterstitialAdID);
		OutputLog("RequestNextInterstitialAd: " + m_PreloadInterstitialAdID);
		StartCoroutine(Co_RequestInterstitialAd(m_PreloadInterstitialAdID));
	}

	/// <summary>
	/// Sends the request with empty keyword strings; the coroutine ends in the same frame.
	/// </summary>
	private IEnumerator Co_RequestInterstitialAd(string interstitialAdId)
	{
		MoPubAndroid.RequestInterstitialAd(interstitialAdId, string.Empty, string.Empty);
		yield break;
	}

	private void RequestNextRewardVideoAd(string adID = null)
	{
		m_RewardVideoAdID = null;
		m_PreloadRewardVideoAdID = rewardVideoAdUnits[UnityEngine.Random.Range(0, rewardVideoAdUnits.Length)];
		m_PreloadRewardVideoAdID = ((adID != null) ? adID : m_PreloadRewardVideoAdID);
		OutputLog("RequestNextRewardedVideoAd: " + m_PreloadRewardVideoAdID);
		StartCoroutine(Co_RequestRewardedVideoAd(m_PreloadRewardVideoAdID));
	}

	private IEnumerator Co_RequestRewardedVideoAd(string rewardedVideoAdId)
	{
		MoPubAndroid.RequestRewardedVideo(rewardedVideoAdId, null, null, null, 99999d, 99999d, null);
		yield break;
	}

	/// <summary>
	/// Rewarded videos are requested even when ads are blocked; the banner and interstitial are set
	/// up only when they are not.
	/// </summary>
	private void OnAdSDKInitialized(string result)
	{
		OutputLog(string.Format("AdSDK has initialized: {0}", result));
		m_AdSDKInitialized = true;
		RequestNextRewardVideoAd();
		if (!LocalDatabase.IsAdBlocked)
		{
			CreateBannerAd();
			RequestNextInterstitialAd();
		}
	}

	/// <summary>
	/// A freshly loaded banner is hidden and stays hidden until SetBannerVisible(true) is called.
	/// </summary>
	private void OnBannerAdLoadSucceed(string bannerAdID, float height)
	{
		OutputLog(string.Format("BannerAd load succeed, ID: {0}, banner height: {1}", bannerAdID, height));
		SetBannerVisible(visible: false);
	}

	private void OnBannerAdLoadFailed(string bannerAdID, string reason)
	{
		OutputLog(string.Format("BannerAd load failed, ID: {0}, failed reason: {1}", bannerAdID, reason));
		// Clearing the flag lets a later CreateBannerAd call try again; m_BannerAdID still holds
		// the failed unit, which that call destroys first.
		m_IsBannerAdShown = false;
	}

	private void OnBannerAdClicked(string bannerAdID)
	{
		OutputLog(string.Format("BannerAd is clicked, ID: {0}", bannerAdID));
	}

	private void OnInterstitialAdLoadSucceed(string interstitialAdID)
	{
		OutputLog(string.Format("InterstitialAd load succeed, ID: {0}", interstitialAdID));
		m_InterstitialAdID = interstitialAdID;
		m_InterstitialAdLoadFailed = false;
	}

	/// <summary>
	/// Marks the failure so the next ShowInterstitialAd call requests the same unit again instead
	/// of leaving no ad pending.
	/// </summary>
	private void OnInterstitialAdLoadFailed(string interstitialAdID, string reason)
	{
		OutputLog(string.Format("InterstitialAd load failed, ID: {0}, failed reason: {1}", interstitialAdID, reason));
		if (m_OnInterstitialAdShown != null)
		{
			m_OnInterstitialAdShown(arg1: false, reason);
		}
		m_IsInterstitialAdShown = false;
		m_InterstitialAdLoadFailed = true;
	}

	private void OnInterstitialAdShown(string interstitialAdID)
	{
		OutputLog(string.Format("InterstitialAd is shown, ID: {0}", interstitialAdID));
		if (m_OnInterstitialAdShown != null)
		{
			m_OnInterstitialAdShown(arg1: true, null);
		}
	}

	/// <summary>
	/// Reports the dismissal to the caller, then starts loading the next interstitial right away so
	/// one can be ready for the following show.
	/// </summary>
	private void OnInterstitialAdDismissed(string interstitialAdID)
	{
		OutputLog(string.Format("InterstitialAd dismissed, ID: {0}", interstitialAdID));
		if (m_OnInterstitialAdDismissed != null)
		{
			m_OnInterstitialAdDismissed();
		}
		m_IsInterstitialAdShown = false;
		RequestNextInterstitialAd();
	}

	private void OnRewardVideoAdLoadSucceed(string rewardVideoAdID)
	{
		OutputLog(string.Format("RewardVideoAd load succeed, ID: {0}", rewardVideoAdID));
		m_RewardVideoAdID = rewardVideoAdID;
		m_RewardVideoAdLoadFailed = false;
	}

	/// <summary>
	/// Marks the failure so the next ShowRewardVideoAd call requests the same unit again.
	/// </summary>
	private void OnRewardVideoAdLoadFailed(string rewardVideoAdID, string reason)
	{
		OutputLog(string.Format("RewardVideoAd load failed, ID: {0}, failed reason: {1}", rewardVideoAdID, reason));
		if (m_OnRewardVideoAdShown != null)
		{
			m_OnRewardVideoAdShown(arg1: false, reason);
		}
		m_IsRewardVideoAdShown = false;
		m_RewardVideoAdLoadFailed = true;
	}

	private void OnRewardVideoAdShown(string rewardVideoAdID)
	{
		OutputLog(string.Format("RewardVideoAd is shown, ID: {0}", rewardVideoAdID));
		if (m_OnRewardVideoAdShown != null)
		{
			m_OnRewardVideoAdShown(arg1: true, null);
		}
	}

	/// <summary>
	/// Reports whether a reward was earned so far and clears the showing flag. Unlike a close, it
	/// requests no new video.
	/// </summary>
	private void OnRewardVideoAdPlayFailed(string rewardVideoAdID, string reason)
	{
		OutputLog(string.Format("RewardVideoAd play falied, ID: {0}, reason: {1}", rewardVideoAdID, reason));
		if (m_OnRewardVideoAdDismissed != null)
		{
			m_OnRewardVideoAdDismissed(m_RewardVideoAdReceiveReward);
		}
		m_IsRewardVideoAdShown = false;
	}

	/// <summary>
	/// Only records the reward; the caller learns of it when the video closes or fails to play.
	/// </summary>
	private void OnRewardVideoAdReceivedReward(string rewardVideoAdID, string rewardID, float rewardCount)
	{
		m_RewardVideoAdReceiveReward = true;
		OutputLog(string.Format("RewardVideoAd received reward, ID: {0}, reward ID: {1}, reward count: {2}", rewardVideoAdID, rewardID, rewardCount));
	}

	/// <summary>
	/// Passes the reward result to the caller, then requests the next video.
	/// </summary>
	private void OnRewardVideoAdClosed(string rewardVideoAdID)
	{
		OutputLog(string.Format("RewardVideoAd is closed, ID: {0}", rewardVideoAdID));
		if (m_OnRewardVideoAdDismissed != null)
		{
			m_OnRewardVideoAdDismissed(m_RewardVideoAdReceiveReward);
		}
		m_IsRewardVideoAdShown = false;
		RequestNextRewardVideoAd();
	}

	/// <summary>
	/// Writes the message, prefixed with the UTC time in yyyyMMdd-HH:mm:ss form, only when
	/// enableLog is set.
	/// </summary>
	private void OutputLog(string log)
	{
		if (enableLog)
		{
			Debug.Log($"{DateTime.UtcNow.ToString("yyyyMMdd-HH:mm:ss")} ->: {log}");
		}
	}
}
