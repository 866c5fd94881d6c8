// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): logs each event it is handed ("[analytics] ...").
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Unlike the SDK's enum, which begins with Undefined, Start here is 0, so a cast to int gives
    /// one less than the SDK.
    /// </summary>
    public enum GAProgressionStatus
    {
        Start,
        Complete,
        Fail
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("[analytics] initialize");
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("[analytics] design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("[analytics] design " + eventName + " = " + eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01)
        {
            Debug.Log("[analytics] progression " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
        {
            Debug.Log("[analytics] progression " + status + " " + progression01 + ":" + progression02);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Debug.Log("[analytics] business " + currency + " " + amount + " " + itemType + ":" + itemId + " (" + cartType + ")");
        }
    }
}
