// Stand-in for the AppsFlyer SDK (attribution analytics): plain, records the calls and events it was sent; no
// conversion data comes back.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static readonly List<string> Calls = new List<string>();
    public static readonly List<(string Name, Dictionary<string, string> Values)> Events =
        new List<(string, Dictionary<string, string>)>();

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
