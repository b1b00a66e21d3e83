// Stand-in for the GameAnalytics SDK: keeps and logs the design and resource events it gets.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static List<string> Events = new List<string>();

        static GameAnalytics()
        {
            Engine.OnReset += () => Events.Clear();
        }

        static void Record(string line)
        {
            Events.Add(line);
            Debug.Log("GameAnalytics: " + line);
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record("design " + eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Records any currency and item type; the real SDK drops those not configured in its
        /// settings.
        /// </summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record("resource " + flowType + " " + currency + " " + amount.ToString(CultureInfo.InvariantCulture)
                + " " + itemType + " " + itemId);
        }
    }
}
