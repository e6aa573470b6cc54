// Stand-in for the AppsFlyer SDK (attribution analytics): plain, records the calls and events it was sent; no
// conversion data comes back. A link opened on this machine (the program's argument, the text device's `link URL`)
// reaches the game as the SDK's app-open callback, sent to every live object once the SDK's callback object is up.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static readonly List<string> Calls = new List<string>();
    public static readonly List<(string Name, Dictionary<string, string> Values)> Events =
        new List<(string, Dictionary<string, string>)>();

    static string openedLink;

    public static void OpenLink(string url)
    {
        openedLink = url;
        DeliverLink();
    }

    internal static void DeliverLink()
    {
        if (openedLink == null || Object.FindObjectOfType<AppsFlyerTrackerCallbacks>() == null) return;
        string url = openedLink;
        openedLink = null;
        Calls.Add("onAppOpenAttribution " + url);
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            go.SendMessage("onAppOpenAttribution", url, SendMessageOptions.DontRequireReceiver);
    }

    public static void init(string devKey) { Calls.Add("init " + devKey); }

    public static void setAppID(string appId) { Calls.Add("setAppID " + appId); }

    public static void loadConversionData(string callbackObject) { Calls.Add("loadConversionData " + callbackObject); }

    public static void setCustomerUserID(string id) { Calls.Add("setCustomerUserID " + id); }

    public static void trackRichEvent(string name, Dictionary<string, string> values)
    {
        Events.Add((name, values == null ? null : new Dictionary<string, string>(values)));
    }

    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency,
        Dictionary<string, string> extraParams)
    {
        Calls.Add("validateReceipt " + price + " " + currency + " " + purchaseData);
    }
}
