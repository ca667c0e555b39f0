// Stand-in for Facebook's analytics SDK (Facebook.Unity): app events are recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add(logEvent);
            Debug.Log("FB event " + logEvent + (valueToSum == null ? "" : " " + valueToSum));
        }
    }
}
