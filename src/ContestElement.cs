/*
 * Fills one contest row. The 0-based placement becomes a medal for the top three or a 1-based
 * number otherwise, alongside the name and score text and a profile picture. When a gift image is
 * assigned, the row also gets one gift sprite for the top three and another for lower places.
 * ContestController calls FillElement for each list cell and for the pinned local player cell.
 */
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public class ContestElement : MonoBehaviour
{
    [Header("Player placement Components")]

    [SerializeField]
    private Image MedalImage;

    [SerializeField]
    private Text PlacementText;

    [Header("Player Components")]

    [SerializeField]
    private Image ProfilePicture;

    [SerializeField]
    private Text Username;

    [SerializeField]
    private Text UserScore;

    [SerializeField]
    private Sprite[] DefaultProfilePictures;

    /// <summary>
    /// Must be set before FillElement, since it decides between the logged-in user's picture and a
    /// random default one.
    /// </summary>
    [SerializeField]
    public bool isItLocalPlayer;

    [Header("Gifts Components")]

    [SerializeField]
    private Image GiftImage;

    [SerializeField]
    private Sprite[] MedalSprites = new Sprite[3];

    [SerializeField]
    private Sprite[] GiftsSprites = new Sprite[2];

    private int numberOfPlayersWithMedals = 3;

    public void FillElement(int placement, string username , int score)
    {
        AssingPlacement(placement);
        AssingUser(username, score);
        AssignProfilePicture();
        if (GiftImage != null)
        {
            AssingGift(placement);
        }
    }

    private void AssingPlacement(int place)
    {        
        // Place is 0-based: places 0 to 2 pick MedalSprites[0] to [2], and place 5 shows the text
        // 6.
        if (place < numberOfPlayersWithMedals)
        {
            MedalImage.enabled = true;
            MedalImage.sprite = MedalSprites[place];
            PlacementText.enabled = false;
        }
        else
        {
            MedalImage.enabled = false;
            PlacementText.enabled = true;
            PlacementText.text = "" + (place+1);
        }
    }

    private void AssingUser(string user,int score)
    {
        Username.text = user;
        UserScore.text = "" + score;
    }

    private void AssingGift(int place)
    {
        if (place < numberOfPlayersWithMedals)
        {
            GiftImage.sprite = GiftsSprites[0];
        }
        else
        {
            GiftImage.sprite = GiftsSprites[1];
        }
    }

    private void AssignProfilePicture()
    {
        if (isItLocalPlayer)
        {
            if (FB.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
            {
                Texture2D UserProfilePicture = PlayFabManager._instance.getFBPictureContest();
                if(UserProfilePicture != null)
                {
                    // Uses a 70 by 70 area from the texture's lower-left corner; a null picture
                    // leaves the current sprite in place.
                    ProfilePicture.sprite = Sprite.Create(UserProfilePicture, new Rect(0, 0, 70, 70), new Vector2(0,0));
                }
            }
            else
            {
                ProfilePicture.sprite = DefaultProfilePictures[0];
            }
        }
        else
        {
            // Integer Range excludes 7, so the index is 0 to 6, and DefaultProfilePictures needs
            // at least seven entries; a new pick happens on every fill.
            int randomIndex = Random.Range(0, 7);
            ProfilePicture.sprite = DefaultProfilePictures[randomIndex];
        }
    }
}
