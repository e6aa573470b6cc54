/*
 * Starts AppsFlyer attribution tracking on Start and requests install conversion data, which is
 * delivered to the callback methods below. Purchase sends two rich events built from fixed values:
 * a purchase of 200 USD for one content id, and level 1 reached with score 1000.
 */
using UnityEngine;
using System.Collections.Generic;

public class AF_startup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.loadConversionData ("StartUp");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Purchase()
	{
		// All event values are strings because trackRichEvent takes a string dictionary, and each
		// event gets its own dictionary so the Add calls never meet a duplicate key.
		Dictionary<string, string> purchaseData = new Dictionary<string, string>();
		purchaseData.Add("af_revenue", "200");
		purchaseData.Add("af_content_type", "category_a");
		purchaseData.Add("af_content_id", "1234567");
		purchaseData.Add("af_currency", "USD");

		AppsFlyer.trackRichEvent ("af_purchase", purchaseData);

		Dictionary<string, string> levelAchievedData = new Dictionary<string, string>();
		levelAchievedData.Add("af_level", "1");
		levelAchievedData.Add("af_score", "1000");
		AppsFlyer.trackRichEvent ("af_level_achieved", levelAchievedData);
	}

	// These methods are part of the AppsFlyerTrackerCallback interface, as they are called from the native libraries.
	//These methods are optional - if added, they will be called when the user triggers a user-invite from the native interface
	public void didReceiveConversionData(string conversionData){
		print ("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
	}
	
	
	public void didReceiveConversionDataWithError(string error){
	}
	
	public void onAppOpenAttribution(string validateResult){
	}
	
	public void onAppOpenAttributionFailure(string error){
	}
}
