/*
 * Saves Screenshot.png whenever Space is pressed, at sizeMultiplier times the screen resolution.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotRender : MonoBehaviour 
{
    public int sizeMultiplier;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
        {
            ScreenCapture.CaptureScreenshot("Screenshot.png", sizeMultiplier);
        }
	}
}
