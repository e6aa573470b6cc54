/*
 * Slides a tab menu between the showTab and hideTab markers at 2000 units per second while move is
 * set, heading for showTab when open is false and for hideTab when it is true. Update flips open
 * and clears move once the menu's y, cut to an int, reaches the target's y. clickOpenTab starts a
 * slide and swaps the button icon, while clickOpenTab2 starts a slide toward hideTab only if none
 * is running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OpenTab : MonoBehaviour {

	public GameObject tabMenu;
	public Image iconBtn;
	public Sprite openImg;
	public Sprite closeImg;
	public bool open;
	Vector3 finalPos;
	public Canvas canvasTab;
	public GameObject showTab;
	public GameObject hideTab;
	public bool close = true;
	bool move;
	public float speed = 1000;



	void Start () {
		Debug.Log ("posY" + tabMenu.transform.position.y);
		Debug.Log ("LocalposY" + tabMenu.transform.localPosition.y);
	}
	
	void Update () {
		if(move){
			
			if(!open){
				float step = 2000f * Time.deltaTime;
				tabMenu.transform.position = Vector3.MoveTowards(tabMenu.transform.position, showTab.transform.position, step);

			}else{
				float step = 2000f * Time.deltaTime;
				tabMenu.transform.position = Vector3.MoveTowards(tabMenu.transform.position, hideTab.transform.position, step);
			}
		}

		if((int)tabMenu.transform.position.y >= (int)showTab.transform.position.y && !open){
			move = false;
			open = true;
		}
		if((int)tabMenu.transform.position.y <= (int)hideTab.transform.position.y && open ){
			move = false;
			open = false;
		}
	}

	public void clickOpenTab(){
		move = true;
		if(!open){			
			iconBtn.sprite = closeImg;
		}else{			
			iconBtn.sprite = openImg;
		}
	}

	public void clickOpenTab2(){
		
		if(!move){
			move = true;
			open = true;
			iconBtn.sprite = openImg;
		}
		
	}
}
