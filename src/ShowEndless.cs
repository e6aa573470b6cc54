/*
 * Opens the endless window with a sound and an iTween grow. The final scale depends on screen
 * shape: 0.85 when the long side is at least twice the short side, and 1 otherwise. A non-zero
 * inspector override replaces either value in Start.
 */
using UnityEngine;

public class ShowEndless : MonoBehaviour {

	public GameObject windowEndless;
	internal bool extraLargeDevice = false;
	internal float extraLargeDeviceSafeMargin = 0;
	public AudioClip openWindow;
	
	[SerializeField]
	float overrideScale;
	
	float normalScale = 1;

	[SerializeField]
	float eLDOverrideScale;

	float eLDlScale = 0.85f;
	
    
        // Use this for initialization
        void Start ()
	{

		normalScale = overrideScale == 0? normalScale: overrideScale;
		eLDlScale = eLDOverrideScale == 0? eLDlScale: eLDOverrideScale;
		
	}

	public void showEndless()
	{
		AudioSource.PlayClipAtPoint(openWindow,Camera.main.transform.position);
        this.windowEndless.transform.GetChild(3).GetComponent<PowerUpActivation>().loadItems();
        iTween.ScaleTo( this.windowEndless, Vector3.one * (isExtraLargeDevice()? eLDlScale: normalScale) , 0.7f );
	}

	public bool isExtraLargeDevice(){

		var height = Screen.width > Screen.height ? Screen.width:Screen.height;
		var width = Screen.width < Screen.height ? Screen.width:Screen.height;

		// Both sides are ints, so this is integer division. For example, 2436x1125 gives 2 and
		// counts as extra large, while 1920x1080 gives 1. The margin is 9% of the long side, which
		// is 219.24 for 2436.
		if((height/width) >= 2)
		{
			extraLargeDeviceSafeMargin = height *0.09f;
			extraLargeDevice = true;
		}else{
			extraLargeDeviceSafeMargin = 0;
			extraLargeDevice = false;
		}

		return extraLargeDevice;

	}

}
