/*
 * Handlers in the AnimationEvents region play sword and swap sounds from the game's sound
 * controller, set the intro text from the database and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class VanishingTitle : MonoBehaviour
{
	
	public Text introText;
	public Image sparks;

    public VanishingTitle() {}

	private void Start( )
	{
	}

	private void Update()
	{
	}
	#region AnimationEvents

	public void crashOne(){
		// The clip plays at the world origin, while titleShow plays its clip at the main camera's
		// position.
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swordSound, new Vector3(0,0,0));
		// DEFAULT gameplay shows the "conquer" text; every other gameplay type shows "defend".
		if(GameControll.instance.typeGameplay ==  EnumTypeGameplay.DEFAULT){
			introText.text = GameControll.instance.dataBase.getInGameText("conquer");
		}
		else{
			introText.text = GameControll.instance.dataBase.getInGameText("defend");
		}
	}

	public void crashTwo(){
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swordSound, new Vector3(0,0,0));
	}

	public void titleShow(){
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, Camera.main.transform.position);
	}

	public void disablePanel(){
		this.gameObject.SetActive(false);
	}

	#endregion

}
