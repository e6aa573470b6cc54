/*
 * Three buttons open the game's page on a social network, using the installed app's URL scheme
 * when the app is present and the web page otherwise. They share one likeus pref: whichever button
 * is pressed first adds 25 coins, updates the coins label if one is assigned and hides the gift.
 * Start keeps the gift hidden on later runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SocialNetwork : MonoBehaviour {

    public Text coins;
    public GameObject gift;

	// Use this for initialization
	void Start ()
	{
		
		 if (PlayerPrefs.GetInt("likeus") == 1)
            gift.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

    public void Facebook()
    {

        // Unset keys read 0, so the first press grants the reward. For example, 100 coins become
        // 125 and likeus turns to 1, after which this block is skipped by all three buttons.
        if (PlayerPrefs.GetInt("likeus") == 0)
        {
            int num = PlayerPrefs.GetInt("coins");
            num = num + 25;
            PlayerPrefs.SetInt("likeus", 1);
            PlayerPrefs.SetInt("coins", num);
            if (coins != null)
            {
                coins.text = "" + num;
            }
            gift.SetActive(false);
        }

        if (checkPackageAppIsPresent("com.facebook.katana"))
        {

            Application.OpenURL("fb://profile/ExampleGamePage");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage");

        }

    }
    public void Twitter()
    {
        if (PlayerPrefs.GetInt("likeus") == 0)
        {
            int num = PlayerPrefs.GetInt("coins");
            num = num + 25;
            PlayerPrefs.SetInt("likeus", 1);
            PlayerPrefs.SetInt("coins", num);
            if (coins != null)
            {
                coins.text = "" + num;
            }
            gift.SetActive(false);
        }

        if (checkPackageAppIsPresent("com.twitter.android"))
        {

            Application.OpenURL("twitter://user?screen_name=examplegamepage");
        }
        else
        {
            Application.OpenURL("https://twitter.com/ExampleGamePage");

        }
    }
    public void Instagram()
    {
        if (PlayerPrefs.GetInt("likeus") == 0)
        {
            int num = PlayerPrefs.GetInt("coins");
            num = num + 25;
            PlayerPrefs.SetInt("likeus", 1);
            PlayerPrefs.SetInt("coins", num);
            if (coins != null)
            {
                coins.text = "" + num;
            }
            gift.SetActive(false);
        }

        if (checkPackageAppIsPresent("com.instagram.android"))
        {

            Application.OpenURL("instagram://user?username=examplegamepage");
        }
        else
        {
            Application.OpenURL("https://www.instagram.com/examplegamepage/");

        }
    }

    



    /// <summary>
    /// Walks Android's installed-package list through JNI. The UnityPlayer class supplies the
    /// current activity, whose PackageManager returns the list. Each entry's packageName is
    /// compared with the argument until one matches. An empty list or no match returns false.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject pk = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int i = pk.Call<int>("size");
        for (int j = 0; j < i; j++)
        {

            AndroidJavaObject pi = pk.Call<AndroidJavaObject>("get", j);
            string pn = pi.Get<string>("packageName");

            if (pn.CompareTo(package) == 0)
            {
                return true;

            }

        }
        return false;

    }


}
