/*
 * After 1.5 seconds, starts a 1000-second DOTween scale shake with a small per-axis strength, one
 * vibration and no fade out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BalloonBounce : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(startShake());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator startShake(){
		yield return new WaitForSeconds(1.5f);
		transform.DOShakeScale(1000,new Vector3(0.08f, 0.05f , 0.08f),1,90,false);
	}
}
