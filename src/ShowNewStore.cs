/*
 * Opens the store only when both Unity's reachability check and InternetClass agree there is a
 * connection, refreshing its timers first; otherwise opens the no-connection window.
 */
using UnityEngine;

public class ShowNewStore : MonoBehaviour
{
    public WindowAnimation store;
    public WindowAnimation noConnectionWin;


    public void ShowWindow()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection())
        {
            store.GetComponent<reloadTimers>().recharge();
            store.ShowWindow();
        }
        else
        {
            noConnectionWin.ShowWindow();
        }
     
    }

}
