using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script attached to item Prefab that shows up on the level leaderboard list (LevelLeaderboards).
/// The list sets the four strings right after instantiating the row; Start shows them, with the
/// friend's profile picture that FriendsManager holds, or the player's own Facebook picture.
/// </summary>
public class LeaderboardItemPF : MonoBehaviour
{

    // Entry attributes, set by the list
    [Header("Entry Attributes")]
    public string _rankString;
    public string _scoreString;
    public string _usernameString;
    public string _facebookID;

    // Contained objects
    [Header("Entry Objects")]
    [SerializeField] Text _rankText;
    [SerializeField] Text _scoreText;
    [SerializeField] Text _usernameText;
    [SerializeField] Image _profilePic;

    // Use this for initialization
    void Start()
    {
        _rankText.text = _rankString;
        _scoreText.text = _scoreString;
        _usernameText.text = _usernameString;

        SetProfilePic();
    }

    /// <summary>
    /// Shows the picture of the Facebook user of this entry; without one the prefab's picture stays
    /// </summary>
    void SetProfilePic()
    {
        if (string.IsNullOrEmpty(_facebookID))
            return;

        // The player's own entry
        if (PlayFabManager._instance != null && PlayFabManager._instance._aToken != null
            && PlayFabManager._instance._aToken.UserId == _facebookID)
        {
            Texture2D picture = PlayFabManager._instance.getFBPictureContest();
            if (picture != null)
            {
                _profilePic.sprite = Sprite.Create(picture, new Rect(0, 0, 70, 70), new Vector2(0, 0));
            }
            return;
        }

        // A friend's entry: the picture already loaded on the friends list
        if (FriendsManager._instance != null)
        {
            foreach (FriendItemPF friend in FriendsManager._instance.m_friendsItems)
            {
                if (friend != null && friend._facebookID == _facebookID)
                {
                    _profilePic.sprite = friend._profilePic.sprite;
                    break;
                }
            }
        }
    }
}
