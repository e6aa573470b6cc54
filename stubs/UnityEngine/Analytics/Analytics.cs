// Stand-in for Unity Analytics (UnityEngine.Analytics): plain, records the custom events it was sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string Name, Dictionary<string, object> Data)> Events =
            new List<(string, Dictionary<string, object>)>();

        public static void CustomEvent(string name, Dictionary<string, object> data)
        {
            Events.Add((name, data == null ? null : new Dictionary<string, object>(data)));
        }
    }
}
