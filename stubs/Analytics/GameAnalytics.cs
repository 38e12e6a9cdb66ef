// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): events are written to the log, nothing is sent.
namespace GameAnalyticsSDK
{
    public static partial class GameAnalytics
    {
        static string dim01, dim02, dim03;
        public static void SetCustomDimension01(string d) { dim01 = d; }
        public static void SetCustomDimension02(string d) { dim02 = d; }
        public static void SetCustomDimension03(string d) { dim03 = d; }

        public static void NewDesignEvent(string eventName) { Log(eventName, null); }
        public static void NewDesignEvent(string eventName, float eventValue) { Log(eventName, eventValue); }

        static void Log(string eventName, float? value)
        {
            UnityEngine.Debug.Log("[GA] design " + eventName + (value.HasValue ? " = " + value.Value : "") + " dims[" + dim01 + "|" + dim02 + "|" + dim03 + "]");
        }
    }
}
