/*
 * Rocks this object between +7 and −7 degrees on local Z without end. Each DOTween rotation's
 * completion callback starts the opposite swing with the same duration.
 */
using UnityEngine;
using DG.Tweening;
public class RotationPingPong : MonoBehaviour {

	public bool initialDir;

	// Use this for initialization
	void Start () {
		// initialDir picks the first side and the swing time: 5 seconds toward +7, or 4 seconds
		// toward −7.
		if (initialDir) {
			rotatePP (true,5f);
		} else {
			rotatePP (false,4f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void rotatePP (bool dir, float speed){
		if (dir == true) {
			transform.DOLocalRotate (new Vector3 (0, 0, 7), speed).OnComplete (delegate {
				rotatePP (!dir, speed);
			}).SetEase (Ease.InOutSine, 1, -1);
		} else {
			transform.DOLocalRotate (new Vector3 (0, 0, -7), speed).OnComplete (delegate {
				rotatePP (!dir, speed);
			}).SetEase (Ease.InOutSine, 1, -1);
		}
	}
}
