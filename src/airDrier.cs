/*
 * Destroys its GameObject 2.33 seconds after Start, ending the effect it carries.
 */
using UnityEngine;
using System.Collections;

public class airDrier : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(killAnimationCoroutine());
	}

	IEnumerator killAnimationCoroutine(){
		yield return new WaitForSeconds(2.33f);
		Destroy(gameObject);
	}
	
}
