/*
 * A marker that follows an NPC's target height while staying at whichever of two pivots is nearer,
 * with its arrow flipped to match that side. Navigator sets every link right after instantiating
 * it, before Start reads npcToFollow.portrait.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class Neddle : MonoBehaviour {

	public Transform arrow;
	public Transform portrait;
	public Transform targetToFollow;
	public NPC npcToFollow;
	public Transform leftPivot;
	public Transform rightPivot;
	public bool left;
	public float extraX;
	public bool neddleIsOn=true;
	void Start () {
		beatCoroutine ();
		portrait.GetComponent<Renderer> ().material = npcToFollow.portrait;
	}
	
	void Update () {
		if (targetToFollow != null) {
			// The nearer pivot wins, and ties go to the right. extraX is added on the left and
			// subtracted on the right, so the offset is mirrored. The world y is then copied from
			// the target, replacing the local y set just above.
			if (Vector3.Distance (leftPivot.position, targetToFollow.position) < Vector3.Distance (rightPivot.position, targetToFollow.position)) {
				left = true;
				transform.localPosition = new Vector3 (leftPivot.localPosition.x + extraX, targetToFollow.localPosition.y, leftPivot.localPosition.z);
				transform.position = new Vector3 (transform.position.x, targetToFollow.position.y, transform.position.z);

				// The rotation is reassigned only when it differs from the wanted angle.
				if (arrow.rotation.eulerAngles.z != 180) {
					arrow.localRotation = Quaternion.Euler (0, 0, 180);
				}
			} else {
				left = false;
				transform.localPosition = new Vector3 (rightPivot.localPosition.x-extraX, targetToFollow.localPosition.y, rightPivot.localPosition.z);
				transform.position = new Vector3 (transform.position.x, targetToFollow.position.y, transform.position.z);
				if (arrow.rotation.eulerAngles.z != 0) {
					arrow.localRotation = Quaternion.Euler (0, 0, 0);
				}
			}
		}
	}

	public void needleOn(){
		GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkPortrait (portrait, left);
		arrow.gameObject.SetActive (true);
		portrait.gameObject.SetActive (true);
		neddleIsOn = true;
	}
	public void needleOff(){
		arrow.gameObject.SetActive (false);
		portrait.gameObject.SetActive (false);
		neddleIsOn = false;
	}

	/// <summary>
	/// Starts a looping iTween punch scale of 0.2 on x and y, lasting 0.5 seconds after a 1 second
	/// delay.
	/// </summary>
	public void beatCoroutine(){
		Hashtable pars = new Hashtable ();
		pars.Add ("amount", new Vector3 (0.2f, 0.2f, 0));
		pars.Add ("delay", 1f);
		pars.Add ("looptype", iTween.LoopType.loop);
		pars.Add ("time", 0.5f);
		iTween.PunchScale ( gameObject, pars);
	}
}
