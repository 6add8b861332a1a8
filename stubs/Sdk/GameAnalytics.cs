// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): logs each call; nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics.Initialize");
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics.NewDesignEvent " + eventName);
        }

        /// <summary>
        /// The receipt and signature are ignored here; the real SDK sends them for purchase
        /// validation.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Debug.Log(string.Format("GameAnalytics.NewBusinessEventGooglePlay {0} {1} {2} {3} {4}", currency, amount, itemType, itemId, cartType));
        }
    }
}
