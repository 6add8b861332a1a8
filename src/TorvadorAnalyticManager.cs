/*
 * Sets up Facebook and GameAnalytics when the object wakes and keeps the object across scenes.
 * Facebook is initialized once, and app activation is reported at startup and on every resume. A
 * GameAnalytics object is created from a prefab only if none exists yet.
 */
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;

public class TorvadorAnalyticManager : MonoBehaviour
{
	private static TorvadorAnalyticManager ms_Instance = null;

	public GameObject gameAnalyticPrefab;

	public static TorvadorAnalyticManager Instance => ms_Instance;

	private void Awake()
	{
		ms_Instance = this;
		Object.DontDestroyOnLoad(base.gameObject);
		InitFB();
		InitGA();
	}

	private void InitFB()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
			return;
		}
		FB.Init(delegate
		{
			FB.ActivateApp();
		});
	}

	private void InitGA()
	{
		if (!Object.FindObjectOfType<GameAnalytics>())
		{
			GameObject gameObject = Object.Instantiate(gameAnalyticPrefab);
			gameObject.name = "GameAnalytics";
			GameAnalytics.Initialize();
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			InitFB();
		}
	}
}
