// Stand-ins for the analytics services GameAnalytics (GameAnalyticsSDK) and Umeng: they keep and log
// what they are sent; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<string> Sent = new List<string>();

        static void Send(string message)
        {
            Sent.Add(message);
            Debug.Log("GameAnalytics " + message);
        }

        public static void Initialize(string gameKey, string secretKey) { Send("Initialize " + gameKey + " " + secretKey); }

        public static void SetCustomDimension01(string dimension) { Send("SetCustomDimension01 " + dimension); }

        public static void NewDesignEvent(string eventName) { Send("NewDesignEvent " + eventName); }

        public static void NewDesignEvent(string eventName, float value) { Send("NewDesignEvent " + eventName + " " + value); }
    }
}

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Sent = new List<string>();

        internal static void Send(string message)
        {
            Sent.Add(message);
            Debug.Log("Umeng " + message);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Send("Start " + appKey + " " + channelId); }
    }

    public static class GA
    {
        public static void SetUserLevel(int level) { Analytics.Send("SetUserLevel " + level); }
    }
}
