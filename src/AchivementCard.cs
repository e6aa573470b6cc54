/*
 * Holds the text fields and progress slider that display one achievement card; its Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementCard : MonoBehaviour {

	public Text cardDescription;
	public Text cardReward;
	public Text cardID;
	public Text cardCount;
	public Text cardTitle;
	public Slider bar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
