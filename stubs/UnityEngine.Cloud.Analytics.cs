// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): it records and prints what the game
// reports; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static string projectId;
        public static readonly List<string> events = new List<string>();

        public static void StartSDK(string appId)
        {
            projectId = appId;
            Console.WriteLine("Analytics started: " + appId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(customEventName);
            Console.WriteLine("Analytics event: " + customEventName + " {" + string.Join(", ", eventData.Select(pair => pair.Key + ": " + pair.Value)) + "}");
        }
    }
}
