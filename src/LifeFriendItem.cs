using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script attached to item Prefab that shows up on 'Gift Friends' list
/// </summary>
[RequireComponent(typeof(Toggle))]
public class LifeFriendItem : MonoBehaviour
{

    // Holds friend state to avoid loop errors
    public bool _lifeSent = false;
    public Toggle _toggle;

    // Friend creator attributes
    [Header("Profile Attributes")]
    public string _usernameString;
    public string _facebookID;


    // Contained objects
    [Header("Profile Objects")]
    public Text _usernameText;
    public Image _profilePic;

    [Header("PlayFab Properties")]
    public string _playfabID;

    [Header("Frame Objects")]

    public GameObject _frameSelected;
    public GameObject _frameDeselected;

    // Use this for initialization
    void Start()
    {
        // Initialize toggle
        _toggle = GetComponent<Toggle>();
        _toggle.isOn = false;

        //Frame on for first load
        _frameSelected.SetActive(true);
        _frameDeselected.SetActive(false);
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
            if (SendLifesManager._instance.m_selectAllToggle.isOn)
            {
                SendLifesManager._instance.m_selectAllToggle.isOn = false;
            }

            ToggleDeselected();
        }
    }

    /// <summary>
    /// Toggle on action
    /// </summary>
    public void ToggleSelected()
    {

        _frameSelected.SetActive(true);
        _frameDeselected.SetActive(false);

    }


    /// <summary>
    /// Toggle off action
    /// </summary>
    public void ToggleDeselected()
    {

        _frameDeselected.SetActive(true);
        _frameSelected.SetActive(false);

    }
}
