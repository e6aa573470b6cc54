/*
 * The goals part of a level window (the map's level window and the game's replay window). set reads
 * the level's template through DataBase.readConditionsForLevel and fills the window's HintsManager
 * with the level's win conditions, as the in-game HUD fills its own. The level is the number on the
 * window's title ("Level 12"), the same label LoadLevel reads; forceLevel writes the level being
 * played onto that title first. Showing the goals leaves the goals of a running game as they were.
 * setStars shows the stars already earned and setDificultySign the sign of a hard level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SetConditions : MonoBehaviour
{
    [SerializeField] private Text txtLvl;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private GameObject dificultySign;

    public void forceLevel()
    {
        txtLvl.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + GameControll.instance.level;
    }

    public void set()
    {
        DataBase dataBase = GameControll.instance.dataBase;
        Hashtable runningConditions = dataBase.winConditions != null ? (Hashtable)dataBase.winConditions.Clone() : null;

        dataBase.readConditionsForLevel(getLevel(), GetComponentInChildren<HintsManager>(true));

        if (runningConditions != null)
        {
            dataBase.winConditions = runningConditions;
        }
    }

    public void setStars(int starCount)
    {
        if (stars == null)
        {
            return;
        }
        for (int i = 0; i < stars.Length; i++)
        {
            if (stars[i] != null)
            {
                stars[i].SetActive(i < starCount);
            }
        }
    }

    public void setDificultySign(bool show)
    {
        dificultySign.SetActive(show);
    }

    // The last word of the title is the level number; without one, the level being played.
    private int getLevel()
    {
        int level;
        if (txtLvl != null)
        {
            string[] splitted = txtLvl.text.Trim().Split(new char[] { ' ' });
            if (int.TryParse(splitted[splitted.Length - 1], out level))
            {
                return level;
            }
        }
        return GameControll.instance.level;
    }
}
