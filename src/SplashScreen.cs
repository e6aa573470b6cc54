using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SplashScreen : MonoBehaviour {
	
	public float delaytime = 1.0f;
	private bool done = false;
	
	private float timer;
	
	// Use this for initialization
	void Start () {
		timer = delaytime;
		
		StartCoroutine("countdown");
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		
		if ( timer <= 0 )
		{
			if ( done ) SceneManager.LoadScene(1);
		}
	}
	
	IEnumerator countdown()
	{
		yield return null;
		
		done = true;
	}
}
