using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;

using PlayFab;

using PlayFab.ClientModels;

/// <summary>
/// Keeps the player's PlayFab friends (Facebook friends who play) for the whole session.
/// On start, when logged in, it asks PlayFab for the friends list and makes one FriendItemPF per
/// friend under its own object, with the friend's Facebook picture; the send-lives list, the
/// inbox and the leaderboards read them from here.
/// It survives scene loads; Loading destroys it when the Facebook account changes, so the next
/// scene makes a new one for the new account.
/// </summary>
public class FriendsManager : MonoBehaviour
{

    public static FriendsManager _instance;

    [Header("Data(on running)")]
    public List<FriendInfo> m_friends = new List<FriendInfo>();
    public List<FriendItemPF> m_friendsItems = new List<FriendItemPF>();

    [Header("Friend Items")]
    [SerializeField] Transform m_friendItem;

    void Awake()
    {
        // Only one for the session
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        if (_instance != this)
        {
            return;
        }

        GetFriendsList();
    }

    /// <summary>
    /// Asks PlayFab for the player's Facebook friends that play
    /// </summary>
    void GetFriendsList()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            GetFriendsListRequest request = new GetFriendsListRequest
            {
                IncludeFacebookFriends = true,
                IncludeSteamFriends = false
            };
            PlayFabClientAPI.GetFriendsList(request, GetFriendsListCallback, OnErrorShared);
        }
        else
        {
            Debug.Log("PlayFab is not logged in. There is no friends list.");
        }
    }

    /// <summary>
    /// Keeps the friends and makes an item for each one
    /// </summary>
    /// <param name="result"></param>
    void GetFriendsListCallback(GetFriendsListResult result)
    {
        m_friends = result.Friends ?? new List<FriendInfo>();

        // Refresh items
        for (int i = 0; i < m_friendsItems.Count; i++)
        {
            if (m_friendsItems[i] != null)
            {
                Destroy(m_friendsItems[i].gameObject);
            }
        }
        m_friendsItems.Clear();

        if (m_friendItem == null)
        {
            return;
        }

        for (int i = 0; i < m_friends.Count; i++)
        {
            FriendItemPF item = Instantiate(m_friendItem).GetComponent<FriendItemPF>();
            item.transform.SetParent(transform, false);

            item._playfabID = m_friends[i].FriendPlayFabId;
            if (m_friends[i].FacebookInfo != null)
            {
                item._facebookID = m_friends[i].FacebookInfo.FacebookId;
                item._usernameString = m_friends[i].FacebookInfo.FullName;
            }
            item._usernameText.text = item._usernameString;

            m_friendsItems.Add(item);

            GetProfilePic(item);
        }
    }

    /// <summary>
    /// Loads the friend's Facebook picture into the item
    /// </summary>
    /// <param name="item"></param>
    void GetProfilePic(FriendItemPF item)
    {
        if (!FB.IsLoggedIn || string.IsNullOrEmpty(item._facebookID))
        {
            return;
        }

        FB.API("/" + item._facebookID + "/picture?type=square&height=70&width=70", HttpMethod.GET, result =>
        {
            if (item != null && result.Error == null && result.Texture != null)
            {
                item._profilePic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 70, 70), new Vector2(0, 0));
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
