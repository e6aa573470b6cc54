/*
 * Seeds saved lives and coins on first launch. On later launches it shows the saved lives in both
 * labels and passes LifeWindow to StackSQL's YesAvailable at zero lives, or to NoAvailable
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstTime : MonoBehaviour
{
    public Text lifes;
    public Text lifesFull;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install takes this branch and saves 5
        // lives, 0 coins and the flag 1. The labels keep their editor text on that run.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("Lifes", 5);
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("coins", 0);
        }
        else
        {
            lifes.text = PlayerPrefs.GetInt("Lifes").ToString();
            lifesFull.text = PlayerPrefs.GetInt("Lifes").ToString();

            // yes - play animation to open the panel
            if (PlayerPrefs.GetInt("Lifes") == 0)
            {
                StackSQL.YesAvailable("LifeWindow");
            }
            else
            {
                StackSQL.NoAvailable("LifeWindow");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
