using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;

using PlayFab;

using PlayFab.ClientModels;

/// <summary>
/// Holds the player's PlayFab and Facebook session for the social screens.
/// On start, when logged in, it reads the player's PlayFab id (kept in PlayerPrefs "PlayFabID", which
/// the loading screen checks), the lives friends have sent (inventory items annotated with the
/// sender's PlayFab id, see LifeFriendReceivedItem), the Facebook access token and the player's
/// Facebook picture shown on the contest.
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

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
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
