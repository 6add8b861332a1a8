/*
 * Sends game analytics events through GameAnalytics from one lazily created instance. A level's
 * first entry, for levels 1 to 50, is reported as a design event. Which levels were already
 * reported is kept in a colon-separated flag string stored through LocalDatabase. Google Play
 * purchase data is forwarded as a business event.
 */
using GameAnalyticsSDK;

public class AnalyticsEventSender
{
	private static AnalyticsEventSender ms_Instance;

	private AnalyticsEventSender()
	{
	}

	public static AnalyticsEventSender Instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new AnalyticsEventSender();
			}
			return ms_Instance;
		}
	}

	public void EnterGameLevel(int levelNumber)
	{
		// Levels outside 1 to 50 have no slot in the 50-flag string, so they are ignored.
		if (levelNumber < 1 || 50 < levelNumber)
		{
			return;
		}
		char separator = ':';
		int index = levelNumber - 1;
		string preString = LocalDatabase.Start50LevelGAEventTags;
		int[] array = new int[50];
		if (string.IsNullOrEmpty(preString))
		{
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = 0;
			}
		}
		else
		{
			string[] splitedTags = preString.Split(new char[]
			{
				separator
			});
			// Missing or unparsable entries become 0, so a short or damaged string still yields 50
			// flags; for example "1:0" marks only level 1 as already sent.
			for (int j = 0; j < array.Length; j++)
			{
				if (j < splitedTags.Length)
				{
					int tag = 0;
					int.TryParse(splitedTags[j], out tag);
					array[j] = tag;
				}
				else
				{
					array[j] = 0;
				}
			}
		}
		// The event fires only while the level's flag is 0, so re-entering a level sends nothing.
		// The full string is rewritten with this flag set to 1 before the event is sent.
		if (array[index] == 0)
		{
			array[index] = 1;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int num = array.Length - 1;
			for (int k = 0; k < array.Length; k++)
			{
				sb.Append(array[k]);
				if (k < num)
				{
					sb.Append(separator);
				}
			}
			LocalDatabase.Start50LevelGAEventTags = sb.ToString();
			string key = "EnterLevel" + levelNumber;
			GameAnalytics.NewDesignEvent(key);
		}
	}

	public void PurchaseValidation(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
	}
}
