// Stand-in for the AppsFlyer plugin's callback object (a MonoBehaviour on the AppsFlyer prefab): addEventAF sends an
// event to the AppsFlyer stand-in, which records it; once it is up, the SDK delivers the link the program was opened with.
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    void Start() { AppsFlyer.DeliverLink(); }

    public void addEventAF(string name, Dictionary<string, string> values)
    {
        AppsFlyer.trackRichEvent(name, values);
    }
}
