/*
 * Captures the screen in game and shares it. TakeScreenshot switches on enableItems, switches off
 * disableItems, plays the shutter sound and sets grab. The camera's next OnPostRender copies the
 * frame into a texture and reverses those switches. ShareScreenshot writes the texture to a PNG in
 * the temporary cache, destroys it and passes the file to NativeShare.
 */
using UnityEngine;
using System.IO;

public class ScreenShoot : MonoBehaviour {

    private Texture2D Sceenshot;
    private bool grab;
    public GameObject[] enableItems;
    public GameObject[] disableItems;

    /// <summary>
    /// Screen size is read at each capture, so a resolution or orientation change is seen.
    /// </summary>
    private int width;
    private int height;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides enableItems and shows disableItems again, which is the reverse of OnEnableItems.
    /// </summary>
    public void OnDisableItems() {
        if (enableItems != null)
        {
            foreach (GameObject enableItem in enableItems)
            {
                enableItem.SetActive(false);
            }
        }

        if (disableItems != null)
        {
            foreach (GameObject disableItem in disableItems)
            {
                disableItem.SetActive(true);
            }
        }
    }

    public void OnEnableItems()
    {
        if (enableItems != null)
        {
            foreach (GameObject enableItem in enableItems)
            {
                enableItem.SetActive(true);
            }
        }

        if (disableItems != null)
        {
            foreach (GameObject disableItem in disableItems)
            {
                disableItem.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unity calls OnPostRender only for a component on a camera, after that camera renders, so
    /// this component must sit on the capturing camera.
    /// </summary>
    public void OnPostRender()
    {
        if (grab)
        {
            // One column less than the screen width is copied, as RGB with no mipmaps; a 1080×1920
            // screen gives a 1079×1920 texture.
            width = Screen.width;
            height = Screen.height;
            if (Sceenshot != null) Object.Destroy(Sceenshot);
            Sceenshot = new Texture2D(width - 1, height, TextureFormat.RGB24, false);
            Sceenshot.ReadPixels(new Rect(0, 0, width - 1, height), 0, 0);
            Sceenshot.Apply();

            grab = false;

            OnDisableItems();
        }
    }

    public void TakeScreenshot()
    {
        
        OnEnableItems();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.cameraShuter, GameControll.instance.soundControll.transform.position);
        grab = true;
    }

    /// <summary>
    /// A capture must come first: Sceenshot is empty until OnPostRender runs and is destroyed here,
    /// so every share needs a new TakeScreenshot.
    /// </summary>
    public void ShareScreenshot()
    {
        GameControll.instance.ClearCache();            

        // The same file name is used every time, so each share overwrites the previous image.
        string path = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(path, Sceenshot.EncodeToPNG());
        Object.Destroy(Sceenshot);

        new NativeShare().AddFile(path)
            .SetSubject("WoolyBlast").SetText(GameControll.instance.dataBase.getInGameText("ShareC"))
            .Share();
        
    }

}
