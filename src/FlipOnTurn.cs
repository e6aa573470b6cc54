/*
 * Mirrors the object horizontally by negating its x scale when its z position starts decreasing,
 * and mirrors it back when z starts increasing; isLeft makes each change of direction flip only
 * once.
 */
using UnityEngine;

public class FlipOnTurn : MonoBehaviour {
	Vector3 prevFrame = Vector3.one;
	Vector3 currentFrame = Vector3.one;
	bool isLeft = false;
	void Update () {
		currentFrame = transform.position;
		if(prevFrame[2]>currentFrame[2] && isLeft==false){
			print("left");
			var ls = transform.localScale;
			ls.x*=-1;
			transform.localScale = ls;
			isLeft = true;
		}else if(prevFrame[2]<currentFrame[2] && isLeft==true){
			print("right");
			var ls = transform.localScale;
			ls.x*=-1;
			transform.localScale = ls;
			isLeft = false;
		}
		prevFrame = transform.position;
	}
}
