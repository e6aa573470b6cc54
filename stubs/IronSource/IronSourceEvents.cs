// Stand-in for the ironSource SDK's event object (the MonoBehaviour on the "IronSourceEvents" prefab): the static
// ad events the program subscribes to, raised by the IronSource stand-in.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    /// <summary>
    /// The interstitial load-failed, clicked and rewarded events are never raised in this stub; the
    /// SDK raises them from its ad callbacks.
    /// </summary>
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdClosedEvent;
    public static event Action onInterstitialAdRewardedEvent;

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement) { onRewardedVideoAdRewardedEvent?.Invoke(placement); }
    internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error) { onRewardedVideoAdShowFailedEvent?.Invoke(error); }
    internal static void RaiseInterstitialAdShowFailed(IronSourceError error) { onInterstitialAdShowFailedEvent?.Invoke(error); }
    internal static void RaiseInterstitialAdShowSucceeded() { onInterstitialAdShowSucceededEvent?.Invoke(); }
    internal static void RaiseInterstitialAdClosed() { onInterstitialAdClosedEvent?.Invoke(); }
}
