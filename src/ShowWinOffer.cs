/*
 * Makes the offer window available at most once per day while promo1 is 1, and opens that window
 * on request. Start keeps the time of the last availability in the WinOffer key as seconds.
 * showWindow2 opens the offer only when the device reports reachability and InternetClass also
 * confirms a connection; otherwise it opens the no-connection window.
 */
using UnityEngine;

public class ShowWinOffer : MonoBehaviour {
    [SerializeField]
    private WindowAnimation noConnectionWin;
    [SerializeField]
    private WindowAnimation offerWindowAnimation;
    // Use this for initialization
    void Start () {
        if (PlayerPrefs.GetInt("promo1") == 1) {
            if (!PlayerPrefs.HasKey("WinOffer"))
            {
                // Ticks become total seconds through a TimeSpan, the same form that is parsed back
                // below.
                System.Int64 intTime = System.DateTime.Now.Ticks;
                System.TimeSpan totalTime = new System.TimeSpan(intTime);
                PlayerPrefs.SetString("WinOffer", "" + totalTime.TotalSeconds);
                StackSQL.YesAvailable("WindowOffer");
            }
            else
            {
                double lastime = double.Parse(PlayerPrefs.GetString("WinOffer"));
                System.Int64 timeNow = System.DateTime.Now.Ticks;
                System.TimeSpan totalTimeNow = new System.TimeSpan(timeNow);
                double session = totalTimeNow.TotalSeconds;
                double resta = session - lastime;
                // 86400 seconds is one day. The stored time changes only when the offer is made
                // available, so the gap counts from the last availability.
                if (resta > 86400)
                {
                    StackSQL.YesAvailable("WindowOffer");
                    PlayerPrefs.SetString("WinOffer", "" + totalTimeNow.TotalSeconds);
                }
            }
        }
	}
	
	public void showWindow(){
        
        offerWindowAnimation.ShowWindow();
    }

    public void showWindow2()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection())
        {
            Debug.Log("Clicked Store");
            offerWindowAnimation.ShowWindow();
        }
        else {
            Debug.Log("Error. Check internet connection!");
            noConnectionWin.ShowWindow();
        }
    }
}
