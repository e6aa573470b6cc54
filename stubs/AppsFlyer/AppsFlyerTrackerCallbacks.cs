// Stand-in for the AppsFlyer plugin's callback object (a MonoBehaviour on the AppsFlyer prefab): addEventAF sends an
// event to the AppsFlyer stand-in, which records it.
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public void addEventAF(string name, Dictionary<string, string> values)
    {
        AppsFlyer.trackRichEvent(name, values);
    }
}
