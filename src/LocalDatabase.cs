/*
 * Wraps PlayerPrefs in static typed properties for the game's persisted flags, star count and
 * level event tags. Each getter reads a fixed key and each setter writes that key back. Flags are
 * stored as ints and only 1 reads as true, so a key that was never written reads as false.
 * DeleteAll clears every PlayerPrefs key, not only the ones used here.
 */
using UnityEngine;

public class LocalDatabase
{
	/// <summary>
	/// The properties below repeat these key literals instead of using the constants, so a changed
	/// key must be changed in both places.
	/// </summary>
	private class PrefKeys
	{
		public const string IS_FIRST_TIME_RUN_GAME = "__Prefkey__IsFirstTimeRunGame";

		public const string IS_AD_BLOCKED = "__Prefkey__IsAdBlocked";

		public const string IS_MUSIC_ENABLE = "__Prefkey__IsMusicEnable";

		public const string IS_SOUND_ENABLE = "__Prefkey__IsSoundEnable";

		public const string STAR_COUNT = "__Prefkey__StarCount";

		public const string START_50_LEVELS_GA_EVENT_TAGS = "__Prefkey__Start50LevelGAEventTags";
	}

	public static bool IsFirstTimeRunGame
	{
		get
		{
			int @int = PlayerPrefs.GetInt("__Prefkey__IsFirstTimeRunGame");
			return @int == 1;
		}
		set
		{
			PlayerPrefs.SetInt("__Prefkey__IsFirstTimeRunGame", value ? 1 : 0);
		}
	}

	public static bool IsAdBlocked
	{
		get
		{
			int @int = PlayerPrefs.GetInt("__Prefkey__IsAdBlocked");
			return @int == 1;
		}
		set
		{
			PlayerPrefs.SetInt("__Prefkey__IsAdBlocked", value ? 1 : 0);
		}
	}

	public static bool IsMusicEnable
	{
		get
		{
			int @int = PlayerPrefs.GetInt("__Prefkey__IsMusicEnable");
			return @int == 1;
		}
		set
		{
			PlayerPrefs.SetInt("__Prefkey__IsMusicEnable", value ? 1 : 0);
		}
	}

	public static bool IsSoundEnable
	{
		get
		{
			int @int = PlayerPrefs.GetInt("__Prefkey__IsSoundEnable");
			return @int == 1;
		}
		set
		{
			PlayerPrefs.SetInt("__Prefkey__IsSoundEnable", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Reads 0 when the key has never been written.
	/// </summary>
	public static int StarCount
	{
		get
		{
			return PlayerPrefs.GetInt("__Prefkey__StarCount");
		}
		set
		{
			PlayerPrefs.SetInt("__Prefkey__StarCount", value);
		}
	}

	/// <summary>
	/// Holds the per-level flag string read and written by AnalyticsEventSender; reads as empty
	/// when never written.
	/// </summary>
	public static string Start50LevelGAEventTags
	{
		get
		{
			return PlayerPrefs.GetString("__Prefkey__Start50LevelGAEventTags", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("__Prefkey__Start50LevelGAEventTags", value);
		}
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
