/*
 * Turns a horizontal swipe into a rotation of the cilindro object. Start sets up a SwipeControl on
 * the same GameObject with three steps spanning the whole screen. Update converts its smoothValue
 * into an angle and applies it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeMap : MonoBehaviour {

	//Intento 2
	private Transform[] obj = new Transform[0];
	private SwipeControl swipeCtrl;
	private float maxXPos = 115;
	private float minXPos= 0;
	private float xDist;
	private float xDistFactor;
	public float swipeSmoothFactor = 1f;
    private float rememberYPos;

    public GameObject cilindro;
	// Use this for initialization
	void Start () {
		xDist = maxXPos-minXPos;
		xDistFactor = 1f/xDist;
		
		if(swipeCtrl == null)
		swipeCtrl = gameObject.AddComponent<SwipeControl>();
	
		// All fields are assigned before the explicit Setup call below, so Setup sees the final
		// values.
		swipeCtrl.skipAutoSetup = true;
	
		swipeCtrl.clickEdgeToSwitch = false;
		swipeCtrl.SetMouseRect(new Rect(0, 0, Screen.width, Screen.height));
		swipeCtrl.maxValue = 3;

		swipeCtrl.currentValue = swipeCtrl.maxValue;
        // RoundToInt(3 * 0.5) gives 2, the middle of 0..3, while currentValue starts at the top
        // value 3.
        swipeCtrl.startValue = Mathf.RoundToInt(swipeCtrl.maxValue * 0.5f);
		
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;
		
		swipeCtrl.Setup();
		
		swipeSmoothFactor = 1f/swipeCtrl.maxValue;


    }
	
	// Update is called once per frame
	void Update () {
        // smoothValue * 360 / 3 * 0.03 reduces to smoothValue * 3.6; for example, smoothValue 2
        // gives 7.2, used as the x angle.
        float mundo = swipeCtrl.smoothValue*360/ 3f;
        mundo = mundo * 0.03f;

        cilindro.transform.localRotation = Quaternion.EulerAngles( new Vector3(mundo, cilindro.transform.localRotation.y, cilindro.transform.localRotation.z));
        Debug.Log("Y: " + mundo);
        Debug.Log("" + cilindro.transform.localRotation.y +" "+mundo  );
    }
}
