// Stand-in for the DevToDev analytics SDK: events are kept in memory (Recorded) and never sent.
using System.Collections.Generic;

namespace DevToDev
{
    public class CustomEventParams
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void AddParam(string key, int value) { Values[key] = value; }
        public void AddParam(string key, string value) { Values[key] = value; }
        public void AddParam(string key, double value) { Values[key] = value; }
    }

    public static class Analytics
    {
        /// <summary>Every event given to the SDK, oldest first (stand-in only).</summary>
        public static readonly List<KeyValuePair<string, CustomEventParams>> Recorded = new List<KeyValuePair<string, CustomEventParams>>();

        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
            Recorded.Add(new KeyValuePair<string, CustomEventParams>(eventName, eventParams));
        }
    }
}
