/*
 * Shows the medal for the player's DailyLevel. Start and PromoteRank both read that level from
 * PlayerPrefs, and ChangeMedal maps it to a sprite; the atMaxDailyLevel flag forces the last
 * medal.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalController : MonoBehaviour {

    public Image medalImage;

    public Sprite[] medalsSprites;

    int level;

	void Start () {
        level = PlayerPrefs.GetInt("DailyLevel");
        ChangeMedal(level);
	}

    public void PromoteRank()
    {
        ChangeMedal(PlayerPrefs.GetInt("DailyLevel"));
    }

    public void ChangeMedal(int level)
    {
        if(PlayerPrefs.GetInt("atMaxDailyLevel") == 0)
        {
            // Levels 1 to 6 use sprites 0 to 5 and level 7 reuses sprite 5. Any other value,
            // including an unset 0, shows sprite 0, so medalsSprites needs at least six entries.
            switch (level)
            {
                case 1:
                    medalImage.sprite = medalsSprites[0];
                    break;

                case 2:
                    medalImage.sprite = medalsSprites[1];
                    break;

                case 3:
                    medalImage.sprite = medalsSprites[2];
                    break;

                case 4:
                    medalImage.sprite = medalsSprites[3];
                    break;

                case 5:
                    medalImage.sprite = medalsSprites[4];
                    break;

                case 6:
                    medalImage.sprite = medalsSprites[5];
                    break;

                case 7:
                    medalImage.sprite = medalsSprites[5];
                    break;

                default:
                    medalImage.sprite = medalsSprites[0];
                    break;
            }
        } else
        {
            // Any nonzero atMaxDailyLevel overrides the level passed in.
            medalImage.sprite = medalsSprites[5];
        }

    }
}
