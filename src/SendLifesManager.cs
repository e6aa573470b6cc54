using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


using PlayFab;

using PlayFab.ClientModels;

using PlayFab.Json;

/// <summary>
/// Manages send lifes screen view
/// </summary>
public class SendLifesManager : MonoBehaviour
{

    public static SendLifesManager _instance;

    [Header("Friend Items")]
    public Transform m_parent;
    public Transform m_lifeFriendItem;

    [Header("Select All")]
    public Toggle m_selectAllToggle;

    [Header("Toggle List")]
    public List<LifeFriendItem> m_lifeFriendsList;

    void OnEnable()
    {
        GetLifeFriendsList();
    }

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Make a list of toggle friends that can tune lifes to player
    /// </summary>
    public void GetLifeFriendsList()
    {

        if (PlayFabClientAPI.IsClientLoggedIn() && FriendsManager._instance != null)
        {
            List<FriendItemPF> list = FriendsManager._instance.m_friendsItems;



            if (list.Count > 0)
            {
                // Refresh list
                clearList();
                // Instantiate items to make a list
                for (int i = 0; i < list.Count; i++)
                {
                    // Instantiate LifeFriendItem
                    LifeFriendItem p = Instantiate(m_lifeFriendItem).GetComponent<LifeFriendItem>();
                    // Set parent to containing object
                    p.transform.SetParent(m_parent, false);
                    // Set friend attributes from friends list
                    p._facebookID = list[i]._facebookID;
                    p._profilePic.sprite = list[i]._profilePic.sprite;
                    p._usernameString = list[i]._usernameString;
                    p._usernameText.text = p._usernameString;
                    p._playfabID = list[i]._playfabID;

                    //Add to List
                    m_lifeFriendsList.Add(p);

                }
            }
        }
        else
        {
            Debug.LogError("There is no FB connection or FriendsManager instance does not exist.");
        }
    }


    /// <summary>
    /// Select all friends
    /// </summary>
    public void SelectAll()
    {

        for (int i = 0; i < m_lifeFriendsList.Count; i++)
        {
            if (m_selectAllToggle.isOn)
            {
                // Select all
                m_lifeFriendsList[i]._toggle.isOn = true;
            }
            else // m_selectAllToggle false
            {
                // Deselect all
                m_lifeFriendsList[i]._toggle.isOn = false;
            }
        }

    }

    /// <summary>
    /// Refreshes list
    /// </summary>
    public void clearList()
    {
        // Destroy items before starting
        if (m_parent.childCount > 0)
        {
            for (int i = 0; i < m_parent.childCount; i++)
            {
                Destroy(m_parent.GetChild(i).gameObject);
            }
            m_lifeFriendsList.Clear();
        }
    }

    /// <summary>
    /// Clears toggle select all
    /// </summary>
    public void clearToggleSelectAll()
    {
        m_selectAllToggle.isOn = false;
    }

    /// <summary>
    /// Action: Confirm Send Lifes button
    /// Makes a list of selected friends to send Lives
    /// </summary>
    public void SendLifesSelectedFriends()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            List<string> friendsPFIDS = new List<string>(); // holds playfab ids
            IEnumerable<string> friendsFBIDS = Enumerable.Empty<string>(); // holds facebook ids
            if (m_lifeFriendsList.Count > 0)
            {
                for (int i = 0; i < m_lifeFriendsList.Count; i++)
                {
                    //Get all playfab and facebook ids and make a list

                    if (m_lifeFriendsList[i]._toggle.isOn)
                    {
                        //For Facebook
                        friendsFBIDS = friendsFBIDS.Concat(new[] { m_lifeFriendsList[i]._facebookID });
                        //for Playfab
                        friendsPFIDS.Add(m_lifeFriendsList[i]._playfabID);
                        //Set loop flag
                        m_lifeFriendsList[i]._lifeSent = true;
                    }

                }
            }
            else
            {
                Debug.Log("There is not Life Friends.");
                return;
            }

            if (friendsPFIDS.Count == 0)
            {
                Debug.Log("No friends selected.");
                return;
            }

            // Send item to PlayFab
            StartCloudSendLive(friendsPFIDS);



            //Send to Facebook
            FB.AppRequest(
        GameControll.instance.dataBase.getInGameText("join"),
        OGActionType.ASKFOR,
        string.Empty,
        friendsFBIDS,
        string.Empty,
        GameControll.instance.dataBase.getInGameText("join2"),
        SendLifesCallback);

            friendsPFIDS.Clear();
        }
        else
        {
            Debug.Log("FB is not logged in.");
        }

    }

    /// <summary>
    /// Callback to FB Lifes send
    /// </summary>
    /// <param name="result"></param>
    public void SendLifesCallback(IResult result)
    {
        if (result.Error == null)
        {
            Debug.Log("FB - Lifes have been sent.");
        }
    }

    /// <summary>
    /// Sends a live to the given players through Cloud Script
    /// </summary>
    /// <param name="toPlayers"></param>
    private static void StartCloudSendLive(List<string> toPlayers)
    {

        //Convert list to array
        string[] players = toPlayers.ToArray();
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "sendLive",
            FunctionParameter = new { toPlayers = players },
            GeneratePlayStreamEvent = true
        };


        PlayFabClientAPI.ExecuteCloudScript(request, OnCloudSendLive, OnErrorShared, null);
    }

    /// <summary>
    /// Gift sent was successful, adding credit for caller
    /// </summary>
    /// <param name="result"></param>
    private static void OnCloudSendLive(ExecuteCloudScriptResult result)
    {
        Debug.Log("Result : " + JsonWrapper.SerializeObject(result));
        PlayFabManager._instance.ShowSendLifesSuccesfulWindow();

        GameControll.instance.dataBase.achivementSendLives();
    }

    /// <summary>
    /// Common function to show Playfab error
    /// </summary>
    /// <param name="error"></param>
    private static void OnErrorShared(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
    }
}
