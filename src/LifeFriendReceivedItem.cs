using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PlayFab;

using PlayFab.ClientModels;

using PlayFab.Json;

/// <summary>
/// Script attached to item Prefab that shows up on 'Inbox' list
/// </summary>

public class LifeFriendReceivedItem : MonoBehaviour
{

    public bool _lifeSent = false;
    public Toggle _toggle;

    [Header("Profile Attributes")]
    public string _fromUsernameString;
    public string _fromFacebookID;

    public string _fromPlayfabID;

    public string _instanceID;


    [Header("Profile Objects")]
    public Text _lifeReceivedLabel;
    public Text _MsgLabel;
    public Image _profilePic;

    [Header("Frame Objects")]
    public GameObject _frameSelected;


    // Use this for initialization
    void Start()
    {
        //Cache toggle
        _toggle = GetComponent<Toggle>();
        _toggle.isOn = false;

        _frameSelected.SetActive(true);

    }

    public void ConsumeItem()
    {
        // Consume item to grant live
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            List<ItemInstance> myInventory = PlayFabManager._instance.m_inventoryLiveItemList;

            for (int i = 0; i < myInventory.Count; i++)
            {
                if (myInventory[i].Annotation == _fromPlayfabID)
                {
                    ConsumeItemRequest request = new ConsumeItemRequest
                    {
                        ItemInstanceId = myInventory[i].ItemInstanceId,
                        ConsumeCount = 1
                    };

                    // Send received live message to the server
                    PlayFabClientAPI.ConsumeItem(request, ConsumeItemCallback, OnErrorShared);
                }

            }


        }

    }

    public void ConsumeItemCallback(ConsumeItemResult result)
    {
        // Consuming a live will grant a free live
        if (PlayerPrefs.GetInt("Lifes") < 5)
        {
            // Grant a live
            TakeTime.instance.GiveALife();
            Debug.Log("Live received in game.");


        }
        else
        {
            Debug.Log("There are already enough Lives. Live is not charged in game");
        }


        Debug.Log("PLAYFAB : Consumed Item = " + result.ItemInstanceId + ", Remaining Uses =  " + result.RemainingUses);


    }

    /// <summary>
    /// Revokes applied life within receiver's inventory
    /// NOTE: Make sure to set it up in Cloudscripts (or in your server) first
    /// </summary>
    public void RevokeLive()
    {

        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
            {
                FunctionName = "revokeLive",
                FunctionParameter = new { instanceId = _instanceID },
                GeneratePlayStreamEvent = true
            };



            PlayFabClientAPI.ExecuteCloudScript(request, RevokeItemCallback, OnErrorShared, null);
        }

    }

    /// <summary>
    /// Callback from revoking live within players inventory
    /// </summary>
    /// <param name="result"></param>
    public void RevokeItemCallback(ExecuteCloudScriptResult result)
    {
        Debug.Log("Result : " + JsonWrapper.SerializeObject(result));
    }

    /// <summary>
    /// Common function to show Playfab error
    /// </summary>
    /// <param name="error"></param>
    private static void OnErrorShared(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
    }


    /// <summary>
    /// Toggle item selected
    /// </summary>
    public void OnValueChanged()
    {
        if (_toggle.isOn)
        {
            ToggleSelected();
        }
        else
        {
            // Clear 'Select All' toggle if true
            if (InboxManager._instance.m_selectAllToggle.isOn)
            {
                InboxManager._instance.m_selectAllToggle.isOn = false;
            }

        }
    }

    /// <summary>
    /// Toggle on action
    /// </summary>
    public void ToggleSelected()
    {

        _frameSelected.SetActive(true);

    }


}
