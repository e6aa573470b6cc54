/*
 * Shows a rewarded video through IronSource and pays out when the video finishes. ShowAd checks
 * reachability and availability, pauses the game audio and subscribes to the rewarded and
 * show-failed events. Whichever handler fires restores the audio and unsubscribes both handlers.
 * The value of bandera picks the reward: 3 adds coins, and anything else grants a life and locks
 * the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class VideoAd: MonoBehaviour {

	
	public WindowAnimation noConnectionWin;

	private Button button;
	private bool unityAdsInitialized;
	private int bandera;

   private string androidGameID = "YOUR_ANDROID_GAME_ID";
   private string iosGameID = "YOUR_IOS_GAME_ID"; 


    void Awake () {
		button = GetComponent<Button>();
	}

	public IEnumerator checkInternetConnection(){
		float timeCheck = 2f;
		// Retries until a request succeeds, at most once every timeCheck seconds. For example, a
		// request that fails after 0.5 s waits another 1.5 s before the next try.
		while (! unityAdsInitialized) {
			WWW www = new WWW ("http://google.com");
			float startTime = Time.fixedTime;
			yield return www;
			if (www.error == null) {
				unityAdsInitialized = true;
				break;
			}
			float itTook = Time.fixedTime - startTime;
			if (itTook < timeCheck) {
				yield return new WaitForSeconds (timeCheck - itTook);
			}
		}
	}

	public void ShowAd() {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
         if (IronSource.Agent.isRewardedVideoAvailable())
         {
            GameControll.instance.pauseAudioOnVideo();
            // Subscribing here and removing both handlers in each handler keeps exactly one
            // handler pair per shown ad, so handlers from an earlier ad do not stay attached.
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            IronSource.Agent.showRewardedVideo();
         }
         else
         {
            Debug.LogWarning ("Advertisement not ready.");
         }	
		}
		else {
			noConnectionWin.ShowWindow ();
		}
	}

	public void ShowAdCoins() {
		bandera = 3;
		ShowAd ();
	}

	
	private void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
	{
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        Debug.Log("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());

        Debug.Log("Ad Entregado. " +
			"Entregando Monedas...");

		if(bandera != 3){
			PlayerPrefs.SetInt ("dailyad", 1);
			this.gameObject.SetActive (true);
			// The button stays active but cannot be pressed, and its label is dimmed to half
			// alpha.
			button.interactable = false;
			Text t2 = GetComponentInChildren<Text> (true);
			Color c2 = t2.color;
			c2.a = 0.5f;
			t2.color = c2;
			// DateTime.Now.Ticks counts 100-nanosecond units from DateTime's zero point, so the
			// stored value is the local time in seconds since that point, saved as a string.
			var epochTicks = DateTime.Now.Ticks;
			var span = new TimeSpan(epochTicks); 
			PlayerPrefs.SetString("timeLifeAd",""+ span.TotalSeconds);
			TakeTime.instance.GiveALife ();

			GameControll.instance.GA_lifesPurchase(true, SqlQuery.getMaxLevel());
            GameControll.instance.afView("INLIFEWINDOW",true);

		}
		else{
			int coinsUser = PlayerPrefs.GetInt ("coins");
			// The coin reward is a flat 3 added to the saved "coins" count.
			coinsUser = coinsUser + 3;
			PlayerPrefs.SetInt ("coins", coinsUser);
            GameControll.instance.afView("INSTORE", true);
		}
	}

	private void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());

		Debug.Log("Ad Fallo. " +
			"No hay dinero😦 ");
	}
	

}
