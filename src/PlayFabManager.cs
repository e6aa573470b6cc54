using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Facebook.Unity;

using PlayFab;

using PlayFab.ClientModels;

/// <summary>
/// Holds the player's PlayFab and Facebook session for the social screens.
/// On start, when logged in, it reads the player's PlayFab id (kept in PlayerPrefs "PlayFabID", which
/// the loading screen checks), the lives friends have sent (inventory items annotated with the
/// sender's PlayFab id, see LifeFriendReceivedItem), the Facebook access token and the player's
/// Facebook picture shown on the contest.
/// It also signs the player in: Facebook, then PlayFab with the Facebook session. The intro's Connect
/// (GameControll.autoFireLogin) asks for it the first time, and a player who has signed in before
/// (PlayerPrefs "PlayFabID") is signed in again by himself. Done in Awake, the map's Start calls read the
/// new session; done later on the map (its connect buttons), the map is loaded again to read it.
/// </summary>
public class PlayFabManager : MonoBehaviour
{

    public static PlayFabManager _instance;

    [Header("Session(on running)")]
    public string PlayFabId;
    public AccessToken _aToken;
    public List<ItemInstance> m_inventoryLiveItemList = new List<ItemInstance>();

    [Header("Windows")]
    [SerializeField] WindowAnimation m_sendLifesSuccesfulWindow;

    // Player's Facebook picture, 70x70
    Texture2D m_fbPictureContest;

    // The map's Start calls have read the session
    bool m_started;

    void Awake()
    {
        _instance = this;

        if (!PlayFabClientAPI.IsClientLoggedIn() && (GameControll.instance.autoFireLogin || PlayerPrefs.GetString("PlayFabID") != string.Empty))
        {
            GameControll.instance.autoFireLogin = false;
            Login();
        }
    }

    // Use this for initialization
    void Start()
    {
        m_started = true;
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            GetAccountInfo();
            GetInventory();
        }

        if (FB.IsLoggedIn)
        {
            _aToken = AccessToken.CurrentAccessToken;
            GetFBPicture();
        }
    }

    /// <summary>
    /// Player's Facebook picture for the contest, null until it has loaded
    /// </summary>
    /// <returns></returns>
    public Texture2D getFBPictureContest()
    {
        return m_fbPictureContest;
    }

    /// <summary>
    /// Lives have been sent to friends
    /// </summary>
    public void ShowSendLifesSuccesfulWindow()
    {
        if (m_sendLifesSuccesfulWindow != null)
        {
            m_sendLifesSuccesfulWindow.ShowWindow();
        }
    }

    /// <summary>
    /// Action: the map's connect button, whose label (LoadTextMap.ConnectToFB) says "Connect" or "Log out"
    /// </summary>
    public void OnConnectButton()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            LogOut();
        }
        else
        {
            Login();
        }
    }

    /// <summary>
    /// Action: Connect. Signs in with Facebook, then in PlayFab with the Facebook session
    /// </summary>
    public void Login()
    {
        FB.Init(() =>
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
            {
                if (result.Error != null || result.Cancelled || !FB.IsLoggedIn)
                {
                    Debug.Log("Facebook login failed: " + result.Error);
                    return;
                }
                LoginWithFacebookRequest request = new LoginWithFacebookRequest
                {
                    AccessToken = AccessToken.CurrentAccessToken.TokenString,
                    CreateAccount = true
                };
                PlayFabClientAPI.LoginWithFacebook(request, OnLogin, OnErrorShared);
            });
        });
    }

    /// <summary>
    /// Keeps the session and the player's PlayFab id, and posts the level he has reached
    /// </summary>
    /// <param name="result"></param>
    void OnLogin(LoginResult result)
    {
        PlayFabId = result.PlayFabId;
        _aToken = AccessToken.CurrentAccessToken;
        PlayerPrefs.SetString("PlayFabID", PlayFabId);
        GameControll.instance.fbLogIn = true;
        GameControll.instance.fiksuLogin(result.NewlyCreated);
        UpdateLevelReached(SqlQuery.getMaxLevel() + 1);

        if (m_started)
        {
            ReloadMap();
        }
    }

    /// <summary>
    /// Signs out of Facebook and PlayFab; the next start does not sign in again
    /// </summary>
    void LogOut()
    {
        FB.LogOut();
        PlayFabClientAPI.ForgetAllCredentials();
        PlayerPrefs.DeleteKey("PlayFabID");
        GameControll.instance.fbLogIn = false;
        ReloadMap();
    }

    /// <summary>
    /// The friends list is kept over the scenes: a new one is made for the new session, as Loading does
    /// </summary>
    void ReloadMap()
    {
        if (FriendsManager._instance != null)
        {
            FriendsManager._instance.gameObject.SetActive(false);
            Destroy(FriendsManager._instance.gameObject);
        }
        SceneManager.LoadSceneAsync("Map");
    }

    /// <summary>
    /// Posts the level the player has reached on the main map, which the friends' level leaderboard ranks
    /// </summary>
    /// <param name="level"></param>
    public static void UpdateLevelReached(int level)
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "levels", Value = level } }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result => { }, error => Debug.Log(error.ErrorMessage));
        }
    }

    /// <summary>
    /// Gets the logged in player's PlayFab id
    /// </summary>
    void GetAccountInfo()
    {
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), result =>
        {
            PlayFabId = result.AccountInfo.PlayFabId;
            PlayerPrefs.SetString("PlayFabID", PlayFabId);
        }, OnErrorShared);
    }

    /// <summary>
    /// Gets the lives friends have sent: every inventory item that carries its sender's PlayFab id
    /// </summary>
    void GetInventory()
    {
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), result =>
        {
            m_inventoryLiveItemList = new List<ItemInstance>();
            if (result.Inventory != null)
            {
                for (int i = 0; i < result.Inventory.Count; i++)
                {
                    if (!string.IsNullOrEmpty(result.Inventory[i].Annotation))
                    {
                        m_inventoryLiveItemList.Add(result.Inventory[i]);
                    }
                }
            }
        }, OnErrorShared);
    }

    /// <summary>
    /// Loads the player's Facebook picture
    /// </summary>
    void GetFBPicture()
    {
        FB.API("/me/picture?type=square&height=70&width=70", HttpMethod.GET, result =>
        {
            if (result.Error == null && result.Texture != null)
            {
                m_fbPictureContest = result.Texture;
            }
        });
    }

    /// <summary>
    /// Common function to show Playfab error
    /// </summary>
    /// <param name="error"></param>
    void OnErrorShared(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
    }
}
