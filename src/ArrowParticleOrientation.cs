/*
 * Points the arrow by setting its local rotation: y stays at 180 and z picks the direction, with
 * 180 for right, 0 for left, -90 for top and 90 for down.
 */
using UnityEngine;

public class ArrowParticleOrientation : MonoBehaviour {

	public Transform arrow;

	// Use this for initialization
	void Start () {
	
	}

	public void arrowRight(){
		arrow.localRotation = Quaternion.Euler(0, 180, 180);
	}
	public void arrowLeft(){
		arrow.localRotation = Quaternion.Euler(0, 180, 0);
	}
	public void arrowTop(){
		arrow.localRotation = Quaternion.Euler(0, 180, -90);
	}
	public void arrowDown(){
		arrow.localRotation = Quaternion.Euler(0, 180, 90);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
