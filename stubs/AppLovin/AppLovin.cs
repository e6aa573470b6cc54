// Stand-in for the AppLovin SDK (ads and events): plain, records the key, the start and the events it was sent.
using System.Collections.Generic;

public static class AppLovin
{
    public static string SdkKey;
    public static bool Initialized;
    public static readonly List<(string Name, Dictionary<string, string> Parameters)> Events =
        new List<(string, Dictionary<string, string>)>();

    public static void SetSdkKey(string key) { SdkKey = key; }

    public static void InitializeSdk() { Initialized = true; }

    public static void TrackEvent(string name, Dictionary<string, string> parameters)
    {
        Events.Add((name, parameters == null ? null : new Dictionary<string, string>(parameters)));
    }
}
