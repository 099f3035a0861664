// Stand-in for the GameAnalytics SDK for Unity (no analytics service here): records nothing.
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source = 1, Sink = 2 }

    /// <summary>
    /// Empty here, unlike the SDK's enum, which names statuses such as Start, Complete and Fail.
    /// </summary>
    public enum GAProgressionStatus { }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { }

        public static void NewDesignEvent(string eventName, float eventValue) { }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) { }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) { }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) { }
    }
}
