/*
 * Restarts the promo timers, passing each TimerBtn its slot number from 1 to 4.
 */
using UnityEngine;

public class reloadTimers : MonoBehaviour {
	public GameObject promo1;
	public GameObject promo2;
	public GameObject promo3;
	public GameObject promo4;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void recharge(){
		// Promos whose GameObject is inactive are skipped and get no setTime call.
		if(promo1.active){
			promo1.GetComponent<TimerBtn>().setTime(1);				
		}
		if(promo2.active){
			promo2.GetComponent<TimerBtn>().setTime(2);

		}
		if(promo3.active){
			promo3.GetComponent<TimerBtn>().setTime(3);
		}
		if(promo4.active){
			promo4.GetComponent<TimerBtn>().setTime(4);

		}
		
	}
}
