using System.Collections;
using UnityEngine;

using Facebook.Unity;

using PlayFab;

/// <summary>
/// The friends' leaderboard shown beside the level requirements window: the level maps ask for it
/// when the window opens. It is LevelLeaderboards (friends ranked by the "levels" statistic) with
/// the singleton the maps look for; the board is the same for every level.
/// Put it on an object that stays active; the board it shows and LeaderboadsUIManager hides is
/// LeaderboadsUIManager's object.
/// </summary>
public class PlayFabLeaderboards : LevelLeaderboards
{

    public static PlayFabLeaderboards _instance;

    void Awake()
    {
        m_instance = this;
        _instance = this;
    }

    void OnEnable()
    {
        RefreshLeaderboards();
    }

    /// <summary>
    /// Fetches the leaderboard for the level window and shows it once the window has opened
    /// </summary>
    /// <param name="level">level of the window</param>
    /// <param name="delay">seconds until the window has opened</param>
    public void GetLeaderboards(int level, float delay = 0f)
    {
        // Only the last window asked for counts
        StopAllCoroutines();
        if (delay > 0f)
        {
            StartCoroutine(ShowLeaderboardsCoroutine(delay));
        }
        else
        {
            ShowLeaderboards();
        }
    }

    IEnumerator ShowLeaderboardsCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowLeaderboards();
    }

    void ShowLeaderboards()
    {
        RefreshLeaderboards();
        if (LeaderboadsUIManager._instance != null)
        {
            LeaderboadsUIManager._instance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fetches the board when there is a Facebook and PlayFab session and a friends list; without
    /// them the list keeps only the invite entry
    /// </summary>
    void RefreshLeaderboards()
    {
        if (FB.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn()
            && FriendsManager._instance != null && PlayFabManager._instance != null)
        {
            GetLevelLeaderboards();
        }
        else
        {
            clearList();
        }
    }
}
