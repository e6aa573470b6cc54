using UnityEngine;

/// <summary>
/// The leaderboard panel beside the level requirements window. It is hidden until
/// PlayFabLeaderboards shows it for an opened level window, and hidden again when that window
/// closes (WindowAnimation.HideWindow).
/// </summary>
public class LeaderboadsUIManager : MonoBehaviour
{

    public static LeaderboadsUIManager _instance;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // No level window is open yet
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the panel, and drops a show still waiting for the window to open
    /// </summary>
    public void HideLeaderboards()
    {
        if (PlayFabLeaderboards._instance != null)
        {
            PlayFabLeaderboards._instance.StopAllCoroutines();
        }
        gameObject.SetActive(false);
    }
}
