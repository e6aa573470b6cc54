/*
 * Spins this object around Z every frame at multiplier degrees per second, starting from 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotationJail : MonoBehaviour {

	private float multiplier = 100;
	private bool stopit;
	public Transform jaula1;
	public Transform jaula2;
	public Transform jaula3;
	public Transform myCamera;

	// Use this for initialization
	void Start () {
		
	}
	IEnumerator rotationJail(){
		int cont = 0;
		while (cont <= 360) {
			if (cont == 360){
				cont = 0;
			}
			transform.Rotate(new Vector3 (0, 0, cont));
			cont ++;
			yield return new WaitForSeconds (1f);
		}

	}

	
	// Update is called once per frame
	void Update () {
		if (stopit) {
			// The slowdown is applied per frame, not per second, so its length depends on frame
			// rate: 100 / 0.3 ≈ 334 frames, about 5.6 seconds at 60 fps. Once multiplier drops
			// below zero, rotation stops.
			multiplier = multiplier - 0.3f;
		}

		if (multiplier >= 0) {
			transform.Rotate (new Vector3 (0f, 0f, Time.deltaTime * multiplier));
		}
	}

	public void stop(){
		stopit = true;
	}
}
