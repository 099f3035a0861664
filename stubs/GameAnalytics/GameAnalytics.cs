// Stand-in for the GameAnalytics SDK for Unity (no analytics service here): records nothing.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Undefined = 0, Source = 1, Sink = 2 }

    public enum GAProgressionStatus { Undefined = 0, Start = 1, Complete = 2, Fail = 3 }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { }

        public static void NewDesignEvent(string eventName, float eventValue) { }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) { }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) { }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) { }
    }
}
