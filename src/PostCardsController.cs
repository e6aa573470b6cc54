/*
 * Captures the map screen as a postcard, lets the player decorate it, and shares it. Start
 * localizes the labels, records the logo position and margin size as a base, checks the screen
 * shape, and after a delay may take a capture on its own. TakeMapScreenshoot shows the default
 * elements, hides the map UI and adjusts borders and layout, then CreateScreenshot(0) reads a band
 * of the screen into Sceenshot and opens PostWindow. EditScreenshot opens the editor, ChangeImage
 * cycles the decorations, and applyChanges hides the editing controls before CreateScreenshot(1)
 * captures the whole screen again. sharePostCard and CLoseScreenshotWindow both end by destroying
 * Sceenshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PostCardsController : MonoBehaviour {
    [Header("Postcards Windows")]
    [SerializeField] private WindowAnimation PostWindow;
    //Window with preview and share 
    [SerializeField] private GameObject EditWindow;
    //Window with editor panel
    [SerializeField] private GameObject DeafulElementes;
    //Gameover screen for screenshot
    [Header("Default Windows Elements")]
    [SerializeField] private GameObject WoolyLogo;
    //Logo in the gameover elements 
    [Header("PostWindow Elements")]
    [SerializeField] private Text TittleText;
    //Title text
    [SerializeField] private Text DesciptionText;
    //Descriptism text
    [SerializeField] private Text ShareButonText;
    //Share button text
    [SerializeField] private Text UIButonText;
    //Return button text
    [SerializeField] private Image SceenShootPreview;
    //Screenshot Preview
    [SerializeField] private GameObject ScreenshotMargin;
    //Screenshot background
    [Header("EditWindow Elements")]
    [SerializeField] private Image BackgroundScreenshot;
    //Background in the editor
    [SerializeField] private GameObject EditPanel;
    //Panel to edit
    [SerializeField] private GameObject TapTextLeft;
    //Text to indicate to tap and change the image
    [SerializeField] private GameObject TapTextRigth;
    //Text to indicate to tap and change the image
    [SerializeField] private Image leftImage;
    //Image editable on the left
    [SerializeField] private Image rigthImage;
    //Image editable on the right
    [SerializeField] private GameObject screnshootTextObject;
    //Screenshot text that is used when we upload the image but no edit it
    [SerializeField] private Button TopButtonLeft;
    //Button left
    [SerializeField] private GameObject applyButton;
    //Button to apply
    [SerializeField] private Button TopButtonRigth;
    //Button rigth
    [SerializeField] private Image TopLeftImage;
    //Background in the editor
    [SerializeField] private Image TopRigthImage;
    //Background in the editor
    [SerializeField] private InputField UserText;
    //Input to write de text in the screenshot when is edited
    [SerializeField] private GameObject UserTextObject;
    //Object to disable the input when we not editing
    [SerializeField] private Text ScreenshotText;
    //Text that apear when we change de screenshoot not edited on it
    [SerializeField] private Sprite[] personalizationImages;
    //Array of images to assign to the postcard background
    [Header("UI")]
    [SerializeField] private GameObject CanvasUi;
    //Ui in map
    [SerializeField] private GameObject MapPortrail;
    //portrail in map
    [Header("Captured Area Bounds")]
    [Range(0f, 1f)]
    private float BorderTop = 0.1f;
    [Range(0f, 1f)]
    private float BorderBottom = 0.1f;
    /// <summary>
    /// Left and right borders stay at 0, so captures always span the full width.
    /// </summary>
    [Range(0f, 1f)]
    private float BorderLeft;
    [Range(0f, 1f)]
    private float BorderRight;
    /// <summary>
    /// Full screen size, recorded only by the edited capture.
    /// </summary>
    private int width;
    private int height;
    /// <summary>
    /// Texture of the latest capture, created in CreateScreenshot and destroyed on close or share.
    /// </summary>
    private Texture2D Sceenshot;
    /// <summary>
    /// Indices into personalizationImages for the two decorations; AssignImage wraps them to 0 at
    /// the array length.
    /// </summary>
    private int leftImageIndex;
    private int RigthImageIndex;
    private Vector3 initialPlacementForDefault;
    private int databaseLevel;
    private int CurrentWorld;
    /// <summary>
    /// The feature unlocks once the highest level passes this value, or at exactly this level.
    /// </summary>
    private int screenShotUnlockLevel = 13;
    private int screenShotLevel;
    /// <summary>
    /// Seconds AutomaticScreenshot waits before checking progress.
    /// </summary>
    private int autimaticScreenshootTimer = 3;
    /// <summary>
    /// Subtracted from each world's 25-level block to find the auto-capture level: world 0 gives 25
    /// - 22 = 3, world 1 gives 50 - 22 = 28.
    /// </summary>
    private int levelDifference = 22;
    /// <summary>
    /// Set by IsSquareDevice and read by TakeMapScreenshoot to choose a layout.
    /// </summary>
    private bool squareCheck;
    /// <summary>
    /// Margin size at start, used as the base for each layout change so offsets do not build up
    /// over repeated captures.
    /// </summary>
    private Vector2 InitialScaleMargin;

    void Start() {
        initialPlacementForDefault = WoolyLogo.transform.localPosition;
        // Must run before any capture so that squareCheck is set.
        IsSquareDevice();
        TittleText.text = GameControll.instance.dataBase.getInGameText("cards_a");
        DesciptionText.text = GameControll.instance.dataBase.getInGameText("cards_st");
        ShareButonText.text = GameControll.instance.dataBase.getInGameText("shareFB");
        UIButonText.text = GameControll.instance.dataBase.getInGameText("cards_nb");
        InitialScaleMargin = ScreenshotMargin.GetComponent<RectTransform>().sizeDelta;
        // Checks progress after a delay so a qualifying level triggers a postcard without player
        // input.
        StartCoroutine(AutomaticScreenshot());
    }

    [ContextMenu("Take Screenshot")]
    public void TakeMapScreenshoot() {
        // The default elements must be visible and the map UI hidden now, since the capture reads
        // the next rendered frame.
        DeafulElementes.SetActive(true);
        CanvasUi.SetActive(false);
        MapPortrail.SetActive(false);
        // Tall devices use 0.2 borders, a narrower, taller margin and a logo raised 150 units
        // above its start position.
        if(GameControll.instance.extraLargeDevice){
            BorderBottom = 0.2f;
            BorderTop = 0.2f;
            ScreenshotMargin.GetComponent<RectTransform>().sizeDelta = new Vector2(InitialScaleMargin.x - 20, InitialScaleMargin.y + 74);
            WoolyLogo.transform.localPosition = new Vector3(initialPlacementForDefault.x, initialPlacementForDefault.y + 150, initialPlacementForDefault.z);
        }
        // Square screens only enlarge the margin; the borders keep their current values, which
        // start at 0.1 each.
        if (squareCheck) {
            ScreenshotMargin.GetComponent<RectTransform>().sizeDelta = new Vector2(InitialScaleMargin.x + 80, InitialScaleMargin.y + 86);
        }
        // Every other screen uses the tall-device borders and logo offset with the square-screen
        // margin.
        if (!squareCheck && !GameControll.instance.extraLargeDevice){
          BorderBottom = 0.2f;
          BorderTop = 0.2f;
          ScreenshotMargin.GetComponent<RectTransform>().sizeDelta = new Vector2(InitialScaleMargin.x + 80, InitialScaleMargin.y + 86);
          WoolyLogo.transform.localPosition = new Vector3(initialPlacementForDefault.x, initialPlacementForDefault.y + 150, initialPlacementForDefault.z);
        }
      // Type 0 is the first capture, which fills both the preview and the editor background.
      StartCoroutine(CreateScreenshot(0));
    }

    public void CLoseScreenshotWindow() {
        PostWindow.HideWindow();
        Destroy(Sceenshot);
    }

    /// <summary>
    /// Opens the editor with empty user text and shows the decorations last chosen, since the
    /// indices persist between sessions.
    /// </summary>
    public void EditScreenshot() {
        EditWindow.SetActive(true);
        TopButtonLeft.interactable = true;
        TopButtonRigth.interactable = true;
        TapTextRigth.SetActive(true);
        TapTextLeft.SetActive(true);
        EditPanel.SetActive(true);
        UserText.text = string.Empty;
        UserTextObject.SetActive(true);
        screnshootTextObject.SetActive(false);
        applyButton.SetActive(true);
        leftImage.sprite = personalizationImages[leftImageIndex];
        rigthImage.sprite = personalizationImages[RigthImageIndex];
    }

    /// <summary>
    /// Hides every editing control and shows the typed text before capturing, so the new image
    /// holds only the finished postcard.
    /// </summary>
    public void applyChanges() {
        TopButtonLeft.interactable = false;
        TopButtonRigth.interactable = false;
        TapTextRigth.SetActive(false);
        EditPanel.SetActive(false);
        TapTextLeft.SetActive(false);
        ScreenshotText.text = UserText.text;
        UserTextObject.SetActive(false);
        applyButton.SetActive(false);
        screnshootTextObject.SetActive(true);
        StartCoroutine(CreateScreenshot(1));
    }

    /// <summary>
    /// Encoding happens before Destroy, so the PNG on disk outlives the texture; the fixed file
    /// name is overwritten on each share.
    /// </summary>
    public void sharePostCard() {
        GameControll.instance.ClearCache();
        string path = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(path, Sceenshot.EncodeToPNG());
        Destroy(Sceenshot);
        new NativeShare().AddFile(path).SetSubject("WoolyBlast").SetText(GameControll.instance.dataBase.getInGameText("ShareC")).Share();
        PostWindow.HideWindow();

    }

    /// <summary>
    /// Side 0 advances the left decoration; any other value advances the right one.
    /// </summary>
    public void ChangeImage(int side) {
        if (side == 0) {
            leftImageIndex++;
            leftImageIndex = AssignImage(leftImageIndex, leftImage);
        }
        else {
            RigthImageIndex++;
            RigthImageIndex = AssignImage(RigthImageIndex, rigthImage);
        }
    }

    /// <summary>
    /// Wraps an index equal to the array length back to 0 and makes the image opaque again. A null
    /// entry makes the image transparent and keeps its old sprite. With 4 sprites, index 4 becomes
    /// 0. Opacity is set back to 1 only at that wrap.
    /// </summary>
    private int AssignImage(int index, Image imageToChange) {
        if (index == personalizationImages.Length) {
            index = 0;
            Color c = imageToChange.color;
            c.a = 1f;
            imageToChange.color = c;
        }
        if (personalizationImages[index] != null) {
            imageToChange.sprite = personalizationImages[index];
        }
        else {
            Color c = imageToChange.color;
            c.a = 0f;
            imageToChange.color = c;
        }
        return index;
    }

    /// <summary>
    /// Treats a screen as square when its long side divided by its short side is at most 1.4:
    /// 1024x768 gives 1.33 and is square, 1920x1080 gives 1.78 and is not. Stores the result in
    /// squareCheck and returns it.
    /// </summary>
    public bool IsSquareDevice() {
        float maximunScreenResolution = Screen.width > Screen.height ? Screen.width : Screen.height;
        float minimunScreenResolution = Screen.width < Screen.height ? Screen.width : Screen.height;
        bool isSquare = false;

        float diferenceScreen = maximunScreenResolution / minimunScreenResolution;
        if (diferenceScreen <= 1.4f) {
            isSquare = true;
            squareCheck = true;
        }
        else {
            isSquare = false;
            squareCheck = false;
        }
        return isSquare;
    }

    IEnumerator AutomaticScreenshot() {
        yield return new WaitForSeconds(autimaticScreenshootTimer);
        // Derives the current world from the highest level reached, then the one level in that
        // world that earns a postcard.
        databaseLevel = SqlQuery.getMaxLevel();
        CurrentWorld = GameControll.instance.GetWorldNumber(databaseLevel);
        screenShotLevel = ((CurrentWorld + 1) * 25) - levelDifference;
        // Above the unlock level the flag is just set, with no capture.
        if (databaseLevel > screenShotUnlockLevel && PlayerPrefs.GetInt("SreenshotUnlock") == 0) {
            PlayerPrefs.SetInt("SreenshotUnlock", 1);
        }
        // Captures once at the world's postcard level after unlock; PostcardIndex blocks a repeat
        // for the same or a lower level.
        if (databaseLevel == screenShotLevel && PlayerPrefs.GetInt("PostcardIndex") < databaseLevel && PlayerPrefs.GetInt("SreenshotUnlock") != 0) {
            PlayerPrefs.SetInt("PostcardIndex", databaseLevel);
            TakeMapScreenshoot();
        }
        // Reaching exactly the unlock level for the first time both unlocks the feature and takes
        // the first postcard.
        if (databaseLevel == screenShotUnlockLevel && PlayerPrefs.GetInt("PostcardIndex") < databaseLevel && PlayerPrefs.GetInt("SreenshotUnlock") == 0) {
            PlayerPrefs.SetInt("PostcardIndex", databaseLevel);
            PlayerPrefs.SetInt("SreenshotUnlock", 1);
            TakeMapScreenshoot();
        }
    }

    IEnumerator CreateScreenshot(int type) {
        // Waits for the end of the frame so ReadPixels sees the fully rendered frame, including
        // the elements just switched on.
        yield return new WaitForEndOfFrame();
        // With height 1000 and borders of 0.2, resY = 1000 - 200 - 200 = 600 and startPosY = 200,
        // so the middle band is read; ReadPixels counts rows from the bottom.
        int resY = Mathf.RoundToInt(Screen.height - (Screen.height * BorderTop) - (Screen.height * BorderBottom));   //calculate captured with BorderTop and BorderBottom
        int startPosX = Mathf.RoundToInt(Screen.width * BorderLeft);
        int startPosY = Mathf.RoundToInt(Screen.height * BorderBottom);
        int resX = Mathf.RoundToInt(Screen.width - (Screen.width * BorderLeft) - (Screen.width * BorderRight));
        if (type == 0) {
            Sceenshot = new Texture2D(resX, resY, TextureFormat.RGB24, false);
            Sceenshot.ReadPixels(new Rect(startPosX, startPosY, resX, resY), 0, 0); //read 
            Sceenshot.Apply();
            // The map UI is restored only after the pixels are read.
            DeafulElementes.SetActive(false);
            CanvasUi.SetActive(true);
            MapPortrail.SetActive(true);
            // The preview and the editor background get separate sprites over the same texture.
            SceenShootPreview.sprite = Sprite.Create(Sceenshot, new Rect(0, 0, resX, resY), new Vector2(0.5f, 0.5f));
            BackgroundScreenshot.sprite = Sprite.Create(Sceenshot, new Rect(0, 0, resX, resY), new Vector2(0.5f, 0.5f));
            PostWindow.ShowWindow();
        }
        else {
            // The edited capture takes the whole screen minus one pixel column and replaces the
            // preview.
            width = Screen.width;
            height = Screen.height;
            Texture2D previousScreenshot = Sceenshot;
            Sprite previousPreview = SceenShootPreview.sprite;
            Sceenshot = new Texture2D(width - 1, height, TextureFormat.RGB24, false);
            Sceenshot.ReadPixels(new Rect(0, 0, width - 1, height), 0, 0); //read 
            Sceenshot.Apply();
            SceenShootPreview.sprite = Sprite.Create(Sceenshot, new Rect(0, 0, width - 1, height), new Vector2(0.5f, 0.5f));
            // Destroys the old preview sprite; after a first capture it is a different sprite from
            // the editor background.
            if (previousPreview != null && previousPreview != BackgroundScreenshot.sprite) {
                Destroy(previousPreview);
            }
            // Keeps the old texture while the editor background still draws from it, as it does
            // right after the first capture, and destroys older edited textures.
            if (previousScreenshot != null && (BackgroundScreenshot.sprite == null || previousScreenshot != BackgroundScreenshot.sprite.texture)) {
                Destroy(previousScreenshot);
            }
            EditWindow.SetActive(false);
        }
    }
}
