/*
 * Runs the in-game HUD of a level. At Start it localizes labels. It turns HUD buttons into calls
 * on the shared GameControll singleton and its camera and tower controllers, and opens the pause,
 * result, extra-moves, power-up purchase and shop windows. Purchases re-read the coin balance from
 * the "coins" PlayerPrefs key before charging and write it back there, with
 * GameControll.instance.actualCoins as a cached copy. Power-up ids 1 to 5 (block, row, column,
 * area, color) link button selection, pricing in setPUCost and grants in addThreePowerUps.
 * Rewarded IronSource videos either fund extra moves or, once doubleRewardVideo is set, double the
 * endless coin reward counted out by calcGoldCoins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most methods use the serialized references without null checks. Only plusFive, plusChance,
/// puTitle, puDescription2 and the four replay components are tested for null before use.
/// </summary>
public class GameHuds : MonoBehaviour
{
	//UI static variables (labels, sliders and buttons)
	public Slider staminaSlider;
	public Slider healthSlider;
	public Text coinText;
	public Animator coinAnim;
	public Text timeText;
	public Image infinite;

	/// <summary>
	/// Endless reward UI. The HUD hint and the reward window show rewardCounter during play. The
	/// result hint shows silver units draining into the gold coin label when the run ends.
	/// </summary>
	public Transform rewardHintHud;
	public Text rewardHintHudLabel;
	public Image rewardHintHudImage;
	public Transform rewardResultHint;
	public Text rewardHintHudTitle;
	public Transform rewardHintWindow;
	public Text rewardHintWindowLabel;
	public Text rewardResultSilverHintLabel;
	public Image rewardResultSilverHintImage;
	public Text rewardResultGoldHintLabel;
	public Image rewardResultGoldHintImage;

	public Text movesText;

	/// <summary>
	/// Each spark image pairs with a private flag that stays true while its fade coroutine runs, so
	/// calls made during that time are ignored.
	/// </summary>
	public Image staminaDrain;
    private bool staminaDrainSpark;
    public Image staminaDepleated;
    private bool staminaDepleatedSpark;
    public Image healthDrain;
    private bool healthDrainSpark;

    public Toggle soundButton;

	public TigerControl tigerControl;
	public TigerHudControl tigerHudControl;

	[Space (10)]
	[Header("Power Ups:")]
	public Button freezeButton;
	public Button reverseButton;
	public Button slowButton;
	public Button pushButton;
	public Button swapButton;
	public Button chainButton;

	public Image moreFR;
	public Image moreRE;
	public Image moreSL;
	public Image moreSW;
	public Image moreCH;

	public Text freezeText;
	public Text reverseText;
	public Text slowText;
	public Text pushText;
	public Text swapText;
	public Text chainText;

	public Button blockPUButton;
	public Button rowPUButton;
	public Button colPUButton;
	public Button areaPUButton;
	public Button colorPUButton;

	public Text blockPUText;
	public Text rowPUText;
	public Text colPUText;
	public Text areaPUText;
	public Text colorPUText;

	public Image blockPUSeection;
	public Image rowPUSeection;
	public Image colPUSeection;
	public Image areaPUSeection;
	public Image colorPUSeection;

	public Image blockPUSeectionFB;
	public Image rowPUSeectionFB;
	public Image colPUSeectionFB;
	public Image areaPUSeectionFB;
	public Image colorPUSeectionFB;

	/// <summary>
	/// Anchors for the two power-up bar layouts. *pos and *posEX place the bar on normal and
	/// extra-large devices, and the *PositionH and *PositionV transforms are the five button slots
	/// each bar offers.
	/// </summary>
	public Transform PUWindowHpos;
	public Transform PUWindowHposEX;
	public Transform PUWindowH;
	public Transform blockPUPositionH;
	public Transform rowPUPositionH;
	public Transform colPUPositionH;
	public Transform areaPUPositionH;
	public Transform colorPUPositionH;

	public Transform PUWindowVpos;
	public Transform PUWindowVposEX;
	public Transform PUWindowV;
	public Transform blockPUPositionV;
	public Transform rowPUPositionV;
	public Transform colPUPositionV;
	public Transform areaPUPositionV;
	public Transform colorPUPositionV;

	public Image imagePow;
	[HideInInspector]
	public float introConditionTime = 0.75f;
	[HideInInspector]
	public float delayForUpdate = 1.0f;
	public Transform[] locks;
	public Text[] freeText;
	public Text[] freeTimer;

	[Space (10)]
	[Header("Status:")]
	public Text titleText;
	public Image mainCharImageText;
	public Image mainCharImageTextENG;
	public Text statusText;
	public Text starsText;
	public Text charsText;
	public Text npcText;
	public Text winersText;
	public Text wavesText;
	public Image iconWaves;
	public Text messageText;
	public Text map;
	public Text replay;
	public Text next;
	public Text next2;

	public Text shareFB;
	public Transform fbOptions;
	public Text claim;
	public Text claim2;
	public Text doubleReward;
	public Transform claimOptions;
	public Transform claimDoubleOptions;
   
   /// <summary>
   /// True when the moves counter may start a new punch; hitMoves clears it and endHitMoves, run
   /// when that tween completes, sets it again.
   /// </summary>
   private bool hitCoolDown = true;

	[Space (10)]
	[Header("Stars:")]
	public Transform starsBG;
	public Transform EndlessRewardImg;
	public Transform star1;
	public Animator star1Anim;
	public Transform star2;
	public Animator star2Anim;
	public Transform star3;
	public Animator star3Anim;
	public Slider starSliderBar;
	public Image starSlider1;
	public Image starSlider2;
	public Image starSlider3;
	public Transform starFX;
	/// <summary>
	/// Star-area sprite switcher of the result window. Its parent object is hidden in endless mode
	/// at Start and again by triggerStars.
	/// </summary>
	[SerializeField] private TyEndGameSpriteSwitch spriteSwitchStars;
	public GameObject testParent;
	public Transform alphaBackground;
	public Transform pauseWindow;
	public Button unpauseButon;
	public Button repeatButon;
	public Button exitButon;
	public Button closeButon;
	/// <summary>
	/// Set true by onPause and false by onContinue.
	/// </summary>
	public bool paused;
	public Transform mainCharacterCelebration;
	
    //setConditions
    [Space (10)]
    [Header("WinConditions:")]
	public Transform winConditionsZone;
	public Text objectivesLabel;
    public Text objectivesTempLabel;
    public Transform initialWindowConditions;
	public Transform initialContionManager;
	public Transform initialConditionPosition;
	public Transform mainContionManager;

	//Tutorial
    [Space (10)]
    [Header("Tutorial:")]
	public GameTutorial gameTutorial;
	public Transform dragLeft;
    public Transform dragRight;
    
    //ExtraMoves
    [Space (10)]
    [Header("ExtraMoves:")]
	public Transform moreMovesWindow;
	public Text actualCoinsLabel;
    public Text noMoreMovesLabel;
    public Text addFiveMovesLabel;
    public Text keepPlayingLavel;
    public Text newMovesCost;
    public Text firstMovesCost;
    public Text keepPlayingLavelVideo;
    public Text videoLabel;
    /// <summary>
    /// Current extra-moves price. Start sets it to 20 and each requestExtraMoves adds 5, so the
    /// first offer costs 25 and the second 30. A video-funded purchase subtracts the 5 again.
    /// </summary>
    public int actualMovesCost = 0;
    public Transform addMovesButton;
    public Transform addMovesByVideoPanel;
    public Transform plusFive;
    public Transform plusChance;
    /// <summary>
    /// True only while an addExtraMoves call is funded by a rewarded video; the ad handler sets it
    /// just before that call, and addExtraMoves clears it at its end.
    /// </summary>
    public bool freeExtraMoves = false;
    /// <summary>
    /// Sprite switcher of the extra-moves window, keyed by the loss cause that requestExtraMoves
    /// detects.
    /// </summary>
    [SerializeField] private TyEndGameSpriteSwitch spriteSwitch;

    //ExtraPUP
    [Space (10)]
    [Header("ExtraPow:")]
	public Transform morePUPWindow;
	public Text actualCoinsPULabel;
	public Image powerUpImage;
    public Text puTitle;
    public Text puDescription;
    public Text buyLabel;
    public Text buyLabelOne;
    /// <summary>
    /// Power-up id (1 to 5) stored by requestExtraPUP so that both buy buttons grant the type the
    /// window was opened for.
    /// </summary>
    public int idPUPBuy;
    public Text newPUCost;
    public Text newPUCostOne;
    /// <summary>
    /// Prices of the three-pack and the single charge for idPUPBuy, both filled by setPUCost.
    /// </summary>
    public int actualPUCost = 0;
    public int actualPUCostOne = 0;

    [Space (10)]
    [Header("PowerUpDescription:")]
    public Transform powerUpDescriptionWindow;
    public Image powerUpImage2;
    public Text puTitle2;
    public Text puDescription2;
    public Transform powerUpDescriptionWindowEscapePosition;
    /// <summary>
    /// Gift display filled by setInfinitePowerUps and shown for a fixed time by showInfinitePUs.
    /// </summary>
    public UnlimitedPowerUpController infinitePowerUps;

    [Space (10)]
    [Header("Achivements:")]
    public Transform achivementDescriptionWindow;
    public Text achivementDescriptionTxt;
    public Text achivementTitleTxt;
    public Transform achivementDescriptionWindowEscapePosition;
    public Transform achivementDescriptionWindowInPosition;

    [Space (10)]
    [Header("Shop:")]
    public Transform shopWindow;
    public Transform flashSale;
    public Text vidasIli1;
    public Text vidasIli2;
    public Text vidasIli3;
    public Text vidasIli4;
    public Text comprarMon;
    
    [Space (10)]
    [Header("Replay:")]
    public WindowAnimation _replayWindowAnimation;
    public SetConditions _setConditions;
    public PowerUpActivation _powerUpActivation;
    public LoadLevel _loadLevel;
    public Text objectivesReplayTxt;
    public Text boostersReplayTxt;
    public Text playReplayTxt;
    public Text actualBoosterCoinsLabel;
    public Text actualPoints;
    public Button pauseButton;
    public WindowAnimation floatMenu;
	public Transform xMusic;
	public Transform xSound;
    /// <summary>
    /// While true, onContinue does nothing; Start resets it to false.
    /// </summary>
    public bool waitingFB = false;
    public Transform gameLogo;

    private string androidGameID = "YOUR_ANDROID_GAME_ID";
    private string iosGameID = "YOUR_IOS_GAME_ID";

    private bool unityAdsInitialized;
    public Transform sharePlus;

    [HideInInspector]
    public int baseMoves = 0;
    /// <summary>
    /// True when the reward counter image may start a new punch; cleared while one runs and
    /// restored by rewardAnimComplete.
    /// </summary>
    private bool rewardAnimCoolDown = true;

    public Image shield;
    [HideInInspector]
    public int rewardCounter;
    
    public GameObject skipButton;
    public Text tapToSkipTxt;

    /// <summary>
    /// Chooses what a rewarded video grants: false gives extra moves, true pays the endless coins
    /// again. getDoubleReward sets it.
    /// </summary>
    private bool doubleRewardVideo;
    /// <summary>
    /// Units already moved by calcGoldCoinsCoroutine; it only grows, and a zero value makes the
    /// coroutine wait an extra second first.
    /// </summary>
    private int goldTransfer;
    /// <summary>
    /// Whole coins reached so far, goldTransfer divided by 5 and truncated.
    /// </summary>
    private int goldCounter;
    /// <summary>
    /// Coins shown on the gold label, which also sets how many coins doubleEndlessCoins credits a
    /// second time.
    /// </summary>
    private int lastGoldCounter;

    /// <summary>
    /// Number of enableStarFX calls so far, choosing which slider star is targeted or lit next.
    /// </summary>
    private int starCounter;
    
    //Codigo
	private void Start()
	{		
        //Publicity
        StartAdds();
        
		// Any OS language other than Spanish shows the English title image; exactly one of the two
		// images is active afterwards.
		if(GameControll.instance.dataBase.osLang != SystemLanguage.Spanish)
		{
			mainCharImageText.gameObject.SetActive(false);
			mainCharImageTextENG.gameObject.SetActive(true);
		}
		else
		{
			mainCharImageText.gameObject.SetActive(true);
			mainCharImageTextENG.gameObject.SetActive(false);
		}

		// NormalV play has no waves, so the wave counter and icon are hidden; other types keep
		// their scene state.
		if(GameControll.instance.typeGameplay==GameControll.TypeGameplay.NormalV)
		{
			wavesText.gameObject.SetActive(false);
			iconWaves.gameObject.SetActive(false);
		}
			
		// Only the off state is pushed into the toggle; with sound on, the toggle keeps the value
		// set in the scene.
		if(GameControll.instance.gameSound == false)
		{
			soundButton.isOn = false;
		}

		titleText.text = GameControll.instance.dataBase.getInGameText("pause");
      // Endless runs (arcadeMode above 0) show the reward image instead of the star sprite group.
      // Normal levels show the status word followed by the level number.
      if (GameControll.instance.arcadeMode > 0) {
      		statusText.text = GameControll.instance.dataBase.getInGameText("");
            EndlessRewardImg.gameObject.SetActive(true);
            spriteSwitchStars.transform.parent.gameObject.SetActive(false);
      } else {
            statusText.text = GameControll.instance.dataBase.getInGameText("status") + " " + GameControll.instance.level; 
      }
        
		movesText.text = GameControll.instance.dataBase.getInGameText("moves");
		claim.text = GameControll.instance.dataBase.getInGameText("claim");
		claim2.text = GameControll.instance.dataBase.getInGameText("claim");
        doubleReward.text = GameControll.instance.dataBase.getInGameText("double");
        noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("NoMoves");
        addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMoves");
        keepPlayingLavel.text = GameControll.instance.dataBase.getInGameText("KeepPlaying");
        keepPlayingLavelVideo.text = GameControll.instance.dataBase.getInGameText("KeepPlaying");
        
		videoLabel.text = GameControll.instance.dataBase.getInGameText("seeVideo3");
		// Base price before any offer; requestExtraMoves adds 5 before displaying it.
		actualMovesCost = 20;

        map.text = GameControll.instance.dataBase.getInGameText("map");
        replay.text = GameControll.instance.dataBase.getInGameText("replay");
        next.text = GameControll.instance.dataBase.getInGameText("next");
        next2.text = GameControll.instance.dataBase.getInGameText("next");
        shareFB.text = GameControll.instance.dataBase.getInGameText("shareFB");
        
        // The suffixes match the pack sizes granted by addExtraPUP (3) and addExtraPUPOne (1).
        buyLabel.text = GameControll.instance.dataBase.getGUI_Text("comprar") + " 3";
        buyLabelOne.text = GameControll.instance.dataBase.getGUI_Text("comprar") + " 1";

        objectivesLabel.text = GameControll.instance.dataBase.getInGameText("objectives");

        // Only levels below 2 also fill the temporary objectives label.
        if (GameControll.instance.level < 2) {
            objectivesTempLabel.text = GameControll.instance.dataBase.getInGameText("objectives");
        }

        // The X marks mirror the stored SoundOff and MusicOff values, where 1 means off. A missing
        // key reads as 0 and shows no X.
        if (PlayerPrefs.GetInt("SoundOff") == 1) {
            xSound.gameObject.SetActive(true);
        } else {
            xSound.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("MusicOff") == 1) {
            xMusic.gameObject.SetActive(true);
        } else {
            xMusic.gameObject.SetActive(false);
        }

        waitingFB = false;

        //Balanceo
        if (GameControll.instance.arcadeMode == 0) {
            newMovesCost.text = "" + 25;
            firstMovesCost.text = "" + 25;
        } else {
            newMovesCost.text = "" + 12;
            firstMovesCost.text = "" + 12;
        }
	}

    //REPLAY
    private void openReplayWindow() {
		// Re-reads the stored balance so the booster window shows coins spent or won earlier in
		// the level.
		GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        actualBoosterCoinsLabel.text = "" + GameControll.instance.actualCoins;

        // Each replay component is optional and skipped when unassigned. _setConditions is forced
        // to the current level before its conditions and stars are set.
        if (_replayWindowAnimation != null) {
            _replayWindowAnimation.ShowWindow();    
        }
        if (_setConditions != null) {
            _setConditions.forceLevel();
          	_setConditions.set();
        	_setConditions.setStars(GameControll.instance.stars);
        }
        if (_powerUpActivation != null) {
            _powerUpActivation.checkActivations();
        }
        if (_loadLevel != null) {
            _loadLevel.SetLevel();
        }

        // Texts are set after the window starts showing, so they are in place before the player
        // can act on it.
        boostersReplayTxt.text = GameControll.instance.dataBase.getGUI_Text("iniciar");
        playReplayTxt.text = GameControll.instance.dataBase.getGUI_Text("jugar");
        objectivesReplayTxt.text = GameControll.instance.dataBase.getInGameText("objectives");
    }

    /// <summary>
    /// Chooses at Start between the video panel and the paid extra-moves button. With a network,
    /// the video is offered when (at most 3 lives or endless) and GameControll still allows a free
    /// extra move, or whenever the level is below maxLevel. Without a network the paid button is
    /// shown. Example: 5 lives, normal mode, level 12 of maxLevel 20 still shows the video, because
    /// the last clause alone is enough.
    /// </summary>
    private void StartAdds() {
        freeExtraMoves = false;
        int life = PlayerPrefs.GetInt("Lifes");
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (((life <= 3 || GameControll.instance.arcadeMode > 0) && GameControll.instance.isValidExtraMove()) || GameControll.instance.level < GameControll.instance.maxLevel) {
                showVideoOption();
            } else {
                hideVideoOption();
            }
        }
        else {
            hideVideoOption();
        } 
    }

    public void ShowAd() {
        // Two checks must both pass: the device reachability flag and InternetClass.hasConnection.
        // If either fails, or IronSource has no video ready, the paid button replaces the video
        // panel.
        if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection()) {
            if (IronSource.Agent.isRewardedVideoAvailable()) {
            GameControll.instance.pauseAudioOnVideo();
            // The handlers are attached just before showing, and each handler detaches both, so
            // one video leads to one outcome and repeated ads do not stack subscriptions.
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
                IronSource.Agent.showRewardedVideo();
                // For extra moves, the free move is recorded right after the show request, before
                // either handler has run.
                if (!doubleRewardVideo) {
                    GameControll.instance.saveExtraMove();
                }

            } else {
                hideVideoOption();
            }
        } else {
            hideVideoOption();
        }
    }

    public void showVideoOption() {
        // After either method exactly one of the video panel and the paid button is active.
        addMovesByVideoPanel.gameObject.SetActive(true);
        addMovesButton.gameObject.SetActive(false);
    }

    public void hideVideoOption() {
        addMovesByVideoPanel.gameObject.SetActive(false);
        addMovesButton.gameObject.SetActive(true);
    }

    void RewardedVideoAdClosedEvent() {
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        GameControll.instance.afView("INGAME", true);

        if (!doubleRewardVideo) {
            GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins + actualMovesCost);
            freeExtraMoves = true;
            addExtraMoves();
            hideVideoOption();
        } else {
            doubleEndlessCoins();
        }
    }

    /// <summary>
    /// Handles a completed video. For extra moves, actualMovesCost coins are credited first and
    /// addExtraMoves then takes the same amount back with freeExtraMoves set. The stored balance
    /// therefore ends unchanged: with cost 25 and 40 coins it goes 40, 65, 40. In the doubling case
    /// the endless reward is paid again.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp) {
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        Debug.Log("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());       
        GameControll.instance.afView("INGAME", true);
        
        if (!doubleRewardVideo) {
            GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins + actualMovesCost);
            freeExtraMoves = true;
            addExtraMoves();
            hideVideoOption();
        } else {
            doubleEndlessCoins();
        }
    }

    /// <summary>
    /// A failed show closes the extra-moves window without granting anything. In the doubling case
    /// nothing is undone, and the claim options set by getDoubleReward stay visible.
    /// </summary>
    void RewardedVideoAdShowFailedEvent(IronSourceError error) {
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
       
        if (!doubleRewardVideo) {
            hideRequestExtraMoves();
            hideVideoOption();
        }
    }

	//GAMEPLAY
	public void goHorizontal(){            
		// Switches the power-up bar to the horizontal layout, where only PUWindowH stays visible.
		PUWindowV.gameObject.SetActive(false);
		PUWindowH.gameObject.SetActive(true);

		// On extra-large devices the hidden vertical bar's scale is reset to 1, undoing the 0.87
		// that goVertical applies.
		if (GameControll.instance.extraLargeDevice) {
			PUWindowV.localScale = new Vector3(1,1,1);
		}

		// Each button is moved before it is reparented; SetParent keeps world position by default,
		// so the button lands exactly on its slot.
		blockPUButton.transform.position = blockPUPositionH.position;
		blockPUButton.transform.SetParent(blockPUPositionH);
		rowPUButton.transform.position = rowPUPositionH.position;
		rowPUButton.transform.SetParent(rowPUPositionH);
		colPUButton.transform.position = colPUPositionH.position;
		colPUButton.transform.SetParent(colPUPositionH);
		areaPUButton.transform.position = areaPUPositionH.position;
		areaPUButton.transform.SetParent(areaPUPositionH);
		colorPUButton.transform.position = colorPUPositionH.position;
		colorPUButton.transform.SetParent(colorPUPositionH);

		// The anchor depends on device size; the horizontal bar's scale is 1 in both cases.
		if (GameControll.instance.extraLargeDevice) {
			PUWindowH.transform.position = PUWindowHposEX.position;
			PUWindowH.localScale = new Vector3(1,1,1);
		} else {
			PUWindowH.transform.position = PUWindowHpos.position;
			PUWindowH.localScale = new Vector3(1,1,1);
		}
        // The pause button takes the bar's x but keeps its own y and z. The floating menu is then
        // placed on the pause button so it opens from there.
        pauseButton.transform.position = new Vector3(PUWindowH.transform.position.x, pauseButton.transform.position.y, pauseButton.transform.position.z);
        floatMenu.transform.position = pauseButton.transform.position;
	}

	/// <summary>
	/// Punches the moves counter once. Calls arriving while a punch runs are dropped until
	/// endHitMoves resets the cooldown.
	/// </summary>
	public void hitMoves(){
      if(hitCoolDown) {
         hitCoolDown = false;
            timeText.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f, 8, 1).OnComplete(endHitMoves);
		}
	}

    public void endHitMoves() {
      hitCoolDown = true;
    }

	/// <summary>
	/// Mirror of goHorizontal for the vertical bar. The pause button is left where it is, and only
	/// the floating menu is realigned to it.
	/// </summary>
	public void goVertical(){
		PUWindowV.gameObject.SetActive(true);
		PUWindowH.gameObject.SetActive(false);

		if (GameControll.instance.extraLargeDevice) {
			PUWindowH.localScale = new Vector3(1,1,1);
		}

		blockPUButton.transform.position = blockPUPositionV.position;
		blockPUButton.transform.SetParent(blockPUPositionV);
		rowPUButton.transform.position = rowPUPositionV.position;
		rowPUButton.transform.SetParent(rowPUPositionV);
		colPUButton.transform.position = colPUPositionV.position;
		colPUButton.transform.SetParent(colPUPositionV);
		areaPUButton.transform.position = areaPUPositionV.position;
		areaPUButton.transform.SetParent(areaPUPositionV);
		colorPUButton.transform.position = colorPUPositionV.position;
		colorPUButton.transform.SetParent(colorPUPositionV);

		// Extra-large devices shrink the vertical bar and both description windows to 0.87; other
		// devices reset them to 1.
		if (GameControll.instance.extraLargeDevice) {
			PUWindowV.transform.position = PUWindowVposEX.position;
			PUWindowV.localScale = new Vector3(0.87f, 0.87f, 0.87f);
            powerUpDescriptionWindow.localScale = new Vector3(0.87f, 0.87f, 0.87f);
            achivementDescriptionWindow.localScale = new Vector3(0.87f, 0.87f, 0.87f);
		} else {
			PUWindowV.transform.position = PUWindowVpos.position;
			PUWindowV.localScale = new Vector3(1,1,1);
            powerUpDescriptionWindow.localScale = new Vector3(1f, 1f, 1f);
            achivementDescriptionWindow.localScale = new Vector3(1f, 1f, 1f);
		}

        floatMenu.transform.position = pauseButton.transform.position;
	}

	/// <summary>
	/// Removes the push button and closes the gap by moving each later button one slot back. The
	/// order matters: each line reads a position before the next line overwrites it, so chain gets
	/// swap's old place before swap moves onto slow's.
	/// </summary>
	public void hidePush(){
		chainButton.transform.position = swapButton.transform.position;
		swapButton.transform.position = slowButton.transform.position;
		slowButton.transform.position = pushButton.transform.position;
		pushButton.gameObject.SetActive (false);
	}

	public void onFreeze(){
		// Power-up handlers in this group act only after the game has started. They then tell the
		// tutorial which power-up was used so its hint can be cleared.
		if(GameControll.instance.gameStarted){ 
			GameControll.instance.cameraControll.onFreeze ();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("freeze");
		}
	}

	public void onReverse(){
		if(GameControll.instance.gameStarted){
			GameControll.instance.cameraControll.onReverse();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("reverse");
		}
	}

    /// <summary>
    /// Forwarded without the gameStarted check used by the neighbouring handlers.
    /// </summary>
    public void onSkip() {
            GameControll.instance.cameraControll.onSkip();
    }

	public void onPush(){
		// Push is also accepted on level 6 before the game has started.
		if(GameControll.instance.gameStarted || GameControll.instance.level == 6){
			GameControll.instance.cameraControll.onPush();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("push");
		}
	}

	public void onSlow(){
		if(GameControll.instance.gameStarted){
			GameControll.instance.cameraControll.onSlow();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("slow");
		}
	}

	public void onSwap(){
		if(GameControll.instance.gameStarted){
			GameControll.instance.cameraControll.onSwap();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("swap");
		}
	}

	public void onChain(){
		if(GameControll.instance.gameStarted){
			GameControll.instance.cameraControll.onChain();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("chain");
		}
	}
    //new PUP window
    public void showPowerUpDescriptionWindow(Sprite pupSprite, int pupID) {
        // Slides the description window onto the tiger mask with a bounce. setPUCost fills its
        // texts and also refreshes the prices shown in the purchase window.
        powerUpDescriptionWindow.DOMove(tigerControl.tigerMask.transform.position, 0.5f).SetEase(Ease.OutBounce);
        powerUpImage2.sprite = pupSprite;
        setPUCost(pupID);
    }

    /// <summary>
    /// Sends the description window back to its escape anchor; resetPU calls this on every select
    /// and deselect.
    /// </summary>
    public void hidePowerUpDescriptionWindow() {
        powerUpDescriptionWindow.DOMove(powerUpDescriptionWindowEscapePosition.position, 0.3f);
    }
    //new achivement window
    public void showAchivementDescriptionWindow(int achivementID) {
        // Achievement ids are zero-based while text keys start at 1: id 0 reads Achivement_1 and
        // Achivement_1_t.
        achivementDescriptionTxt.text = GameControll.instance.dataBase.getInGameText("Achivement_"+(achivementID + 1));
        achivementTitleTxt.text = GameControll.instance.dataBase.getInGameText("Achivement_" + (achivementID + 1) + "_t");
        achivementDescriptionWindow.DOMove(achivementDescriptionWindowInPosition.position, 0.5f).SetEase(Ease.OutBounce);
        // The window retracts on its own through the coroutine; nothing else here hides it.
        StartCoroutine(hideAchivementDescriptionWindowCoroutine());
    }

    /// <summary>
    /// Plays the achievement sound 0.3 s in, during the 0.5 s slide, and sends the window away 3 s
    /// after the call.
    /// </summary>
    IEnumerator hideAchivementDescriptionWindowCoroutine() {
        yield return new WaitForSeconds(0.3f);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.achievementSound, GameControll.instance.soundControll.transform.position);
        yield return new WaitForSeconds(2.7f);
        achivementDescriptionWindow.DOMove(achivementDescriptionWindowEscapePosition.position, 0.3f);
    }


	/// <summary>
	/// Toggles the block power-up, id 1. If it is already executing, the tap only deselects. With
	/// the game started and a stored charge or this level's infinite flag, it selects block:
	/// outline, marker, tiger animation, description window, and the defend tutorial on its
	/// tutorial level. Otherwise it clears the selection and opens the purchase window.
	/// </summary>
	public void onBlockPU(){
        if (!GameControll.instance.executeBlockPU) {
            if(GameControll.instance.gameStarted){
                if (GameControll.instance.blockPUCounter > 0 || GameControll.instance.infiniteWandOnLevel) {
                    // Both resets run before selecting, so only one power-up is highlighted at a
                    // time. resetPU plays the deselect sound, which the select sound then follows.
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();

                    GameControll.instance.cameraControll.onBlockPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    blockPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(blockPUButton.GetComponent<Image>().sprite);
                    blockPUSeection.gameObject.SetActive(true);

                    if (GameControll.instance.level == GameControll.instance.tutorialWandOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(blockPUButton.GetComponent<Image>().sprite, 1);

                } else {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();
                    requestExtraPUP(blockPUButton.GetComponent<Image>().sprite, 1);
                }
            } else {
                GameControll.instance.cameraControll.resetPU();
                this.resetPU();
                requestExtraPUP(blockPUButton.GetComponent<Image>().sprite, 1);
            }
        } else {
            GameControll.instance.cameraControll.resetPU();
            this.resetPU();
        }
	}

	/// <summary>
	/// Same flow as onBlockPU for the row power-up, id 2, using rowPUCounter, the plane infinite
	/// flag and the plane tutorial level.
	/// </summary>
	public void onRowPU(){
        if (!GameControll.instance.executeRowPU) {
            if(GameControll.instance.gameStarted){
                if (GameControll.instance.rowPUCounter > 0 || GameControll.instance.infinitePlaneOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();

                    GameControll.instance.cameraControll.onRowPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    rowPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(rowPUButton.GetComponent<Image>().sprite);
                    rowPUSeection.gameObject.SetActive(true);

                    if (GameControll.instance.level == GameControll.instance.tutorialPlaneOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(rowPUButton.GetComponent<Image>().sprite, 2);

                } else {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();
                    requestExtraPUP(rowPUButton.GetComponent<Image>().sprite, 2);
                }   
            } else {
                GameControll.instance.cameraControll.resetPU();
                this.resetPU();
                requestExtraPUP(rowPUButton.GetComponent<Image>().sprite, 2);
            }   
        } else {
            GameControll.instance.cameraControll.resetPU();
            this.resetPU();
        }
	}

	/// <summary>
	/// Same flow as onBlockPU for the column power-up, id 3, using colPUCounter and the hammer flag
	/// and tutorial level.
	/// </summary>
	public void onColPU(){
        if (!GameControll.instance.executeColPU) {
            if(GameControll.instance.gameStarted){
                if (GameControll.instance.colPUCounter > 0 || GameControll.instance.infiniteHammerOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();

                    GameControll.instance.cameraControll.onColPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    colPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(colPUButton.GetComponent<Image>().sprite);
                    colPUSeection.gameObject.SetActive(true);

                    if (GameControll.instance.level == GameControll.instance.tutorialHammerOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(colPUButton.GetComponent<Image>().sprite, 3);

                } else {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();
                    requestExtraPUP(colPUButton.GetComponent<Image>().sprite, 3);
                }
            } else {
                GameControll.instance.cameraControll.resetPU();
                this.resetPU();
                requestExtraPUP(colPUButton.GetComponent<Image>().sprite, 3);
            }
        } else {
            GameControll.instance.cameraControll.resetPU();
            this.resetPU();
        }
	}

	/// <summary>
	/// Same flow as onBlockPU for the area power-up, id 4, using areaPUCounter and the TNT flag and
	/// tutorial level.
	/// </summary>
	public void onAreaPU(){
        if (!GameControll.instance.executeAreaPU) {
            if(GameControll.instance.gameStarted){
                if (GameControll.instance.areaPUCounter > 0 || GameControll.instance.infiniteTNTOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();

                    GameControll.instance.cameraControll.onAreaPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    areaPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(areaPUButton.GetComponent<Image>().sprite);
                    areaPUSeection.gameObject.SetActive(true);

                    if (GameControll.instance.level == GameControll.instance.tutorialTNTOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(areaPUButton.GetComponent<Image>().sprite, 4);

                } else {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();
                    requestExtraPUP(areaPUButton.GetComponent<Image>().sprite, 4);
                }
            } else {
                GameControll.instance.cameraControll.resetPU();
                this.resetPU();
                requestExtraPUP(areaPUButton.GetComponent<Image>().sprite, 4);
            }
        } else {
            GameControll.instance.cameraControll.resetPU();
            this.resetPU();
        }
	}

	/// <summary>
	/// Same flow as onBlockPU for the color power-up, id 5, using colorPUCounter and the unicorn
	/// flag and tutorial level.
	/// </summary>
	public void onColorPU(){
        if (!GameControll.instance.executeColorPU) {
            if(GameControll.instance.gameStarted){
                if (GameControll.instance.colorPUCounter > 0 || GameControll.instance.infiniteUnicornOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();

                    GameControll.instance.cameraControll.onColorPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    colorPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(colorPUButton.GetComponent<Image>().sprite);
                    colorPUSeection.gameObject.SetActive(true);
                    if (GameControll.instance.level == GameControll.instance.tutorialUnicornOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(colorPUButton.GetComponent<Image>().sprite, 5);

                } else {
                    GameControll.instance.cameraControll.resetPU();
                    this.resetPU();
                    requestExtraPUP(colorPUButton.GetComponent<Image>().sprite, 5);
                }
            } else {
                GameControll.instance.cameraControll.resetPU();
                this.resetPU();
                requestExtraPUP(colorPUButton.GetComponent<Image>().sprite, 5);
            }
        } else {
            GameControll.instance.cameraControll.resetPU();
            this.resetPU();
        }
	}

	/// <summary>
	/// Clears outlines and selection markers on all five buttons, stops the tiger's power animation
	/// and hides the description window. It runs on every tap of these buttons, so the deselect
	/// sound plays even when nothing was selected.
	/// </summary>
	public void resetPU(){
		blockPUButton.GetComponent<Outline>().enabled = false;
		rowPUButton.GetComponent<Outline>().enabled = false;
		colPUButton.GetComponent<Outline>().enabled = false;
		areaPUButton.GetComponent<Outline>().enabled = false;
		colorPUButton.GetComponent<Outline>().enabled = false;
		blockPUSeection.gameObject.SetActive(false);
		rowPUSeection.gameObject.SetActive(false);
		colPUSeection.gameObject.SetActive(false);
		areaPUSeection.gameObject.SetActive(false);
		colorPUSeection.gameObject.SetActive(false);

		tigerControl.playPowerOff();
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.deselectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);

        //new pup window
        hidePowerUpDescriptionWindow();
	}

    public void onHome() {
        // Levels from 10000 upwards take the endless exit path while the tower's end sequence has
        // not started. They get the loss sequence and the endless result setup instead of quitting
        // directly.
        if (GameControll.instance.level >= 10000 && !GameControll.instance.towerControll.endSecuence) {
            StartCoroutine(exitFromEndlesCoroutine());
		} else {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
            GameControll.instance.cameraControll.onQuit();
		}
    }

    /// <summary>
    /// onContinue runs while stop is still false, so it closes the pause window; with stop already
    /// set it would route back to onHome. stop and winSecuenceFire are then raised before the
    /// tower's loss sequence, and the endless options appear 0.925 s later.
    /// </summary>
    IEnumerator exitFromEndlesCoroutine() {
        onContinue();
        yield return new WaitForSeconds(0.25f);
        GameControll.instance.stop = true;
        GameControll.instance.winSecuenceFire = true;
        GameControll.instance.towerControll.looseSecuence();
         yield return new WaitForSeconds(0.925f);
        endlessWindowSetUp();

    }

    /// <summary>
    /// Opens the replay window with objectives and boosters only when maxLevel exceeds 6, the
    /// player has lives and the level is below 10000. Otherwise the level restarts at once; for
    /// example, with 0 lives it restarts directly.
    /// </summary>
    public void onRepeat(){
        int life = PlayerPrefs.GetInt("Lifes");
        if (GameControll.instance.maxLevel > 6 && life != 0 && GameControll.instance.level < 10000) {
            openReplayWindow();
		} else {
            onRepeatLevel();
		}
	}

	public void onRepeatLevel(){
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
		GameControll.instance.cameraControll.onRepeat();
	}

	public void onSound(){
		GameControll.instance.cameraControll.onSound(soundButton.isOn);
	}

	/// <summary>
	/// Turns the pause window into the victory window. For NormalV, a missing next level hides
	/// unpause and shows a tutorial explanation. For other types, unpause shows while maxLevel is
	/// at most 10 outside special events and DLC maps; otherwise the share options show. Repeat,
	/// exit and close are hidden.
	/// </summary>
	public void onWin(){
		GameControll.instance.releaseNewCNPCs();
		GameControll.instance.calcStarsBonus();

		titleText.text = GameControll.instance.dataBase.getInGameText("victory");
		if(GameControll.instance.typeGameplay == GameControll.TypeGameplay.NormalV)
		{
			if(!GameControll.instance.dataBase.nextLevelAvalible)
			{
				unpauseButon.gameObject.SetActive(false);
					GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialExplainNoNPC();				
			}
		}		
		else
		{
            if (GameControll.instance.maxLevel <= 10 && !GameControll.instance.specialEvent && !GameControll.instance.dlcMap)
            {
                unpauseButon.gameObject.SetActive(true);
            } else {
                fbOptions.gameObject.SetActive(true);
            }

			repeatButon.gameObject.SetActive(false);
			exitButon.gameObject.SetActive(false);
			closeButon.gameObject.SetActive(false);
		}

        StartCoroutine(divideTimeForWinSecuence());
	}

	/// <summary>
	/// Win timeline measured from the call: the win box, tower mask and character start at 0 s. The
	/// character hides at 4.25 s, and at 4.5 s the result window opens and the tower unmasks. Stars
	/// begin at 5 s.
	/// </summary>
	IEnumerator divideTimeForWinSecuence(){
		GameControll.instance.towerControll.crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().winSecuence();
		gameTutorial.masckTower();
		showMainCharacter ();
		StartCoroutine(waitForWindow(4.5f));
		StartCoroutine(triggerStars());

		yield return new WaitForSeconds(4.25f);
		hideMainCharacter ();

		yield return new WaitForSeconds(0.25f);
		gameTutorial.unMasckTower();
	}

	/// <summary>
	/// In endless mode the collected reward is converted to coins before the defeat window opens
	/// 0.5 s later, showing only exit and repeat.
	/// </summary>
	public void onLoose(){
        if(GameControll.instance.arcadeMode > 0) {
            calcGoldCoins();
        }

        GameControll.instance.calcStarsBonus();
        unpauseButon.gameObject.SetActive(false);
        exitButon.gameObject.SetActive(true);
        repeatButon.gameObject.SetActive(true);
        closeButon.gameObject.SetActive(false);
        titleText.text = GameControll.instance.dataBase.getInGameText("defeat");
        StartCoroutine(waitForWindow(0.5f));
    }

    public void enableSharePlus() {
        sharePlus.gameObject.SetActive(true);   
    }

    /// <summary>
    /// The 3-coin bonus is paid only while sharePlus is visible, which is then hidden, so it is
    /// granted once per enableSharePlus. The screenshot share runs on every call.
    /// </summary>
    public void onShare() {
	    if(sharePlus.gameObject.activeSelf){    
			int actualCoins = PlayerPrefs.GetInt("coins");
			PlayerPrefs.SetInt("coins", actualCoins + 3);   
			sharePlus.gameObject.SetActive(false);

            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.coinSounds[0], GameControll.instance.soundControll.transform.position);
			GameControll.instance.saveShareReward();       
	    }
        
	    GameControll.instance.ScreenShootShareProcess(0f);
    }

	IEnumerator waitingFBCoroutine(){
		float total = 3f;
		while(total>0f && !GameControll.instance.shareFlag){
			yield return new WaitForSeconds(0.1f);
			total -= 0.1f;
		}
		waitingFB = false;
		onContinue();
	}

    /// <summary>
    /// Ignored while waitingFB is true. If the game is still running it closes the pause window and
    /// clears paused; if GameControll.stop is set it goes to onHome instead.
    /// </summary>
    public void onContinue(){
	    if(!waitingFB){
		    if( !GameControll.instance.stop){
			    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
				pauseWindow.GetComponent<InGameWindow>().closeWindow();
			    paused = false;

		    } else{
                onHome();
		    }

	    }
    }

    public void onOpenFloatMenu() {
        // Repositioned on every open because goHorizontal can move the pause button after the menu
        // was last placed.
        floatMenu.transform.position = pauseButton.transform.position;
        floatMenu.ShowWindow();
    }

    public void onCloseFloatMenu() {
        floatMenu.HideWindow();
    }

    public void onSoundFloatMenu() {
        // Toggles by the stored preference rather than by the X mark, then closes the menu.
        if (PlayerPrefs.GetInt("SoundOff") == 1) {
            GameControll.instance.enableSound();
            xSound.gameObject.SetActive(false);
        } else {
            GameControll.instance.disableSound();
            xSound.gameObject.SetActive(true);
        }

        onCloseFloatMenu();
    }

    public void onMusicFloatMenu() {
        // Same toggle for music, keyed on MusicOff.
        if (PlayerPrefs.GetInt("MusicOff") == 1) {
            GameControll.instance.enableMusic();
            xMusic.gameObject.SetActive(false);
        } else {
            GameControll.instance.disableMusic();
            xMusic.gameObject.SetActive(true);
        }
        onCloseFloatMenu();
    }

    /// <summary>
    /// The floating menu closes in every case, but pausing and opening the window happen only after
    /// the game has started.
    /// </summary>
    public void onPause(){
        onCloseFloatMenu();
        if (GameControll.instance.gameStarted) {
            paused = true;
            GameControll.instance.cameraControll.onPause();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);
            // The initial conditions panel is moved into the pause window at half scale so the
            // objectives show while paused.
            initialContionManager.SetParent(pauseWindow.transform);
            initialContionManager.position = initialConditionPosition.position;
            initialContionManager.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // stopTime applies the same position and scale again 0.15 s later.
            StartCoroutine(stopTime());
            pauseWindow.GetComponent<InGameWindow>().openWindow();
        }
    }

    IEnumerator stopTime() {
        yield return new WaitForSeconds(0.15f);
        initialContionManager.position = initialConditionPosition.position;
        initialContionManager.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

	public void onZoom(){
		GameControll.instance.cameraControll.onZoom();
	}

    /// <summary>
    /// Saves before opening the result window. Because onPause checks gameStarted, the window only
    /// opens if the game is still marked as started after the delay t.
    /// </summary>
    IEnumerator waitForWindow(float t){
        yield return new WaitForSeconds(t);
        GameControll.instance.cameraControll.saveData();
        onPause();
    }

    /// <summary>
    /// Reveals earned stars after hiding the star sprite group and showing the star background.
    /// With 3 stars: star 1 at 5.0 s, star 2 at 5.4 s, star 3 at 5.8 s and the closing tiger sound
    /// at 6.1 s. With 1 star the sound comes at 5.5 s.
    /// </summary>
    IEnumerator triggerStars() {
        //time between stars
        float timeW = 0.3f;
        testParent = spriteSwitchStars.gameObject.transform.parent.gameObject;
		testParent.SetActive (false);
		starsBG.gameObject.SetActive (true);

        yield return new WaitForSeconds(5f);
        if (GameControll.instance.stars >= 1) {
			Hashtable tweenHash = new Hashtable ();
			tweenHash.Add ("easetype",iTween.EaseType.easeOutElastic);
			tweenHash.Add ("time",1f);
			tweenHash.Add ("scale",new Vector3 (1,1,1)); 
			iTween.ScaleTo (star1Anim.gameObject, tweenHash);

            GameControll.instance.soundControll.playStarSound(1);     
        }

      yield return new WaitForSeconds(0.1f);
      if (GameControll.instance.stars >= 2) {
          yield return new WaitForSeconds(timeW);
          Hashtable tweenHash = new Hashtable ();
          tweenHash.Add ("easetype",iTween.EaseType.easeOutElastic);
          tweenHash.Add ("time",1f);
          tweenHash.Add ("scale",new Vector3 (1,1,1));
          iTween.ScaleTo (star2Anim.gameObject, tweenHash);
          GameControll.instance.soundControll.playStarSound(2);     
      }

      yield return new WaitForSeconds(0.1f);
      if (GameControll.instance.stars >= 3) {
          yield return new WaitForSeconds(timeW);
          Hashtable tweenHash = new Hashtable ();
          tweenHash.Add ("easetype",iTween.EaseType.easeOutElastic);
          tweenHash.Add ("time",1f);
          // Star 3 is scaled to x = -1, so it appears mirrored.
          tweenHash.Add ("scale",new Vector3 (-1,1,1));
          iTween.ScaleTo (star3Anim.gameObject, tweenHash);
          GameControll.instance.soundControll.playStarSound(3);     
      }

		yield return new WaitForSeconds(timeW);
		// The tiger sound receives the star count, so its choice can follow the result.
		GameControll.instance.cameraControll.gameHuds.tigerControl.playStarSound(GameControll.instance.stars);
	}   

	public void onTMP(){
        SceneManager.LoadScene("IntroGame");
	}

    public void onPrintMatrix() {
        GameControll.instance.towerControll.printMatrix();
    }

	//Energy
	public void energyDepleatedSpark()
	{
		if(!staminaDepleatedSpark)
			StartCoroutine(energyDepleatedSparkCoroutine());
	}

	/// <summary>
	/// Fades the image in over 0.25 s and out over 0.25 s with iTween values delivered to
	/// tweenOnUpdateCallBack on the image's object. The flag stays set 1.75 s longer, so a new
	/// spark can start at most every 2 s.
	/// </summary>
	private IEnumerator energyDepleatedSparkCoroutine()
	{
		staminaDepleatedSpark = true;
		iTween.ValueTo(staminaDepleated.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.25f, "onupdatetarget", staminaDepleated.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
		
		yield return new WaitForSeconds(0.25f);
		
		iTween.ValueTo(staminaDepleated.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.25f, "onupdatetarget", staminaDepleated.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1.75f);
		staminaDepleatedSpark = false;
	}
		
	public void energyDrainSpark()
	{
		if(!staminaDrainSpark)
			StartCoroutine(energyDrainSparkCoroutine());
	}
	
	/// <summary>
	/// Same pattern with 0.2 s fades; the flag is held 1 s in total.
	/// </summary>
	private IEnumerator energyDrainSparkCoroutine()
	{
		staminaDrainSpark = true;
		iTween.ValueTo(staminaDrain.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.2f, "onupdatetarget", staminaDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.2f);
		iTween.ValueTo(staminaDrain.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.2f, "onupdatetarget", staminaDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(0.8f);
		staminaDrainSpark = false;
	}

    //Health
	public void healthDrainSparks()
	{
		if(!healthDrainSpark)
			StartCoroutine(healtDrainSparkCoroutine());
	}

	/// <summary>
	/// Health spark with the same 0.2 s fades and 1 s lockout as the stamina drain spark.
	/// </summary>
	private IEnumerator healtDrainSparkCoroutine()
	{
		healthDrainSpark = true;
		iTween.ValueTo(healthDrain.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.2f, "onupdatetarget", healthDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.2f);
		iTween.ValueTo(healthDrain.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.2f, "onupdatetarget", healthDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(0.8f);
		healthDrainSpark = false;
	}

    //previously setConditions, huds is taking care of the matters now
    public void setConditions()
    {
        //setupWinBoxes Tooltips
        GameControll.instance.dataBase.mapWinConditions(GameControll.instance.cameraControll.gameHuds.mainContionManager.GetComponent<HintsManager>());
        // The same win conditions feed both the in-game and the initial hint managers; the camera
        // controller then maps the loss conditions.
        GameControll.instance.dataBase.mapWinConditions(GameControll.instance.cameraControll.gameHuds.initialContionManager.GetComponent<HintsManager>());
        GameControll.instance.cameraControll.mapLooseConditions();
    }

    public Vector3 winConditionsPosition()
    {
      // World position of the win conditions area.
      Vector3 position = winConditionsZone.transform.position;
      return position;
    }

    /// <summary>
    /// Treats the moves label's position as screen coordinates and turns it into a world point 1.5
    /// units beyond the main camera's near plane.
    /// </summary>
    public Vector3 movesPosition()
    {
      Vector3 convertPosition=Camera.main.ScreenToWorldPoint(new Vector3(movesText.transform.position.x, movesText.transform.position.y, Camera.main.nearClipPlane+1.5f));
      return convertPosition;
    }

	//codigo extra
	public void showMainCharacter()
	{		
		// Pops the celebration character to full scale over 0.21 s. The HUD tiger switches to its
		// celebration while the in-game tiger goes blank.
		Hashtable tweenHash = new Hashtable();
		tweenHash.Add("easetype",iTween.EaseType.easeOutBack);
		tweenHash.Add("time",0.21f);
        tweenHash.Add("scale",new Vector3(1f,1f,1f));
        iTween.ScaleTo(mainCharacterCelebration.gameObject, tweenHash);
		GameControll.instance.cameraControll.gameHuds.tigerHudControl.gameObject.SetActive(true);
		GameControll.instance.cameraControll.gameHuds.tigerHudControl.playTigerCelebration ();
		GameControll.instance.cameraControll.gameHuds.tigerControl.playBlank ();
        tigerControl.playWinSound();
	}

	public void hideMainCharacter()
	{		
		// Linear shrink to zero in 0.21 s; divideTimeForWinSecuence calls it at 4.25 s.
		Hashtable tweenHash = new Hashtable();
		tweenHash.Add("easetype",iTween.EaseType.linear);
		tweenHash.Add("time",0.21f);
		tweenHash.Add("scale",new Vector3(0,0,0));
		iTween.ScaleTo(mainCharacterCelebration.gameObject, tweenHash);
	}

    public void windowConditionEnter() {
        // Starts from zero scale at the local origin and grows over 0.58 s after a 0.5 s delay.
        initialWindowConditions.transform.localScale = new Vector3(0, 0, 0);
        initialWindowConditions.transform.localPosition = new Vector3(0, 0, 0);
        initialWindowConditions.transform.DOScale(new Vector3(1, 1, 1), 0.58f).SetEase(Ease.OutBack).SetDelay(0.5f);
    }

    public void windowConditionOut() {
        // backPosition runs once the shrink completes, so the window is never parked while still
        // visible.
        initialWindowConditions.transform.DOScale(new Vector3(0, 0, 0), 0.400f).SetEase(Ease.InBack).OnComplete(backPosition);
    }

    public void backPosition() {
        // Parks the window at x = -1901 with scale 1 restored. windowConditionEnter resets scale
        // and position itself before growing.
        initialWindowConditions.transform.localPosition = new Vector3(-1901, 0, 0);
        initialWindowConditions.transform.localScale = new Vector3(1,1,1);
    }

    public void disableBackWindow()
    {
        alphaBackground.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks loss causes in this order: moves, bbombs, pool8s, voodieBallons, then characters
    /// reaching tower health. The first match chooses sprites and texts. Moves, bbombs and the
    /// character case show plusFive; pool8s and voodieBallons show plusChance. With no match the
    /// window keeps its previous look.
    /// </summary>
    public void requestExtraMoves() {
		// Entries are unboxed with an int cast, so each key checked must be present and hold an
		// int.
		if((int)GameControll.instance.dataBase.looseConditions["moves"] == 0) {
			spriteSwitch.SwitchSprites("moves");
            if (plusFive != null) {
                plusFive.gameObject.SetActive(true);
            }
            if (plusChance != null) {
                plusChance.gameObject.SetActive(false);
            }
            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText ("AddFiveMoves");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText ("NoMoves");
        } else if ((int)GameControll.instance.dataBase.looseConditions["bbombs"] == 0) {
			spriteSwitch.SwitchSprites("bbombs");
            if (plusFive != null) {
                plusFive.gameObject.SetActive(true);
            }
            if (plusChance != null) {
                plusChance.gameObject.SetActive(false);
            }
            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText ("AddFiveMoves");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText ("BBomb");
        } else if ((int)GameControll.instance.dataBase.looseConditions["pool8s"] == 0) {
			spriteSwitch.SwitchSprites("pool8s");
            if (plusFive != null) {
                plusFive.gameObject.SetActive(false);
            }
            if (plusChance != null) {
                plusChance.gameObject.SetActive(true);
            }

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText ("AddFiveMoves8");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText ("pool8");
        } else if ((int)GameControll.instance.dataBase.looseConditions["voodieBallons"] == 0) {
			spriteSwitch.SwitchSprites("voodieBallons");
            if (plusFive != null) {
                plusFive.gameObject.SetActive(false);
            }
            if (plusChance != null) {
                plusChance.gameObject.SetActive(true);
            }

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMovesB");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText ("voodieBallons");
        } else if (GameControll.instance.winChars >= GameControll.instance.towerHealt) {
			spriteSwitch.SwitchSprites("voodie");
            if (plusFive != null) {
                plusFive.gameObject.SetActive(true);
            }
            if (plusChance != null) {
                plusChance.gameObject.SetActive(false);
            }

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMovesV");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("invasion");
        }

		// The balance shown is re-read from storage because shop or video rewards may have changed
		// it.
		GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
		actualCoinsLabel.text = "" + GameControll.instance.actualCoins;

       // Both branches add 5, so each offer raises the price by 5 in either mode: 20 at Start, 25
       // on the first offer, 30 on the second.
       if (GameControll.instance.arcadeMode == 0) {
            actualMovesCost += 5;
       } else {
            actualMovesCost += 5;
       }
       
       newMovesCost.text = "" + actualMovesCost;
       AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);
       moreMovesWindow.GetComponent<InGameWindow>().openWindow();
    }
    
    /// <summary>
    /// Also restores the paid button, so the video panel does not stay visible after the window
    /// closes.
    /// </summary>
    public void hideRequestExtraMoves() {
        moreMovesWindow.GetComponent<InGameWindow>().closeWindow();
        hideVideoOption();
    }

    public void cancelExtraMoves() {
        hideRequestExtraMoves();
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);  
		// The tower controller handles the refusal after the window has closed.
		GameControll.instance.towerControll.cancelExtraMoves();
    }

    /// <summary>
    /// Charges actualMovesCost from the stored coins when affordable and grants the continuation; a
    /// short balance opens the shop instead and charges nothing.
    /// </summary>
    public void addExtraMoves() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        if(GameControll.instance.actualCoins >= actualMovesCost)
        {
			PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins - actualMovesCost);

            // Video path: the ad handler already credited the price, and the 5 added by
            // requestExtraMoves is taken back, e.g. 25 back to 20, so a watched video does not
            // raise the next price.
            if (!freeExtraMoves) {
                GameControll.instance.GA_extraMoves(actualMovesCost);
            } else {
                //Balanceo
                if (GameControll.instance.arcadeMode == 0) {
                    actualMovesCost -= 5;
                } else {
                    actualMovesCost -= 5;
                }

                newMovesCost.text = "" + actualMovesCost;
                GameControll.instance.GA_extraMoves(actualMovesCost);
            }
            
			hideRequestExtraMoves();
			// The dimmed background is switched off as well, since play resumes right away.
			alphaBackground.gameObject.SetActive(false);

			// The continuation grants extra moves, lowers bombs by 5, adds a pool8 chance and a
			// balloon chance, and lowers NPCs by 5.
			GameControll.instance.towerControll.addExtraMoves();
			GameControll.instance.towerControll.normalizeBombsBy(5);
        	GameControll.instance.towerControll.addPool8Chance();
			GameControll.instance.towerControll.addVoodieBallonChance();
			GameControll.instance.towerControll.getDownNpcsBy(5);

            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[4], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);  
        } else {
			requestShop();
        }
      
        // Cleared on both paths so a later paid purchase is not treated as video-funded.
        freeExtraMoves = false;
	  
    }

    /// <summary>
    /// Opens the purchase window for pupID (1 to 5) with the current balance. Storing the id in
    /// idPUPBuy lets addExtraPUP and addExtraPUPOne grant the right type.
    /// </summary>
    public void requestExtraPUP(Sprite pupSprite, int pupID) {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");

        actualCoinsPULabel.text = "" + GameControll.instance.actualCoins;
        powerUpImage.sprite = pupSprite;
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);  

        idPUPBuy = pupID;
        setPUCost(idPUPBuy);
         morePUPWindow.GetComponent<InGameWindow>().openWindow();
    }

    public void hideRequestExtraPUP() {
        morePUPWindow.GetComponent<InGameWindow>().closeWindow();
        alphaBackground.gameObject.SetActive(false);
    }

    public void cancelExtraPUP() {
        hideRequestExtraPUP();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);  
    }

    /// <summary>
    /// Buys a pack of three at actualPUCost, e.g. 100 coins for TNT (id 4). A short balance opens
    /// the shop and charges nothing.
    /// </summary>
    public void addExtraPUP() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt ("coins");
        if(GameControll.instance.actualCoins >= actualPUCost)
        {
            PlayerPrefs.SetInt ("coins", GameControll.instance.actualCoins - actualPUCost);
            addThreePowerUps (idPUPBuy, 3);
            hideRequestExtraPUP ();
            GameControll.instance.towerControll.addExtraPUP();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyPowerUp, GameControll.instance.soundControll.transform.position);  
        } else {
            requestShop();
        }
    }

    /// <summary>
    /// Single-charge purchase at actualPUCostOne, e.g. 35 coins for id 4.
    /// </summary>
    public void addExtraPUPOne() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt ("coins");
        if(GameControll.instance.actualCoins >= actualPUCostOne) {
            PlayerPrefs.SetInt ("coins", GameControll.instance.actualCoins - actualPUCostOne);
            addThreePowerUps (idPUPBuy, 1);
            hideRequestExtraPUP ();
            GameControll.instance.towerControll.addExtraPUP();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyPowerUp, GameControll.instance.soundControll.transform.position);
        } else {
            requestShop();
        }
    }

	/// <summary>
	/// For ids 1 to 5, adds num charges to both the stored count and the live counter, then reports
	/// actualPUCost with a name suffixed by num. Any other id instead stores the cached actualCoins
	/// plus 10 as the coin balance.
	/// </summary>
	public void addThreePowerUps(int idPU, int num) {
        switch (idPU) {
            case 1:
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + num);
                GameControll.instance.blockPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "AIRDRIER_X" + num);
                break;
            case 2:
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + num);
                GameControll.instance.rowPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "PLANE_X" + num);
                break;
            case 3:
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + num);
                GameControll.instance.colPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "HAMMER_X" + num);
                break;
            case 4:
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + num);
                GameControll.instance.areaPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "TNT_X" + num);
                break;
            case 5:
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + num);
                GameControll.instance.colorPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "MEGAPHONE_X"+num);
                break;
            default:
                PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins + 10);
                break;
        }
    }

	/// <summary>
	/// Sets the chosen power-up to exactly one charge in storage and in the live counter, replacing
	/// any earlier count; unknown ids change nothing.
	/// </summary>
	public void forceThreePowerUps(int idPU) {
        int num = 1;
        switch (idPU) {
            case 1:
                PlayerPrefs.SetInt("BlockPowerUp", num);
                GameControll.instance.blockPUCounter = 1;
                break;
            case 2:
                PlayerPrefs.SetInt("RowPowerUp", num);
                GameControll.instance.rowPUCounter = 1;
                break;
            case 3:
                PlayerPrefs.SetInt("ColPowerUp", num);
                GameControll.instance.colPUCounter = 1;
                break;
            case 4:
                PlayerPrefs.SetInt("AreaPowerUp", num);
                GameControll.instance.areaPUCounter = 1;
                break;
            case 5:
                PlayerPrefs.SetInt("ColorPowerUp", num);
                GameControll.instance.colorPUCounter = 1;
                break;
        }
    }

    /// <summary>
    /// Fills prices and texts for both the description and purchase windows. Single/three prices:
    /// id 1 is 20/55, ids 2 and 3 are 25/70, id 4 is 35/100, id 5 is 45/130. Any other id sets both
    /// prices to 0 and clears the descriptions, leaving the titles unchanged.
    /// </summary>
    public void setPUCost(int idPU) {
        switch (idPU) {
            case 1:
                actualPUCostOne = 20;
                actualPUCost = 55;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu6");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("vacuumClnr");
                // puTitle and puDescription2 are skipped when unassigned; puDescription and
                // puTitle2 are used unchecked.
                if(puTitle != null) puTitle.text = GameControll.instance.dataBase.getInGameText("vacuumClnr"); 
                if(puDescription2 != null) puDescription2.text = GameControll.instance.dataBase.getInGameText("pu6");
                break;
            case 2:
                actualPUCostOne = 25;
                actualPUCost = 70; 
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu2");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("r_plane");
                if(puTitle != null) puTitle.text = GameControll.instance.dataBase.getInGameText("r_plane");
                if(puDescription2 != null) puDescription2.text = GameControll.instance.dataBase.getInGameText("pu2");
                break;
            case 3:
                actualPUCostOne = 25;
                actualPUCost = 70;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu3");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("nameDrill");
                if(puTitle != null) puTitle.text = GameControll.instance.dataBase.getInGameText("nameDrill"); 
                if(puDescription2 != null) puDescription2.text = GameControll.instance.dataBase.getInGameText("pu3");
                break;
            case 4:
                actualPUCostOne = 35;
                actualPUCost = 100;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu4");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("nameTNT");
                if(puTitle != null) puTitle.text = GameControll.instance.dataBase.getInGameText("nameTNT"); 
                if(puDescription2 != null) puDescription2.text = GameControll.instance.dataBase.getInGameText("pu4");
                break;
            case 5:
                actualPUCostOne = 45;
                actualPUCost = 130;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu7");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("unicorn");
                if(puTitle != null) puTitle.text = GameControll.instance.dataBase.getInGameText("unicorn"); 
                if(puDescription2 != null) puDescription2.text = GameControll.instance.dataBase.getInGameText("pu7");
                break; 
            default:
                actualPUCostOne = 0;
                actualPUCost = 0;
                puDescription.text = "";
                if(puDescription2 != null) puDescription2.text = "";
                break;
        }

        newPUCostOne.text = "" + actualPUCostOne;
        newPUCost.text = ""+ actualPUCost;
    }

    public void requestShop() {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position); 
        // A valid flash sale replaces the regular shop. Only the regular shop gets its promo
        // timers set.
        if (GameControll.instance.isValidFlashSale()) {
            flashSale.GetComponent<WindowAnimation>().ShowWindow();
        } else {
            shopWindow.GetComponent<WindowAnimation>().ShowWindow();
            shopWindow.GetComponent<SetPromos>().setTimersPromos();
        }
    }

    /// <summary>
    /// A purchase may have changed the balance, so all three coin labels are refreshed from storage
    /// and the tower reloads its initial power-ups.
    /// </summary>
    public void hideShop() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        
        actualCoinsLabel.text = "" + GameControll.instance.actualCoins ;
        actualCoinsPULabel.text = "" + GameControll.instance.actualCoins ;
        actualBoosterCoinsLabel.text = "" + GameControll.instance.actualCoins ;
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);

        GameControll.instance.towerControll.loadInitialBuyPowerUps();
    }

    public void hideShopDelayed() {
        StartCoroutine(hideShopDelayedCoroutine());
    }

    /// <summary>
    /// Same as hideShop after a one second wait.
    /// </summary>
    IEnumerator hideShopDelayedCoroutine() {
        yield return new WaitForSeconds(1);
        hideShop();
    }

    /// <summary>
    /// Leaves the five buttons visible but non-interactable; disablePUPanels hides both bars and
    /// all five buttons instead.
    /// </summary>
    public void disablePowerUps() {
        GameControll.instance.cameraControll.gameHuds.areaPUButton.GetComponent<Button>().interactable = false;
        GameControll.instance.cameraControll.gameHuds.colorPUButton.GetComponent<Button>().interactable = false;
        GameControll.instance.cameraControll.gameHuds.colPUButton.GetComponent<Button>().interactable = false;
        GameControll.instance.cameraControll.gameHuds.rowPUButton.GetComponent<Button>().interactable = false;
        GameControll.instance.cameraControll.gameHuds.blockPUButton.GetComponent<Button>().interactable = false;
    }

    public void disablePUPanels() {
        GameControll.instance.cameraControll.gameHuds.PUWindowH.gameObject.SetActive (false);
        GameControll.instance.cameraControll.gameHuds.PUWindowV.gameObject.SetActive (false);

        GameControll.instance.cameraControll.gameHuds.areaPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.colorPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.colPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.rowPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.blockPUButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// These five methods set the star-area sprite by the same loss keys requestExtraMoves uses,
    /// with moves for the broken heart. In endless mode they also show the reward image.
    /// </summary>
    public void showBbomb() {
        spriteSwitchStars.SwitchSprites("bbombs");
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }
    }

    public void showPool8() {
        spriteSwitchStars.SwitchSprites("pool8s");
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }
    }

    public void showVoodieBallon() {
        spriteSwitchStars.SwitchSprites("voodieBallons");
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }
    }

    public void showVoodies() {
        spriteSwitchStars.SwitchSprites("voodie");
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }
    }

    public void showBrokenHart() {
        spriteSwitchStars.SwitchSprites("moves");
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }
    }

    public void doWoolyBlast() {
        StartCoroutine(doWoolyBlastCoroutine());
    }

    /// <summary>
    /// Scales the logo in with a bounce, to 0.5 on extra-large devices and 0.7 otherwise. Voice and
    /// effect follow at 0.25 s at the slow instance's position, and the logo shrinks away from 2 s.
    /// </summary>
    IEnumerator doWoolyBlastCoroutine() {
        if (GameControll.instance.extraLargeDevice) {
            gameLogo.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).SetEase(Ease.OutBounce);
        } else {
            gameLogo.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetEase(Ease.OutBounce);
        }

        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.doWoolyBlast, GameControll.instance.soundControll.transform.position);
        yield return new WaitForSeconds(0.25f);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.voiceWoolyBlast, GameControll.instance.soundControll.transform.position);
        Instantiate(GameControll.instance.vfxControll.doWoolyBlast, GameControll.instance.cameraControll.slowIstance.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1.75f);
        gameLogo.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.InElastic);
    }

    public void playSoundCoins() {
        GameControll.instance.soundControll.playBuyItem();
    }

	/// <summary>
	/// Replaces the move counter with the infinite symbol. Endless mode also shows the reward HUD
	/// and window and switches the objectives text.
	/// </summary>
	public void disableMovesLabel(){
		timeText.gameObject.SetActive(false);
        infinite.gameObject.SetActive(true);
        if (GameControll.instance.arcadeMode > 0) {
            rewardHintHud.gameObject.SetActive(true);
            rewardHintWindow.gameObject.SetActive(true);
            objectivesLabel.text = GameControll.instance.dataBase.getInGameText("endlessObjective");
            rewardHintHudTitle.text = GameControll.instance.dataBase.getInGameText("c_Coins");
        }
    }

    /// <summary>
    /// Clears every normal result button and shows only the endless message with the
    /// double-or-claim choice.
    /// </summary>
    public void endlessWindowSetUp() {
        fbOptions.gameObject.SetActive(false);
		repeatButon.gameObject.SetActive(false);
		exitButon.gameObject.SetActive(false);
		closeButon.gameObject.SetActive(false);
		unpauseButon.gameObject.SetActive(false);
		messageText.text = GameControll.instance.dataBase.getInGameText("keepEndless");
        claimDoubleOptions.gameObject.SetActive(true);
    }

    /// <summary>
    /// Swaps the double-or-claim choice for the plain claim options and then plays the video.
    /// doubleRewardVideo makes the ad handlers call doubleEndlessCoins and makes ShowAd skip
    /// recording an extra move.
    /// </summary>
    public void getDoubleReward() {
        claimDoubleOptions.gameObject.SetActive(false);
        claimOptions.gameObject.SetActive(true);
        doubleRewardVideo = true;
        ShowAd();
    }

    /// <summary>
    /// Credits lastGoldCounter coins again in one write, then animates the label. Example: with 3
    /// coins earned, storage gains 3 and the label counts 4, 5, 6.
    /// </summary>
    public void doubleEndlessCoins() {
        int actualCoins = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", actualCoins + lastGoldCounter);
        StartCoroutine(doubleEndlessCoinsCoroutine(lastGoldCounter));
    }

    /// <summary>
    /// Each step waits 0.25 s, raises the label by one and starts a new coroutine with one coin
    /// fewer, stopping at 0. The count is fixed by the argument even though lastGoldCounter grows
    /// along the way.
    /// </summary>
    IEnumerator doubleEndlessCoinsCoroutine(int coinsToAdd) {
        yield return new WaitForSeconds(0.25f);

        if (coinsToAdd > 0) {
            rewardResultGoldHintImage.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.25f, 10, 1);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.rewardDestroy, GameControll.instance.soundControll.transform.position);
            lastGoldCounter++;
            rewardResultGoldHintLabel.text = "" + lastGoldCounter;
            StartCoroutine(doubleEndlessCoinsCoroutine(coinsToAdd - 1));
        }
    }

    /// <summary>
    /// The labels update on every call, but only one punch runs at a time: it starts after a 1 s
    /// delay, and rewardAnimComplete re-enables the next one.
    /// </summary>
    public void updateRewardCounter() {
        rewardHintHudLabel.text = "" + rewardCounter;
        rewardHintWindowLabel.text = "" + rewardCounter;

        if (rewardAnimCoolDown) {
            rewardAnimCoolDown = false;
            rewardHintHudImage.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.33f, 10, 1).SetDelay(1).OnComplete(rewardAnimComplete);
        }
    }
 
    public void rewardAnimComplete() {
        rewardAnimCoolDown = true;
    }

    /// <summary>
    /// Converts endless units into coins at five per coin, rounded up, and stores the full amount
    /// at once; e.g. 12 units give ceil(12 / 5) = 3 coins. The coroutine only animates the
    /// transfer.
    /// </summary>
    public void calcGoldCoins() {
        rewardHintWindow.gameObject.SetActive(false);
        rewardResultHint.gameObject.SetActive(true);
        rewardResultSilverHintLabel.text = "" + rewardCounter;
        objectivesLabel.text = GameControll.instance.dataBase.getInGameText("yourReward");
        int actualCoins = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", actualCoins + Mathf.CeilToInt(rewardCounter / (float) 5));
        StartCoroutine(calcGoldCoinsCoroutine());
    }

    /// <summary>
    /// Moves one unit per step, every 0.1 s after a first 1 s pause while goldTransfer is 0, and
    /// restarts itself until rewardCounter reaches 0. The gold label follows goldTransfer / 5, and
    /// a final partial group adds one more to match the rounding up in calcGoldCoins. With 12
    /// units, gold shows 1 at the fifth unit, 2 at the tenth and 3 at the end, since 12 % 5 = 2.
    /// </summary>
    IEnumerator calcGoldCoinsCoroutine() {
        if (goldTransfer == 0) {
            yield return new WaitForSeconds(1);
        }

        yield return new WaitForSeconds(0.1f);

        if (rewardCounter > 0) {
            rewardCounter--;
            goldTransfer++;
            rewardResultSilverHintLabel.text = "" + rewardCounter;
            // The int cast truncates, so 9 units still show 1 coin.
            goldCounter = (int)(goldTransfer / (float) 5);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.coinSounds[0], GameControll.instance.soundControll.transform.position);
        }
        if (goldCounter > lastGoldCounter) {
            rewardResultGoldHintImage.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 10, 1);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.rewardDestroy, GameControll.instance.soundControll.transform.position);
            lastGoldCounter = goldCounter;
            rewardResultGoldHintLabel.text = "" + lastGoldCounter;
        }

        if (rewardCounter > 0) {
            StartCoroutine(calcGoldCoinsCoroutine());
        } else {
            if ((goldTransfer > 0) && (goldTransfer % 5 > 0)) {
                lastGoldCounter++;
                rewardResultGoldHintLabel.text = "" + lastGoldCounter;
            }

            yield return new WaitForSeconds(0.45f);

            // The silver icon shrinks while the gold icon slides to its parent's origin, and the
            // tiger's reaction follows.
            rewardResultSilverHintImage.transform.DOScale(new Vector3(0, 0, 0), 0.33f);
            rewardResultGoldHintImage.transform.DOLocalMove(new Vector3(0, 0, 0), 0.4f);
            
            // The closing sound depends on the total: 1 to 6 coins, 7 to 12, more than 12, or a
            // separate sound for none.
            if (lastGoldCounter > 0) {

                switch (lastGoldCounter){
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[10], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
                        break;
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[5], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
                        break;
                    default:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[2], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
                        break;
                }
            } else {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[14], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            }
        }
    }

    /// <summary>
    /// starCounter says which star is being earned. Call 0 targets slider 1; calls 1 and 2 light
    /// the previous slider and retarget the flying star unless its curve is still playing. An
    /// inactive effect object is switched on to start the flight. If it is already active the
    /// sliders are lit directly, e.g. sliders 1 and 2 on call 1. Later calls only advance the
    /// counter.
    /// </summary>
    public void enableStarFX() {
        CurveAnimation starFXCurveAnimation = starFX.gameObject.GetComponent<CurveAnimation>();

        switch (starCounter) {
            case 0:
                starFXCurveAnimation.finalPosGO = starSlider1.gameObject;
                break;
            case 1:
                starSlider1.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                if (!starFXCurveAnimation.IsPlaying) {
                    starFXCurveAnimation.finalPosGO = starSlider2.gameObject;
                }
                break;
            case 2:
                starSlider2.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                if (!starFXCurveAnimation.IsPlaying) {
                    starFXCurveAnimation.finalPosGO = starSlider3.gameObject;
                }
                break;
            default:
                break;
        }

        if (!starFX.gameObject.activeSelf) {
            starFX.gameObject.SetActive(true);
        } else {
            switch (starCounter) {
                case 0:
                    starSlider1.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;
                case 1:
                    starSlider1.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    starSlider2.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;
                case 2:
                    starSlider2.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    starSlider3.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;
                default:
                    break;
            }
        }

        starCounter++;  
    }

    public void fillStars() {
        // Lights all three slider stars at once, whatever starCounter is.
        starSlider1.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
        starSlider2.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
        starSlider3.GetComponent<Image>().material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
    }

    public void disableStarFX() {
        starFX.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the gift list, shows it, puts it away after 1 s, then after 2.5 s hides it and marks
    /// the infinite counters.
    /// </summary>
    public void showInfinitePUs() {
        setInfinitePowerUps();
        infinitePowerUps.gameObject.SetActive(true);
        StartCoroutine(consumePowerUpsCoroutine());
    }

    IEnumerator consumePowerUpsCoroutine() {
        GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[7], GameControll.instance.soundControll.tigerVolumen);
        yield return new WaitForSeconds(1);
        infinitePowerUps.PutAway();
        yield return new WaitForSeconds(1.5f);
        infinitePowerUps.gameObject.SetActive(false);
        increaseInfinitePowerUpCounterOnUI();
    }

    /// <summary>
    /// Two passes with identical conditions: the first counts entries so the array is sized
    /// exactly, the second fills it in the fixed order wand, plane, hammer, TNT, unicorn, then
    /// boosters 1 to 3. A power-up counts when its infinite flag is set or its tutorial level
    /// equals maxLevel. Example: infinite plane plus booster 2 gives [Avion, CincoMovimientos].
    /// </summary>
    public void setInfinitePowerUps() {
        int counter = 0;

        if (GameControll.instance.infiniteWandOnLevel || GameControll.instance.tutorialWandOnLevel == GameControll.instance.maxLevel) {
            counter++;
        }
        if (GameControll.instance.infinitePlaneOnLevel || GameControll.instance.tutorialPlaneOnLevel == GameControll.instance.maxLevel) {
            counter++;
        }
        if (GameControll.instance.infiniteHammerOnLevel || GameControll.instance.tutorialHammerOnLevel == GameControll.instance.maxLevel) {
            counter++;
        }
        if (GameControll.instance.infiniteTNTOnLevel || GameControll.instance.tutorialTNTOnLevel == GameControll.instance.maxLevel) {
            counter++;
        }
        if (GameControll.instance.infiniteUnicornOnLevel || GameControll.instance.tutorialUnicornOnLevel == GameControll.instance.maxLevel) {
            counter++;
        }

        if (GameControll.instance.initialBooster1) {
            counter++;
        }

        if (GameControll.instance.initialBooster2) {
            counter++;
        }

        if (GameControll.instance.initialBooster3) {
            counter++;
        }

        infinitePowerUps.types = new GiftsManager.TypeOfPresent[counter];
        int powerUpInitialCount = 0;

        if (GameControll.instance.infiniteWandOnLevel || GameControll.instance.tutorialWandOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.Varita;
            powerUpInitialCount++;
        }
        if (GameControll.instance.infinitePlaneOnLevel || GameControll.instance.tutorialPlaneOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.Avion;
            powerUpInitialCount++;
        }
        if (GameControll.instance.infiniteHammerOnLevel || GameControll.instance.tutorialHammerOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.Taladro;
            powerUpInitialCount++;
        }
        if (GameControll.instance.infiniteTNTOnLevel || GameControll.instance.tutorialTNTOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.TNT;
            powerUpInitialCount++;
        }
        if (GameControll.instance.infiniteUnicornOnLevel || GameControll.instance.tutorialUnicornOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.Unicornio;
            powerUpInitialCount++;
        }

        // Booster flags are cleared only in the fill pass, after they were counted, so each
        // booster appears once and a second call leaves them out.
        if (GameControll.instance.initialBooster1) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.FlechasBombas;
            GameControll.instance.initialBooster1 = false;
            powerUpInitialCount++;
        }

        if (GameControll.instance.initialBooster2) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.CincoMovimientos;
            GameControll.instance.initialBooster2 = false;
            powerUpInitialCount++;
        }

        if (GameControll.instance.initialBooster3) {
            infinitePowerUps.types[powerUpInitialCount] = GiftsManager.TypeOfPresent.Escudo;
            GameControll.instance.initialBooster3 = false;
            powerUpInitialCount++;
        }
    }

    /// <summary>
    /// Indices 0 to 4 follow the wand-to-unicorn order. Unlike setInfinitePowerUps, only the
    /// infinite flags count here, not tutorial levels.
    /// </summary>
    public void increaseInfinitePowerUpCounterOnUI() {
        if (GameControll.instance.infiniteWandOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[0] = 1;
        }
        if (GameControll.instance.infinitePlaneOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[1] = 1;
        }
        if (GameControll.instance.infiniteHammerOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[2] = 1;
        }
        if (GameControll.instance.infiniteTNTOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[3] = 1;
        }
        if (GameControll.instance.infiniteUnicornOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[4] = 1;
        }
    }

    /// <summary>
    /// Shows the skip button with its localized prompt.
    /// </summary>
    public void showTapToSkipEnding() {
        skipButton.SetActive(true);
        tapToSkipTxt.text = GameControll.instance.dataBase.getInGameText("tapSkip");
    }

    /// <summary>
    /// Sets the tower's skip flag and disables the button so the skip is sent once; the text
    /// switches to the completed-level subtitle.
    /// </summary>
    public void skipEnding() {
        GameControll.instance.towerControll.skipEndingSecuenceFlag = true;
        skipButton.GetComponent<Button>().interactable = false;
        tapToSkipTxt.text = GameControll.instance.dataBase.getInGameText("CompletedLevelSub");
    }
}
