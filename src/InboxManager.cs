using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PlayFab;

using PlayFab.ClientModels;

/// <summary>
/// Manages inbox screen view: the lives friends have sent, the receive side of SendLifesManager.
/// One LifeFriendReceivedItem per sender (its ConsumeItem takes every live from that sender).
/// </summary>
public class InboxManager : MonoBehaviour
{

    public static InboxManager _instance;

    [Header("Received Items")]
    [SerializeField] Transform m_parent;
    [SerializeField] Transform m_lifeReceivedItem;

    [Header("Select All")]
    public Toggle m_selectAllToggle;

    [Header("Toggle List")]
    [SerializeField] List<LifeFriendReceivedItem> m_lifeReceivedList = new List<LifeFriendReceivedItem>();

    void OnEnable()
    {
        GetReceivedLifesList();
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Make a list of toggle items with the lives friends have sent to player
    /// </summary>
    public void GetReceivedLifesList()
    {
        if (PlayFabClientAPI.IsClientLoggedIn() && PlayFabManager._instance != null)
        {
            List<ItemInstance> inventory = PlayFabManager._instance.m_inventoryLiveItemList;

            // Refresh list
            clearList();

            // Lives from each sender
            Dictionary<string, int> lifesBySender = new Dictionary<string, int>();
            List<string> senders = new List<string>();
            List<string> instanceIDs = new List<string>();
            for (int i = 0; i < inventory.Count; i++)
            {
                string sender = inventory[i].Annotation;
                if (string.IsNullOrEmpty(sender))
                {
                    continue;
                }
                if (lifesBySender.ContainsKey(sender))
                {
                    lifesBySender[sender]++;
                }
                else
                {
                    lifesBySender[sender] = 1;
                    senders.Add(sender);
                    instanceIDs.Add(inventory[i].ItemInstanceId);
                }
            }

            // Instantiate items to make a list
            for (int i = 0; i < senders.Count; i++)
            {
                // Instantiate LifeFriendReceivedItem
                LifeFriendReceivedItem p = Instantiate(m_lifeReceivedItem).GetComponent<LifeFriendReceivedItem>();
                // Set parent to containing object
                p.transform.SetParent(m_parent, false);
                // Set sender attributes
                p._fromPlayfabID = senders[i];
                p._instanceID = instanceIDs[i];
                SetSender(p);
                p._MsgLabel.text = p._fromUsernameString;
                p._lifeReceivedLabel.text = lifesBySender[senders[i]].ToString();

                //Add to List
                m_lifeReceivedList.Add(p);
            }
        }
        else
        {
            Debug.LogError("There is no PlayFab connection or PlayFabManager instance does not exist.");
        }
    }

    /// <summary>
    /// Sender's name, Facebook id and picture from the friends list
    /// </summary>
    /// <param name="p"></param>
    void SetSender(LifeFriendReceivedItem p)
    {
        if (FriendsManager._instance == null)
        {
            return;
        }

        List<FriendItemPF> friends = FriendsManager._instance.m_friendsItems;
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i] != null && friends[i]._playfabID == p._fromPlayfabID)
            {
                p._fromUsernameString = friends[i]._usernameString;
                p._fromFacebookID = friends[i]._facebookID;
                p._profilePic.sprite = friends[i]._profilePic.sprite;
                break;
            }
        }
    }

    /// <summary>
    /// Select all received lives
    /// </summary>
    public void SelectAll()
    {

        for (int i = 0; i < m_lifeReceivedList.Count; i++)
        {
            if (m_selectAllToggle.isOn)
            {
                // Select all
                m_lifeReceivedList[i]._toggle.isOn = true;
            }
            else // m_selectAllToggle false
            {
                // Deselect all
                m_lifeReceivedList[i]._toggle.isOn = false;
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
        }
        m_lifeReceivedList.Clear();
    }

    /// <summary>
    /// Clears toggle select all
    /// </summary>
    public void clearToggleSelectAll()
    {
        m_selectAllToggle.isOn = false;
    }

    /// <summary>
    /// Action: Accept button
    /// Takes the lives of the selected items and removes them from the list
    /// </summary>
    public void AcceptSelectedLifes()
    {
        if (PlayFabClientAPI.IsClientLoggedIn() && PlayFabManager._instance != null)
        {
            List<ItemInstance> inventory = PlayFabManager._instance.m_inventoryLiveItemList;
            for (int i = 0; i < m_lifeReceivedList.Count; i++)
            {
                LifeFriendReceivedItem p = m_lifeReceivedList[i];
                if (p._toggle.isOn && !p._lifeSent)
                {
                    // Consume the lives of this sender
                    p.ConsumeItem();
                    //Set loop flag
                    p._lifeSent = true;
                    inventory.RemoveAll(item => item.Annotation == p._fromPlayfabID);
                }
            }

            clearToggleSelectAll();
            GetReceivedLifesList();
        }
        else
        {
            Debug.Log("PlayFab is not logged in.");
        }
    }
}
