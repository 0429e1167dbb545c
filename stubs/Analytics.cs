// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent records and prints the event and its parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var copy = new Dictionary<string, object>(eventData);
            events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, copy));
            Engine.Print("[analytics] " + customEventName + " " + string.Join(", ", copy.Select(p => p.Key + "=" + p.Value)));
            // Always Ok here; Unity Analytics can also report failures such as NotInitialized or
            // TooManyItems.
            return AnalyticsResult.Ok;
        }
    }
}
