/*
 * Drives the map screen's button locks and its one-time feature tutorials. Awake reads the
 * player's highest level once, locks the roulette and endless buttons that are still out of reach,
 * and starts ShowTutorial. ShowTutorial uses that level and the stored TutorialCount to pick at
 * most one tutorial. A shown tutorial turns on the overlay through Initialize, lifts or covers the
 * target button, places the pointing hand and turns the tiger dialog with chooseTigerDirection.
 * The next mouse press, handled in Update, or a call to closeTutorial hides it all again. State is
 * shared through PlayerPrefs keys such as TutorialCount, tutorialFlag, WinStars and TutorialBoost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class ShowButtonUI : MonoBehaviour
{

    public RouletteButtonController rouletteBC;          //objeto ruleta que se enciende 
    public ButtonController endless;         //Objeto endless que se enciende
    public GameObject ExitButton;         //boton de para no exit
    public Text txtEndlessLVL;
    public GameObject Imageshop;         //Objeto de la tienda interfaz

    public GameObject shopButton;         //Objeto de la tienda interfaz
    public GameObject DlcImage;             //Objeto de la imagen DLC interfaz
    public GameObject DlcButton;              //Objeto del boton del DLC interfaz
    public GameObject starjar;               //Objeto de la estrella de recompensas interfaz
    public GameObject starjarFull;           //Objeto de la estrella llena de recompensas interfaz
    public GameObject ContestButton;              //Objeto del boton del concurso
    public GameObject ContestImage;              //Objeto de la imagen del concurso
    public Text btn_Endless_text, btn_Shop_text;
    public GameObject tutorialComponent;
    public SkeletonGraphic spineTigerDialog;
    public GameObject dialogTutorialMAP;
    public Text dialogText;
    public Text tapContinue;
    public GameObject hand;
    public GameObject backPanel;
    public MoveOnPath levelWindowController;
    public PowerUpActivation givePowerUpController;
    public Text scoreStar2;
    public ManagerWindow_v2 WindowMan;
    public GameObject Buttonbosster, Imagenbosster;
    /// <summary>
    /// Set only by DlcTutorial, so that the next press in Update also hides DlcImage; it is cleared
    /// there.
    /// </summary>
    private bool isItDlcTutorial = false;
    /// <summary>
    /// Captured in Awake before any tutorial moves the dialog, so DlcTutorial can place the dialog
    /// 200 units below this starting spot each time.
    /// </summary>
    private Vector3 originalDialogPosition;
    /// <summary>
    /// The hand's rotation as authored; DlcTutorial restores it before rotating, so repeated DLC
    /// tutorials start from the same pose.
    /// </summary>
    private Quaternion originalHandRotation;

    /// <summary>
    /// Highest level read once in Awake; Update, ShowTutorial and closeTutorial all switch on this
    /// cached value, so it does not follow later progress while this object lives.
    /// </summary>
    int maxLVL;
    public Canvas tutorialCanvas;
    /// <summary>
    /// Seconds waited before a tutorial appears; waittoShowTutorial waits one second more, for 2.8
    /// s with the default.
    /// </summary>
    public float tutorialsDelay = 1.8f;
    /// <summary>
    /// World-space offsets for the hand. For top-row buttons the hand goes 0.5 left and 0.2 below
    /// the button: a button at (2, 3) puts the hand at (1.5, 2.8). The bottom-bar values lift the
    /// hand and the cover image above the shop or DLC and contest buttons.
    /// </summary>
    private float
        TutorialOffsetX = -0.5f,
        TutorialOffsetY = -0.2f,
        BottomBarTutorialOffset = 0.9f,
        BottomBarDlcTutorialOffset = 0.7f;

    void Awake()
    {
        // WinStars is cleared on every load, so the claim branch in Update only runs after other
        // code sets it to 1 during this scene.
        PlayerPrefs.SetInt("WinStars", 0);
        // Cached before ShowButtonUICanvas and ShowTutorial run.
        maxLVL = SqlQuery.getMaxLevel();
        ShowButtonUICanvas();

        if(dialogTutorialMAP != null)
            originalDialogPosition = dialogTutorialMAP.transform.localPosition;

        if (hand != null)
            originalHandRotation = hand.transform.localRotation;

        // WinStars was zeroed above, so the outcome here turns on the five references being
        // assigned; scenes without them never start a tutorial.
        if (PlayerPrefs.GetInt("WinStars") != 1
            && starjar != null 
            && starjarFull != null 
            && rouletteBC != null 
            && Imageshop != null
            && endless != null)
        {
            // Reset before the coroutine, which sets it back to 1 only when a tutorial actually
            // triggers.
            PlayerPrefs.SetInt("tutorialFlag", 0);
            StartCoroutine(ShowTutorial());
        }
    }

    /// <summary>
    /// indexOrigin is a button's sibling index before a tutorial lifts it. indexDestiny is the
    /// sibling index of tutorialComponent, taken in Initialize, into which the button is moved.
    /// Update and closeTutorial restore indexOrigin.
    /// </summary>
    int indexOrigin, indexDestiny;
    /// <summary>
    /// Level value that selects the endless tutorial in every switch on maxLVL; closeTutorial uses
    /// the same number as a literal.
    /// </summary>
    const int EndlessLevelCase = 1050;
    /// <summary>
    /// Copy of the stored TutorialCount. Each tutorial needs one exact count, so they run in a
    /// fixed order: 0 star jar, 1 booster, 2 roulette, 3 shop, 4 contest, 5 endless.
    /// </summary>
    int TutorialIndex;

    void Start()
    {
        // Each label is filled only if it is assigned, so scenes that lack one of the buttons
        // still load.
        if(btn_Endless_text != null)
        btn_Endless_text.text = GameControll.instance.dataBase.getInGameText("Endless_b");
        if (btn_Shop_text != null)
            btn_Shop_text.text = GameControll.instance.dataBase.getInGameText("n_store"); 
    }

    void Update()
    {
        // Any press closes the tutorial, and this cleanup runs on every press, whether or not a
        // tutorial is showing.
        if (Input.GetMouseButtonDown(0))
        {
            // WinStars at 1 means a reward is ready: the flag is cleared and the full jar hidden
            // before the gift and window calls run, so the branch fires once per award.
            if (PlayerPrefs.GetInt("WinStars") == 1)
            {
                PlayerPrefs.SetInt("WinStars", 0);
                starjarFull.SetActive(false);
                StackSQL.YesAvailable("Get_giftlvl");
                WindowMan.getWindowToShow();
            }
            else
            {
                // Undoes what ShowTutorial did for the current level. Lifted buttons go back to
                // indexOrigin, and the shop and contest cover images are hidden.
                switch (maxLVL)
                {
                    case 4:
                        starjar.transform.SetSiblingIndex(indexOrigin);
                        break;
                    case 9:
                        rouletteBC.transform.SetSiblingIndex(indexOrigin);
                        break;
                    case EndlessLevelCase:
                        endless.transform.SetSiblingIndex(indexOrigin);
                        break;
                    case 17: Imageshop.SetActive(false);
                        break;
                    case 24: ContestImage.SetActive(false);
                        break;
                }
            }
            if (isItDlcTutorial)
            {
                DlcImage.SetActive(false);
                isItDlcTutorial = false;
            }
            // Gives back the canvas sorting that waittoShowTutorial overrides for the booster
            // tutorial.
            tutorialCanvas.overrideSorting = false;
            PlayerPrefs.SetInt("TutorialBoost", 0);
            backPanel.SetActive(false);
            dialogTutorialMAP.SetActive(false);
            hand.SetActive(false);
            Imagenbosster.SetActive(false);
            PlayerPrefs.SetInt("TutorialBoost", 0);
        }
    }

    /// <summary>
    /// Locks buttons the player cannot use yet: roulette below level 9 and endless below the level
    /// stored in the database. Nothing is changed when the level is high enough.
    /// </summary>
    public void ShowButtonUICanvas()
    {
        // The roulette values are read here but its unlock level is the fixed 9 below.
        List<string> states = StackSQL.getValues("Roulette");
        int val = 9;
        if (SqlQuery.getMaxLevel() < val)
        {
            if (rouletteBC != null)
            {
                rouletteBC.unlockLvl = val;
                rouletteBC.ButtonState = ButtonController.ButtonStates.Locked;
            }
        }
        states = StackSQL.getValues("Endless");
        // The endless unlock level is the sixth entry of the stored values. int.Parse throws if
        // that entry is not a number, and indexing throws if there are fewer than six entries.
        val = int.Parse(states[5]);
        if (SqlQuery.getMaxLevel() < val)
        {
            // The lock is applied only when the level text is assigned as well as the button.
            if (endless!= null && txtEndlessLVL != null)
            {
                endless.unlockLvl = val;
                endless.ButtonState = ButtonController.ButtonStates.Locked;
            }
        }

    }

    /// <summary>
    /// Shows at most one tutorial for the cached level. In each branch TutorialCount is raised
    /// before waiting, so leaving the scene during the delay still marks that tutorial as seen.
    /// Levels with no case show nothing.
    /// </summary>
    IEnumerator ShowTutorial()
    {
        TutorialIndex = PlayerPrefs.GetInt("TutorialCount");

        switch (maxLVL)
        {
            case 4:
                {
                    // Saved even when the count does not match, so Update and closeTutorial
                    // restore this position on every press at this level.
                    indexOrigin = starjar.transform.GetSiblingIndex();
                    if (TutorialIndex == 0)
                    {
                        PlayerPrefs.SetInt("tutorialFlag", 1);
                        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
                        yield return new WaitForSeconds(tutorialsDelay);
                        // Must run before SetSiblingIndex below, because it is what reads
                        // indexDestiny; otherwise the button would go to the default index 0.
                        Initialize();
                        starjar.transform.SetSiblingIndex(indexDestiny);
                        dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialStar1");
                        hand.transform.position = new Vector3(starjar.transform.position.x + TutorialOffsetX, starjar.transform.position.y + TutorialOffsetY, starjar.transform.position.z);
                        chooseTigerDirection("ur");
                    }
                }
                break;
            case 9://Case roulette
                {
                    indexOrigin = rouletteBC.transform.GetSiblingIndex();

                    if (TutorialIndex == 2)
                    {
                        PlayerPrefs.SetInt("tutorialFlag", 1);
                        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
                        yield return new WaitForSeconds(tutorialsDelay);
                        Initialize();
                        rouletteBC.transform.SetSiblingIndex(indexDestiny);
                        dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialRoulete1");
                        hand.transform.position = new Vector3(rouletteBC.transform.position.x + TutorialOffsetX, rouletteBC.transform.position.y + TutorialOffsetY, rouletteBC.transform.position.z);
                        chooseTigerDirection("ur");
                    }

                }
                break;
            case EndlessLevelCase://Case endless
                {
                    indexOrigin = endless.transform.GetSiblingIndex();
                    // The endless tutorial waits for the map gift to be claimed; waitForThePresent
                    // advances the counter itself.
                    if (TutorialIndex == 5)
                    {
                        StartCoroutine(waitForThePresent());
                    }
                }
                break;
            case 17://Case shop
                {
                    if (TutorialIndex == 3)
                    {
                        PlayerPrefs.SetInt("tutorialFlag", 1);
                        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
                        yield return new WaitForSeconds(tutorialsDelay);
                        Initialize();
                        // The shop is not lifted. Instead the Imageshop cover is placed 0.9 above
                        // the shop button, and the hand sits 0.5 right and 1.1 above it: a button
                        // at (0, -4) gives the image (0, -3.1) and the hand (0.5, -2.9).
                        Imageshop.SetActive(true);
                        Imageshop.transform.position = new Vector3(shopButton.transform.position.x, shopButton.transform.position.y + BottomBarTutorialOffset, shopButton.transform.position.z);
                        // Rotate works from the current pose: it turns 180° around y and adds the
                        // current z angle plus 190° around z.
                        hand.transform.Rotate(0f,180f, hand.transform.localEulerAngles.z + 190f);
                        dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialShop1");
                        hand.transform.position = new Vector3(shopButton.transform.position.x - TutorialOffsetX, shopButton.transform.position.y - TutorialOffsetY + BottomBarTutorialOffset, shopButton.transform.position.z);
                        chooseTigerDirection("bl");
                    }
                }
                break;
            case 24://Case contest
                {
                    if (TutorialIndex == 4)
                    {
                        PlayerPrefs.SetInt("tutorialFlag", 1);
                        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
                        yield return new WaitForSeconds(tutorialsDelay);
                        Initialize();
                        ContestImage.SetActive(true);
                        // The contest cover sits exactly on the contest button; only the hand is
                        // raised by the DLC bottom-bar offset.
                        ContestImage.transform.position = new Vector3(ContestButton.transform.position.x, ContestButton.transform.position.y, ContestButton.transform.position.z);
                        hand.transform.Rotate(0f, 180f, hand.transform.localEulerAngles.z + 190f);
                        dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialContest1");
                        hand.transform.position = new Vector3(ContestButton.transform.position.x, ContestButton.transform.position.y + BottomBarDlcTutorialOffset, ContestButton.transform.position.z);
                        chooseTigerDirection("bl");
                    }
                }
                break;
            case 5://Case bosster
                {
                    if (TutorialIndex == 1)
                    {
                        PlayerPrefs.SetInt("tutorialFlag", 1);
                        // The booster gift and the counter step happen whatever backflvl holds;
                        // the visual tutorial only follows when backflvl is 1.
                        GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.CincoMovimientos, 1);
                        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
                        if (PlayerPrefs.GetInt("backflvl") == 1){ 
                             StartCoroutine(waittoShowTutorial());
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Clears the claim flag, then polls once per frame until other code sets it, so only a claim
    /// made after this point lets the endless tutorial appear. The flag is cleared again so the
    /// next wait starts fresh.
    /// </summary>
    IEnumerator waitForThePresent()
    {
        PlayerPrefs.SetInt("tutorialFlag", 1);
        // Counted before the wait, so the endless tutorial is marked as seen even if the gift is
        // never claimed in this session.
        PlayerPrefs.SetInt("TutorialCount", TutorialIndex + 1);
        GiftsManager.Instance.DidUserAlreadyClaimedMapGift = false;
        //Recompensa 
        while(!GiftsManager.Instance.DidUserAlreadyClaimedMapGift)
        {
            yield return null;
        }
        GiftsManager.Instance.DidUserAlreadyClaimedMapGift = false;
        Initialize();
        endless.transform.SetSiblingIndex(indexDestiny);
        dialogText.text = GameControll.instance.dataBase.getInGameText("newEndless");
        hand.transform.position = new Vector3(endless.transform.position.x + TutorialOffsetX, endless.transform.position.y + TutorialOffsetY, endless.transform.position.z);
        chooseTigerDirection("ur");
    }
    /// <summary>
    /// Sets TutorialBoost and raises the tutorial canvas to sorting layer UILevel_00 at order 3,
    /// waits 1 s plus tutorialsDelay, then opens the level window and triggers the power-up
    /// activation. Update clears both the flag and the override on the next press.
    /// </summary>
    IEnumerator waittoShowTutorial() 
    {
        PlayerPrefs.SetInt("TutorialBoost", 1);
        tutorialCanvas.overrideSorting = true;
        tutorialCanvas.sortingLayerName = "UILevel_00";
        tutorialCanvas.sortingOrder = 3;
        yield return new WaitForSeconds(1f+tutorialsDelay);
        levelWindowController.ShowWindow();
        givePowerUpController.ActivarPowerBomb();
        StartCoroutine(AdjustTutorialPos());
    }
    /// <summary>
    /// Waits half a second after the level window opens before placing the booster cover, hand and
    /// dialog over Buttonbosster.
    /// </summary>
    public IEnumerator AdjustTutorialPos()
    {
            yield return new WaitForSeconds(0.5f);
            Initialize();
            Imagenbosster.SetActive(true);
            Imagenbosster.transform.position = new Vector3(Buttonbosster.transform.position.x, Buttonbosster.transform.position.y, Buttonbosster.transform.position.z);
            // A fixed local spot; the Vector2 becomes a Vector3 with z 0.
            dialogTutorialMAP.transform.localPosition = new Vector2(15f, -464f);
            // The two booster texts are joined with a single space into one dialog line.
            dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialBooster1") + " " + GameControll.instance.dataBase.getInGameText("tutorialBooster2");
            hand.transform.position = new Vector3(Buttonbosster.transform.position.x + TutorialOffsetX, Buttonbosster.transform.position.y + TutorialOffsetY, Buttonbosster.transform.position.z);
            chooseTigerDirection("ur");
    }
    /// <summary>
    /// Shows the full star jar over the empty one with the label OPEN. Unlike ShowTutorial it
    /// leaves TutorialCount unchanged, and starjarFull stays visible until the WinStars branch of
    /// Update hides it.
    /// </summary>
    public IEnumerator showStarJarTutorial()
    {
        PlayerPrefs.SetInt("tutorialFlag", 1);
        yield return new WaitForSeconds(tutorialsDelay);
        Initialize();
        starjarFull.SetActive(true);
        scoreStar2.text = "OPEN";
        starjarFull.transform.position = new Vector3(starjar.transform.position.x, starjar.transform.position.y, starjar.transform.position.z);
        dialogText.text = GameControll.instance.dataBase.getInGameText("tutorialStar2");
        hand.transform.position = new Vector3(starjar.transform.position.x + TutorialOffsetX, starjar.transform.position.y + TutorialOffsetY, starjar.transform.position.z);
        chooseTigerDirection("ur");
    }

    /// <summary>
    /// The ContextMenu attribute also lets this be run from the component's menu in the Unity
    /// editor.
    /// </summary>
    [ContextMenu("DLC Tutorial")]
    public void DlcTutorial()
    {
        Initialize();
        DlcImage.SetActive(true);
        isItDlcTutorial = true;
        // Moved relative to the position saved in Awake, not the current one, so repeated runs do
        // not keep sliding the dialog down.
        dialogTutorialMAP.transform.localPosition = new Vector2(originalDialogPosition.x, originalDialogPosition.y - 200);
        DlcImage.transform.position = new Vector3(DlcButton.transform.position.x, DlcButton.transform.position.y, DlcButton.transform.position.z);
        hand.transform.localRotation = originalHandRotation;
        hand.transform.Rotate(0f,180f, hand.transform.localEulerAngles.z + 190f);
        dialogText.text = GameControll.instance.dataBase.getInGameText("DLC_tutorial");
        hand.transform.position = new Vector3(DlcButton.transform.position.x, DlcButton.transform.position.y + BottomBarDlcTutorialOffset, DlcButton.transform.position.z);
        chooseTigerDirection("bl");
    }

    /// <summary>
    /// Shared setup for every tutorial: it turns on the back panel, dialog and hand, and sets the
    /// skip hint. It also records indexDestiny, so it has to run before a button is moved there.
    /// </summary>
    public void Initialize()
    {
            backPanel.SetActive(true);
            dialogTutorialMAP.SetActive(true);
                hand.SetActive(true);
            tapContinue.text = GameControll.instance.dataBase.getInGameText("tapSkip");
            indexDestiny = tutorialComponent.transform.GetSiblingIndex();
    }

    /// <summary>
    /// Instance shortcut that passes this object's dialog text and tiger to the static version.
    /// </summary>
    public void chooseTigerDirection(string PosRenCol)
    {
        chooseTigerDirection(dialogText, spineTigerDialog, PosRenCol);
    }

    // Turns the tiger and its dialog text toward a corner; GameTutorial's dialog window uses it too.
    public static void chooseTigerDirection(Text dialogText, SkeletonGraphic spineTigerDialog, string PosRenCol)
    {    
        // Codes ending in l, and any unknown code, put the text on the positive-x side and the
        // tiger on the negative side. Codes ending in r do the reverse. A flip only happens when
        // the sign is wrong, and the tiger's x scale is inverted with its position to mirror the
        // art. A tiger at x = -120 given "ur" moves to 120; a value of exactly 0 is left as it is.
        switch (PosRenCol)
        {
            case "ul":
                if (dialogText.transform.localPosition.x < 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);
                if (spineTigerDialog.transform.localPosition.x > 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }

                // Tuto_in plays once on track 0 and the pose for the row (up, front or down) is
                // queued behind it with a 0.66 s delay; neither loops.
                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_up", false, 0.66f);
                break;
            case "ur":
                if (dialogText.transform.localPosition.x > 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);

                if (spineTigerDialog.transform.localPosition.x < 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }
                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_up", false, 0.66f);
                break;
            case "cl":
                if (dialogText.transform.localPosition.x < 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);

                if (spineTigerDialog.transform.localPosition.x > 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }

                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_front", false, 0.66f);
                break;
            case "cr":
                if (dialogText.transform.localPosition.x > 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);

                if (spineTigerDialog.transform.localPosition.x < 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }
                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_front", false, 0.66f);
                break;
            case "bl":
                if (dialogText.transform.localPosition.x < 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);

                if (spineTigerDialog.transform.localPosition.x > 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }

                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_down", false, 0.66f);
                break;
            case "br":
                if (dialogText.transform.localPosition.x > 0)
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);

                if (spineTigerDialog.transform.localPosition.x < 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }
                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_down", false, 0.66f);
                break;
            default:
                if (dialogText.transform.localPosition.x < 0)
                {
                    dialogText.transform.localPosition = new Vector3(dialogText.transform.localPosition.x * -1, dialogText.transform.localPosition.y, dialogText.transform.localPosition.z);
                }
                if (spineTigerDialog.transform.localPosition.x > 0)
                {
                    spineTigerDialog.transform.localPosition = new Vector3(spineTigerDialog.transform.localPosition.x * -1, spineTigerDialog.transform.localPosition.y, spineTigerDialog.transform.localPosition.z);
                    spineTigerDialog.transform.localScale = new Vector3(spineTigerDialog.transform.localScale.x * -1, spineTigerDialog.transform.localScale.y, spineTigerDialog.transform.localScale.z);
                }
                spineTigerDialog.AnimationState.SetAnimation(0, "Tuto_in", false);
                spineTigerDialog.AnimationState.AddAnimation(0, "Tuto_front", false, 0.66f);
                break;

        }
    }

    /// <summary>
    /// Hides the tutorial without a press, restoring lifted buttons for the cached level. The
    /// contest image and the DLC and booster covers are not touched here.
    /// </summary>
    public void closeTutorial()
    {
        switch (maxLVL)
        {
            case 4:
                starjar.transform.SetSiblingIndex(indexOrigin);
                break;
            case 9:
                rouletteBC.transform.SetSiblingIndex(indexOrigin);
                break;
            // Same value as EndlessLevelCase.
            case 1050:
                endless.transform.SetSiblingIndex(indexOrigin);
                break;
            case 17: Imageshop.SetActive(false);
                break;
        }
        backPanel.SetActive(false);
        dialogTutorialMAP.SetActive(false);
        hand.SetActive(false);
    }
}
