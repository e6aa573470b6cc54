/*
 * Starts the level whose number is shown on a label. SetLevel stores that number, so it must run
 * before click. click takes the max level from SqlQuery for the active map and allows any level up
 * to one past it, but only with unlimited lives or a positive life count. Before loading, it uses
 * up each active power-up not covered by a timed item and records the level under a per-map key.
 * It then restarts through the HUD or loads the "Defend" scene; without lives it opens the life
 * window on buttonAddLife.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadLevel : MonoBehaviour
{

    private float yPos;
    public bool load = false;
    public Text txtLvl;
    private int numberLvl;
    private int maxLevel = 77;
    public GameObject buttonAddLife;
    public GameObject closethis;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLevel()
    {

        // Takes the second space-separated word: a label "Level 12" gives numberLvl 12.
        string[] splitted = txtLvl.text.Split(new char[] { ' ' });
        this.numberLvl = int.Parse(splitted[1]);
    }

    public void click()
    {
        
        StackSQL.YesAvailable("LevelWindow");
           if (!GameControll.instance.specialEvent)
                {
                    maxLevel = SqlQuery.getMaxLevel();
                }
                else
                {

                    maxLevel = SqlQuery.getMaxLevelSE();
                }
                // Checked after the special-event branch, so when both flags are set the DLC limit
                // wins.
                if (GameControll.instance.dlcMap)
                {
                    maxLevel = SqlQuery.getMaxLevelDLC();
                }

        Debug.Log("LEVEL LOAD " + numberLvl);

        // With maxLevel 10, levels 1 to 11 start; level 12 falls through and nothing happens.
        if (numberLvl <= maxLevel + 1)
        {
            if (PlayerPrefs.GetInt("Unlimited") == 1 || PlayerPrefs.GetInt("Lifes") > 0)
            {

                // A power-up is spent only when ItemsByTime reports no timed item for that key and
                // its Active flag is 1.
                if (!ItemsByTime.isItemAvailable("NumberArrowPowers"))
                {
                    if (PlayerPrefs.GetInt("ArrowPowerActive") == 1 )
                    {
                        Debug.Log("POWER ACTIVE " + PlayerPrefs.GetInt("ArrowPowerActive") + " NUMBER " + PlayerPrefs.GetInt("NumberArrowPowers"));
                        int numArrows = PlayerPrefs.GetInt("NumberArrowPowers");
                        numArrows--;
                        PlayerPrefs.SetInt("NumberArrowPowers", numArrows);
                    }
                }


                if (!ItemsByTime.isItemAvailable("NumberBoxesPowers"))
                {
                    if (PlayerPrefs.GetInt("BoxPowerActive") == 1)
                    {
                        int numBombs = PlayerPrefs.GetInt("NumberBoxesPowers");
                        PlayerPrefs.SetInt("NumberBoxesPowers", numBombs - 1);
                    }
                }

                if (!ItemsByTime.isItemAvailable("NumberBombsPowers"))
                {
                    if (PlayerPrefs.GetInt("BombPowerActive") == 1)
                    {
                        int numBombs = PlayerPrefs.GetInt("NumberBombsPowers");
                        PlayerPrefs.SetInt("NumberBombsPowers", numBombs - 1);
                    }
                }


                // If both map flags are set, only levelPlayedSE is written.
                if (GameControll.instance.specialEvent)
                {
                    PlayerPrefs.SetInt("levelPlayedSE", numberLvl);
                }
                else if (GameControll.instance.dlcMap)
                {
                    PlayerPrefs.SetInt("levelPlayedDLC", numberLvl);
                }
                else
                {
                    PlayerPrefs.SetInt("levelPlayed", numberLvl);
                }

                // With a cameraControll present, the HUD's onRepeatLevel handles the start;
                // otherwise the level loads by number into "Defend".
                if (GameControll.instance.cameraControll != null)
                {
                    GameControll.instance.cameraControll.gameHuds.onRepeatLevel();
                }
                else
                {
                    GameControll.instance.loadLevelAsync(numberLvl, "Defend");
                }
           

            }
            else
            {
                Debug.Log("NO HAY VIDAS!");
                buttonAddLife.GetComponent<LifeShowGet>().ShowWindow();
                buttonAddLife.GetComponent<LifeShowGet>().activeVideoAd();
            }
        }
    }
}
