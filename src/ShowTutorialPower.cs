/*
 * At startup, shows the power tutorial and its pointing hand to players at level 25 or above who
 * have not had the roulette tutorial.
 */
using UnityEngine;

public class ShowTutorialPower : MonoBehaviour {


	public GameObject tutorial;
    public GameObject hand;

    
        // Use this for initialization
        void Start ()
	{
        if (SqlQuery.getMaxLevel() >= 25 && PlayerPrefs.GetInt("TutoRuleta") == 0 && PlayerPrefs.GetInt("TutoPower") == 0)
        {
            // TutoPower is set before showing, so later starts skip the tutorial.
            PlayerPrefs.SetInt("TutoPower", 1);
            showTuto();
        }
    }

    // Update is called once per frame
    void Update ()
	{

	}

    public void showTuto()
    {
        tutorial.SetActive(true);
        hand.SetActive(true);
    }

    public void closeTuto()
    {
        tutorial.SetActive(false);
        hand.SetActive(false);
    }
}
