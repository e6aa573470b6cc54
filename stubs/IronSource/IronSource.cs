// Stand-in for the ironSource ads SDK (IronSource.Agent, IronSourceConfig and the ad types): plain. A rewarded video
// and an interstitial are always available, unless the setting GAME_ADS is "none" (the no-ad path; tests may also set
// RewardedVideoAvailable and InterstitialAvailable). Showing an available rewarded video raises the rewarded event with
// Placement at once; showing an interstitial that was loaded while available raises the show-succeeded then the
// closed event; showing with no ad raises the show-failed event. Calls are recorded.
using System.Collections.Generic;

public enum IronSourceAdUnits { REWARDED_VIDEO, INTERSTITIAL }

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();

    public static bool RewardedVideoAvailable = System.Environment.GetEnvironmentVariable("GAME_ADS") != "none";
    public static bool InterstitialAvailable = RewardedVideoAvailable;
    public static string AdvertiserId = "";
    public static IronSourcePlacement Placement = new IronSourcePlacement("DefaultRewardedVideo", "", 0);
    public static readonly List<string> Calls = new List<string>();

    bool interstitialLoaded;

    public void init(string appKey, params IronSourceAdUnits[] adUnits)
    {
        Calls.Add("init " + appKey + " " + string.Join(",", adUnits));
    }

    public void validateIntegration() { Calls.Add("validateIntegration"); }

    public string getAdvertiserId() { return AdvertiserId; }

    public void onApplicationPause(bool paused) { Calls.Add("onApplicationPause " + paused); }

    public bool isRewardedVideoAvailable() { return RewardedVideoAvailable; }

    public void showRewardedVideo()
    {
        Calls.Add("showRewardedVideo");
        if (RewardedVideoAvailable) IronSourceEvents.RaiseRewardedVideoAdRewarded(Placement);
        else IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError(509, "No ads to show"));
    }

    public void loadInterstitial()
    {
        Calls.Add("loadInterstitial");
        interstitialLoaded = InterstitialAvailable;
    }

    public bool isInterstitialReady() { return interstitialLoaded; }

    public void showInterstitial()
    {
        Calls.Add("showInterstitial");
        if (!interstitialLoaded)
        {
            IronSourceEvents.RaiseInterstitialAdShowFailed(new IronSourceError(509, "No ads to show"));
            return;
        }
        interstitialLoaded = false;
        IronSourceEvents.RaiseInterstitialAdShowSucceeded();
        IronSourceEvents.RaiseInterstitialAdClosed();
    }
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new IronSourceConfig();

    public bool ClientSideCallbacks;

    public void setClientSideCallbacks(bool status) { ClientSideCallbacks = status; }
}

public class IronSourcePlacement
{
    readonly string placementName, rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public string getRewardName() { return rewardName; }

    public int getRewardAmount() { return rewardAmount; }
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public int getCode() { return code; }

    public string getDescription() { return description; }
}
