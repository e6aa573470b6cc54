using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// IPhone X UI placing.
/// Place every UI gameobject to position
/// </summary>
public class iPhoneXUI : MonoBehaviour {

	/// <summary> The object with UI lives. <see cref="GameObject"/>. </summary>
	public GameObject lifesUI;

	/// <summary> The gameobject with UI coins. <see cref="GameObject"/>. </summary>
	public GameObject coinsUI;



    /// <summary> The gameobject with rouletteUI <see cref="GameObject"/>. </summary>
    public GameObject rouletteUI;

    /// <summary> The gameobject with JarUI <see cref="GameObject"/>. </summary>
    public GameObject JarUI;

    public GameObject PostCardsButton;

    public GameObject StampedeButton;

    public GameObject TopWorldBaner;

    public GameObject BackgroundImagesScale;

    /// <summary> The Canvas that contains other UI elements except Pos menus <see cref="GameObject"/>. </summary>
    public Canvas mainsCanvas;
	/// <summary> The gameobject with hor Panel Social <see cref="GameObject"/>. </summary>
	public GameObject horPanelSocial;

	/// <summary> The gameobject with ver Panel Social <see cref="GameObject"/>. </summary>
	public GameObject verPanelSocial;

	/// <summary> The gameobject with lvl Leaderboards <see cref="GameObject"/>. </summary>
	public GameObject lvlLeaderboards;

	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject RateUs;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject connectToFB;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject AreYouSureFB;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject DisconnectedFB;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject InviteFriendsFB;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject NoConnection;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject ConnectionFail;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject Connection25Coins;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject SendInvitationSuccs;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject SendLifesSuccs;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject SendLifes;
	/// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
	public GameObject Inbox;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject EndlessButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject MedalButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject ShopButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject ExitDLCButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject FakeEndlessButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject claimGiftButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GameObject betterRewardsButton;
    /// <summary> TheGameObject with UI element <see cref="GameObject"/>. </summary>
    public GridLayoutGroup rewardEffectButtonsLayout;




    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject PosbtnsRightDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject lifesUIDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject coinsUIDefault;





	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject ruletaUIDefault;

	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject JarUIDefault;

	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject PostCardsButtonDefault;

	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject TopWorldBanerDefault;

	/// <summary> Default size of the top world banner to be able to restore it when we change orientation </summary>
	private Vector2 TopWorldBanerDefaultSize;

	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject posMenusDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject verPanelSocialDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject lvlLeaderboardsDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject SpecialEventButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject EndlessButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject FakeRuletaButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject WaitTRoulletteButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject FakeEndlessButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject MedalButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject ShopButtonDefault;
    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject ExitDLCButtonDefault;




    /// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
    private GameObject menuSettingsDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject menuFbDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject emailWinDefault;

	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject RateUsDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject connectToFBDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject AreYouSureFBDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject DisconnectedFBDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject InviteFriendsFBDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject NoConnectionDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject ConnectionFailDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject Connection25CoinsDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject SendInvitationSuccsDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject SendLifesSuccsDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject SendLifesDefault;
	/// <summary> Gameobject with default values to be able to restore it when we change orientation to portrait </summary>
	private GameObject InboxDefault;


//Black lines on the bottom and on the top of the battery 

	/// <summary> The gameobjec with empty black line that hides top black line under battery <see cref="GameObject"/>. </summary>
	public GameObject BottomBarObject;
	/// <summary> The gameobjec with empty black line that hides bottom black line under battery <see cref="GameObject"/>. </summary>
	public GameObject BottomBarImage;

	/// <summary> The gameobject with under battery top background behind menus to remove black line <see cref="GameObject"/> in 1.2. </summary>
	public GameObject IphoneXPanelTop;

	/// <summary> The gameobject with black under battery bottom background <see cref="GameObject"/> in 1.2 replaced by BottomBarObject. </summary>
	public GameObject IphoneXPanelBottom;



	/// <summary> Default value of device orientation. </summary>
	private string oldOrientation = string.Empty;

	/// <summary> Determine is extreme iphone type. </summary>
	[HideInInspector]
	public bool extraLargeDevice;

	/// <summary> Margin in UI cells. </summary>
	[HideInInspector]
	public float extraLargeDeviceSafeMargin;




	/// <summary> Stores the default positions and scales and registers the orientation callback. </summary>
	private void Start ()
	{

		Resolution nativeRes = Screen.currentResolution;
		float height = mainsCanvas.GetComponent<RectTransform> ().rect.height;


		PosbtnsRightDefault = new GameObject ();
		lifesUIDefault = new GameObject ();
		coinsUIDefault = new GameObject ();
		ruletaUIDefault = new GameObject ();
		JarUIDefault = new GameObject ();
		PostCardsButtonDefault = new GameObject ();
		TopWorldBanerDefault = new GameObject ();
		SpecialEventButtonDefault = new GameObject ();
		FakeEndlessButtonDefault = new GameObject ();
		WaitTRoulletteButtonDefault = new GameObject ();
		ShopButtonDefault = new GameObject ();
        ExitDLCButtonDefault = new GameObject ();
        MedalButtonDefault = new GameObject ();
        FakeRuletaButtonDefault = new GameObject ();
        EndlessButtonDefault = new GameObject();
        posMenusDefault = new GameObject ();
		verPanelSocialDefault = new GameObject ();
		lvlLeaderboardsDefault = new GameObject ();
		
		menuSettingsDefault = new GameObject ();
		menuFbDefault = new GameObject ();
		emailWinDefault = new GameObject ();
		
		RateUsDefault = new GameObject ();
		connectToFBDefault = new GameObject ();
		AreYouSureFBDefault = new GameObject ();
		DisconnectedFBDefault = new GameObject ();
		InviteFriendsFBDefault = new GameObject ();
		NoConnectionDefault = new GameObject ();
		ConnectionFailDefault = new GameObject ();
		Connection25CoinsDefault = new GameObject ();
		SendInvitationSuccsDefault = new GameObject ();
		SendLifesSuccsDefault = new GameObject ();
		SendLifesDefault = new GameObject ();
		InboxDefault = new GameObject ();
		
		
		
		lifesUIDefault.transform.localPosition = lifesUI.transform.localPosition;
		coinsUIDefault.transform.localPosition = coinsUI.transform.localPosition;
		lifesUIDefault.transform.localScale = lifesUI.transform.localScale;
		coinsUIDefault.transform.localScale = coinsUI.transform.localScale;

        if(rouletteUI!=null)
        {
            ruletaUIDefault.transform.localPosition = rouletteUI.transform.localPosition;
        }

        if (JarUI != null)
        {
            JarUIDefault.transform.localPosition = JarUI.transform.localPosition;
        }

        if (PostCardsButton != null)
        {
            PostCardsButtonDefault.transform.localPosition = PostCardsButton.transform.localPosition;
        }

        if (TopWorldBaner != null)
        {
            TopWorldBanerDefault.transform.localPosition = TopWorldBaner.transform.localPosition;
            TopWorldBanerDefaultSize = TopWorldBaner.GetComponent<RectTransform>().sizeDelta;
        }

        if (FakeEndlessButton != null)
        {
            FakeEndlessButtonDefault.transform.localPosition = FakeEndlessButton.transform.localPosition;
        }

        if (EndlessButton != null)
        {
            EndlessButtonDefault.transform.localPosition = EndlessButton.transform.localPosition;
        }

        if (ShopButton != null)
        {
            ShopButtonDefault.transform.localPosition = ShopButton.transform.localPosition;
        }

        if (ExitDLCButton != null)
        {
            ExitDLCButtonDefault.transform.localPosition = ExitDLCButton.transform.localPosition;
            ExitDLCButtonDefault.transform.localScale = ExitDLCButton.transform.localScale;
        }

        MedalButtonDefault.transform.localPosition = MedalButton.transform.localPosition;
        MedalButtonDefault.transform.localScale = MedalButton.transform.localScale;
		

		verPanelSocialDefault.transform.localPosition = verPanelSocial.transform.localPosition;
		lvlLeaderboardsDefault.transform.localPosition = lvlLeaderboards.transform.localPosition;
		
		
		RateUsDefault.transform.localScale = RateUs.transform.localScale;
		connectToFBDefault.transform.localScale = connectToFB.transform.localScale;
		AreYouSureFBDefault.transform.localScale = AreYouSureFB.transform.localScale;
		DisconnectedFBDefault.transform.localScale = DisconnectedFB.transform.localScale;
		InviteFriendsFBDefault.transform.localScale = InviteFriendsFB.transform.localScale;
		NoConnectionDefault.transform.localScale = NoConnection.transform.localScale;
		ConnectionFailDefault.transform.localScale = ConnectionFail.transform.localScale;
		Connection25CoinsDefault.transform.localScale = Connection25Coins.transform.localScale;
		SendInvitationSuccsDefault.transform.localScale = SendInvitationSuccs.transform.localScale;
		SendLifesSuccsDefault.transform.localScale = SendLifesSuccs.transform.localScale;
		SendLifesDefault.transform.localScale = SendLifes.transform.localScale;
		InboxDefault.transform.localScale = Inbox.transform.localScale;

		//register callback when orientation change
		GetComponent<DeviceChange> ().OnOrientationChange += MyOrientationChangeCode;
		MyOrientationChangeCode (Screen.orientation);
	}


	/// <summary>
	/// Per-frame update; nothing to do.
	/// </summary>
	private void Update ()
	{
		
	}

	#region reset
	//reset all elements to portrait coordinates

	/// <summary>
	/// Resets the position.
	/// </summary>
	private void resetPos () {
		
		lifesUI.transform.localPosition = lifesUIDefault.transform.localPosition;
		coinsUI.transform.localPosition = coinsUIDefault.transform.localPosition;
		rouletteUI.transform.localPosition = ruletaUIDefault.transform.localPosition;
		JarUI.transform.localPosition = JarUIDefault.transform.localPosition;
		PostCardsButton.transform.localPosition = PostCardsButtonDefault.transform.localPosition;
		TopWorldBaner.transform.localPosition = TopWorldBanerDefault.transform.localPosition;
		FakeEndlessButton.transform.localPosition = FakeEndlessButtonDefault.transform.localPosition;
		EndlessButton.transform.localPosition = EndlessButtonDefault.transform.localPosition;
		ShopButton.transform.localPosition = ShopButtonDefault.transform.localPosition;
		ExitDLCButton.transform.localPosition = ExitDLCButtonDefault.transform.localPosition;
		MedalButton.transform.localPosition = MedalButtonDefault.transform.localPosition;
		
		verPanelSocial.transform.localPosition = verPanelSocialDefault.transform.localPosition;
		lvlLeaderboards.transform.localPosition = lvlLeaderboardsDefault.transform.localPosition;
		
		RateUs.transform.localScale = RateUsDefault.transform.localScale;
		connectToFB.transform.localScale = connectToFBDefault.transform.localScale;
		AreYouSureFB.transform.localScale = AreYouSureFBDefault.transform.localScale;
		DisconnectedFB.transform.localScale = DisconnectedFBDefault.transform.localScale;
		InviteFriendsFB.transform.localScale = InviteFriendsFBDefault.transform.localScale;
		NoConnection.transform.localScale = NoConnectionDefault.transform.localScale;
		ConnectionFail.transform.localScale = ConnectionFailDefault.transform.localScale;
		Connection25Coins.transform.localScale = Connection25CoinsDefault.transform.localScale;
		SendInvitationSuccs.transform.localScale = SendInvitationSuccsDefault.transform.localScale;
		SendLifesSuccs.transform.localScale = SendLifesSuccsDefault.transform.localScale;
		SendLifes.transform.localScale = SendLifesDefault.transform.localScale;
		Inbox.transform.localScale = InboxDefault.transform.localScale;
	}

	/// <summary> Shifts elements back before the portrait offsets are applied again. </summary>
	private void resetPosLands () {
		
		lifesUI.transform.localPosition = new Vector3 (lifesUI.transform.localPosition.x, lifesUI.transform.localPosition.y + 40, lifesUI.transform.localPosition.z);
		coinsUI.transform.localPosition = new Vector3 (coinsUI.transform.localPosition.x, coinsUI.transform.localPosition.y + 23, coinsUI.transform.localPosition.z);
		if (rouletteUI != null) rouletteUI.transform.localPosition = new Vector3 (rouletteUI.transform.localPosition.x, rouletteUI.transform.localPosition.y, rouletteUI.transform.localPosition.z);
		if (JarUI != null) JarUI.transform.localPosition = new Vector3 (JarUI.transform.localPosition.x, JarUI.transform.localPosition.y, JarUI.transform.localPosition.z);
		if (PostCardsButton != null) PostCardsButton.transform.localPosition = new Vector3 (PostCardsButton.transform.localPosition.x, PostCardsButton.transform.localPosition.y - 20, PostCardsButton.transform.localPosition.z);
		if (TopWorldBaner != null) TopWorldBaner.transform.localPosition= new Vector3 (TopWorldBaner.transform.localPosition.x, TopWorldBaner.transform.localPosition.y, TopWorldBaner.transform.localPosition.z);
		if (EndlessButton != null) EndlessButton.transform.localPosition = new Vector3 (EndlessButton.transform.localPosition.x, EndlessButton.transform.localPosition.y - 20, EndlessButton.transform.localPosition.z);
		if (FakeEndlessButton != null) FakeEndlessButton.transform.localPosition = new Vector3 (FakeEndlessButton.transform.localPosition.x, FakeEndlessButton.transform.localPosition.y - 20, FakeEndlessButton.transform.localPosition.z);
		if (ShopButton != null) ShopButton.transform.localPosition = new Vector3 (ShopButton.transform.localPosition.x, ShopButton.transform.localPosition.y - 30, ShopButton.transform.localPosition.z);
		if (ExitDLCButton != null) ExitDLCButton.transform.localPosition = new Vector3 (ExitDLCButton.transform.localPosition.x, ExitDLCButton.transform.localPosition.y, ExitDLCButton.transform.localPosition.z);
		MedalButton.transform.localPosition = new Vector3 (MedalButton.transform.localPosition.x, MedalButton.transform.localPosition.y, MedalButton.transform.localPosition.z);
		
		verPanelSocial.transform.localPosition = new Vector3 (verPanelSocial.transform.localPosition.x - 80, verPanelSocial.transform.localPosition.y, verPanelSocial.transform.localPosition.z);
		verPanelSocial.GetComponent<RectTransform> ().offsetMax = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMax.x, verPanelSocial.GetComponent<RectTransform> ().offsetMax.y + 80);
		verPanelSocial.GetComponent<RectTransform> ().offsetMin = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMin.x, verPanelSocial.GetComponent<RectTransform> ().offsetMin.y - 80);

		lvlLeaderboards.GetComponent<RectTransform> ().offsetMax = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.y + 580);
		lvlLeaderboards.GetComponent<RectTransform> ().offsetMin = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.y - 580);
		lvlLeaderboards.transform.localPosition = new Vector3 (lvlLeaderboards.transform.localPosition.x + 90, lvlLeaderboards.transform.localPosition.y, lvlLeaderboards.transform.localPosition.z);
		
	}

	/// <summary> Shifts elements back before the landscape offsets are applied again. </summary>
	private void resetPosPortrait () {
		
		lifesUI.transform.localPosition = new Vector3 (lifesUI.transform.localPosition.x - 40, lifesUI.transform.localPosition.y, lifesUI.transform.localPosition.z);
		coinsUI.transform.localPosition = new Vector3 (coinsUI.transform.localPosition.x - 23, coinsUI.transform.localPosition.y, coinsUI.transform.localPosition.z);
		if (rouletteUI != null) rouletteUI.transform.localPosition = new Vector3 (rouletteUI.transform.localPosition.x + 11, rouletteUI.transform.localPosition.y, rouletteUI.transform.localPosition.z);
		if (JarUI != null) JarUI.transform.localPosition = new Vector3 (JarUI.transform.localPosition.x, JarUI.transform.localPosition.y, JarUI.transform.localPosition.z);
		if (PostCardsButton != null) PostCardsButton.transform.localPosition = new Vector3 (PostCardsButton.transform.localPosition.x + 30, PostCardsButton.transform.localPosition.y, PostCardsButton.transform.localPosition.z);
		if (TopWorldBaner != null) TopWorldBaner.transform.localPosition= new Vector3 (TopWorldBaner.transform.localPosition.x, TopWorldBaner.transform.localPosition.y, TopWorldBaner.transform.localPosition.z);
		if (EndlessButton != null) EndlessButton.transform.localPosition = new Vector3 (EndlessButton.transform.localPosition.x + 20, EndlessButton.transform.localPosition.y, EndlessButton.transform.localPosition.z);
		if (FakeEndlessButton != null) FakeEndlessButton.transform.localPosition = new Vector3 (FakeEndlessButton.transform.localPosition.x + 20, FakeEndlessButton.transform.localPosition.y, FakeEndlessButton.transform.localPosition.z);
		if (ShopButton != null) ShopButton.transform.localPosition = new Vector3 (ShopButton.transform.localPosition.x + 30, ShopButton.transform.localPosition.y, ShopButton.transform.localPosition.z);
		if (ExitDLCButton != null) ExitDLCButton.transform.localPosition = new Vector3 (ExitDLCButton.transform.localPosition.x, ExitDLCButton.transform.localPosition.y, ExitDLCButton.transform.localPosition.z);
		MedalButton.transform.localPosition = new Vector3 (MedalButton.transform.localPosition.x, MedalButton.transform.localPosition.y, MedalButton.transform.localPosition.z);

		horPanelSocial.transform.localPosition = new Vector3 (horPanelSocial.transform.localPosition.x, horPanelSocial.transform.localPosition.y + 17, horPanelSocial.transform.localPosition.z);
		verPanelSocial.GetComponent<RectTransform> ().offsetMax = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMax.x, verPanelSocial.GetComponent<RectTransform> ().offsetMax.y+80);
		verPanelSocial.GetComponent<RectTransform> ().offsetMin = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMin.x, verPanelSocial.GetComponent<RectTransform> ().offsetMin.y-80);
		
		lvlLeaderboards.GetComponent<RectTransform> ().offsetMax = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.y+580);
		lvlLeaderboards.GetComponent<RectTransform> ().offsetMin = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.y-580);
	}

	/// <summary> Reset the scale. </summary>
	private void resetScale () {
		RateUs.transform.localScale = RateUsDefault.transform.localScale;
		connectToFB.transform.localScale = connectToFBDefault.transform.localScale;
		AreYouSureFB.transform.localScale = AreYouSureFBDefault.transform.localScale;
		DisconnectedFB.transform.localScale = DisconnectedFBDefault.transform.localScale;
		InviteFriendsFB.transform.localScale = InviteFriendsFBDefault.transform.localScale;
		NoConnection.transform.localScale = NoConnectionDefault.transform.localScale;
		ConnectionFail.transform.localScale = ConnectionFailDefault.transform.localScale;
		Connection25Coins.transform.localScale = Connection25CoinsDefault.transform.localScale;
		SendInvitationSuccs.transform.localScale = SendInvitationSuccsDefault.transform.localScale;
		SendLifesSuccs.transform.localScale = SendLifesSuccsDefault.transform.localScale;
		SendLifes.transform.localScale = SendLifesDefault.transform.localScale;
		Inbox.transform.localScale = InboxDefault.transform.localScale;
		lifesUI.transform.localScale = lifesUIDefault.transform.localScale;
		coinsUI.transform.localScale = coinsUIDefault.transform.localScale;
		MedalButton.transform.localScale = MedalButtonDefault.transform.localScale;
		if (TopWorldBaner != null) TopWorldBaner.GetComponent<RectTransform> ().sizeDelta = TopWorldBanerDefaultSize;
		if (ExitDLCButton != null) ExitDLCButton.transform.localScale = ExitDLCButtonDefault.transform.localScale;
	}

	#endregion
	
	/// <summary> check if device is extraLargeDevice e.g. iphone X/XS/XR example: 2436 : 1125 = 2.26 >= 2 -> True; iphone 6 750 : 1334 = 1.77 -> false </summary>
	public bool isExtraLargeDevice () {

		int max = Screen.width > Screen.height ? Screen.width : Screen.height;
		int min = Screen.width < Screen.height ? Screen.width : Screen.height;

		if ((max / (float)min) >= 2) {
			// extra large iphone
			extraLargeDeviceSafeMargin = max * 0.09f;
			extraLargeDevice = true;
		} else {
			extraLargeDeviceSafeMargin = 0;
			extraLargeDevice = false;
		}

		return extraLargeDevice;
	}
	/// <summary> check if device is SquareDevice e.g. iphone SE/Plus/8 example: 2208 : 1242 = 1.77  <= 1.4 -> False; iphone X 2436 : 1125 = 2.26 -> false </summary>
	public bool IsSquareDevice()
	{
		float screenWidth = Screen.width > Screen.height ? Screen.width : Screen.height;
		float screenHeight = Screen.width < Screen.height ? Screen.width : Screen.height;
		bool _isShortDevice=false;

		if(screenWidth / screenHeight <= 1.4f)
		{
			_isShortDevice=true;
		}
		else
		{
			_isShortDevice=false;
		}

		return _isShortDevice;
	}

	/// <summary> Method called on orientation change. </summary>
	/// <param name="orientation"> Device's orientation. </param>
	private void MyOrientationChangeCode (ScreenOrientation orientation)
	{
		resetScale();
		Resolution nativeRes = Screen.currentResolution;
		float height = mainsCanvas.GetComponent<RectTransform> ().rect.height;
		
		IphoneXPanelTop.SetActive (false);

		if (isExtraLargeDevice()) {
			
			RateUs.transform.localScale = new Vector3 (RateUs.transform.localScale.x -0.2f, RateUs.transform.localScale.y-0.2f);
			connectToFB.transform.localScale = new Vector3 (connectToFB.transform.localScale.x - 0.2f, connectToFB.transform.localScale.y - 0.2f);
			AreYouSureFB.transform.localScale = new Vector3 (AreYouSureFB.transform.localScale.x - 0.2f, AreYouSureFB.transform.localScale.y - 0.2f);
			DisconnectedFB.transform.localScale = new Vector3 (DisconnectedFB.transform.localScale.x - 0.2f, DisconnectedFB.transform.localScale.y - 0.2f);
			InviteFriendsFB.transform.localScale = new Vector3 (InviteFriendsFB.transform.localScale.x - 0.2f, InviteFriendsFB.transform.localScale.y - 0.2f);
			NoConnection.transform.localScale = new Vector3 (NoConnection.transform.localScale.x - 0.2f, NoConnection.transform.localScale.y - 0.2f);
			ConnectionFail.transform.localScale = new Vector3 (ConnectionFail.transform.localScale.x - 0.2f, ConnectionFail.transform.localScale.y - 0.2f);
			Connection25Coins.transform.localScale = new Vector3 (Connection25Coins.transform.localScale.x - 0.2f, Connection25Coins.transform.localScale.y - 0.2f);
			SendInvitationSuccs.transform.localScale = new Vector3 (SendInvitationSuccs.transform.localScale.x - 0.2f, SendInvitationSuccs.transform.localScale.y - 0.2f);
			SendLifesSuccs.transform.localScale = new Vector3 (SendLifesSuccs.transform.localScale.x - 0.2f, SendLifesSuccs.transform.localScale.y - 0.2f);
			SendLifes.transform.localScale = new Vector3 (SendLifes.transform.localScale.x - 0.2f, SendLifes.transform.localScale.y - 0.2f);
			Inbox.transform.localScale = new Vector3 (Inbox.transform.localScale.x - 0.2f, Inbox.transform.localScale.y - 0.2f);
			lifesUI.transform.localScale = new Vector3 (lifesUI.transform.localScale.x - 0.1f, lifesUI.transform.localScale.y - 0.1f);
			coinsUI.transform.localScale = new Vector3 (coinsUI.transform.localScale.x - 0.1f, coinsUI.transform.localScale.y - 0.1f);
            MedalButton.transform.localScale = new Vector3(MedalButton.transform.localScale.x - 0.1f, MedalButton.transform.localScale.y - 0.1f);

            if (TopWorldBaner != null) TopWorldBaner.GetComponent<RectTransform>().sizeDelta = new Vector2(TopWorldBaner.GetComponent<RectTransform>().sizeDelta.x, TopWorldBaner.GetComponent<RectTransform>().sizeDelta.y - 10);

            claimGiftButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            betterRewardsButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            rewardEffectButtonsLayout.spacing = new Vector2(-29.33f, 0);

            horPanelSocial.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

            if (BottomBarObject != null)
            {
                BottomBarObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                BottomBarObject.GetComponent<HorizontalLayoutGroup>().padding.left = -60;
            }

            if (BackgroundImagesScale != null)
            {
                BackgroundImagesScale.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                BackgroundImagesScale.transform.localPosition = new Vector3(-4.32f, 140, 0);
            }

            if (ExitDLCButton != null)
            {
                ExitDLCButton.transform.localScale = new Vector3(ExitDLCButton.transform.localScale.x - 0.3f, ExitDLCButton.transform.localScale.y - 0.3f);
            }

            if (Screen.orientation == ScreenOrientation.Portrait ||
			    Screen.orientation == ScreenOrientation.PortraitUpsideDown) {

				if (oldOrientation == "Landscape") {
					resetPosLands ();
				} else if (oldOrientation == "Portrait") {
					resetPosPortrait ();
				}

				lifesUI.transform.localPosition = new Vector3 (lifesUI.transform.localPosition.x + 40, lifesUI.transform.localPosition.y, lifesUI.transform.localPosition.z);
				coinsUI.transform.localPosition = new Vector3 (coinsUI.transform.localPosition.x + 23, coinsUI.transform.localPosition.y, coinsUI.transform.localPosition.z);
                if (rouletteUI != null)
                {
                    rouletteUI.transform.localPosition = new Vector3(rouletteUI.transform.localPosition.x - 11, rouletteUI.transform.localPosition.y, rouletteUI.transform.localPosition.z);
                }
                if (PostCardsButton != null)
                {
                    PostCardsButton.transform.localPosition = new Vector3(PostCardsButton.transform.localPosition.x - 30, PostCardsButton.transform.localPosition.y, PostCardsButton.transform.localPosition.z);
                }
                if (EndlessButton != null)
                {
                    EndlessButton.transform.localPosition = new Vector3(EndlessButton.transform.localPosition.x - 20, EndlessButton.transform.localPosition.y, EndlessButton.transform.localPosition.z);
                }
                if (FakeEndlessButton != null)
                {
                    FakeEndlessButton.transform.localPosition = new Vector3(FakeEndlessButton.transform.localPosition.x - 20, FakeEndlessButton.transform.localPosition.y, FakeEndlessButton.transform.localPosition.z);
                }
                if (ShopButton != null)
                {
                    ShopButton.transform.localPosition = new Vector3(ShopButton.transform.localPosition.x - 30, ShopButton.transform.localPosition.y, ShopButton.transform.localPosition.z);
                }
                
                horPanelSocial.transform.localPosition = new Vector3 (horPanelSocial.transform.localPosition.x, horPanelSocial.transform.localPosition.y - 17, horPanelSocial.transform.localPosition.z);


				verPanelSocial.GetComponent<RectTransform> ().offsetMax = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMax.x, verPanelSocial.GetComponent<RectTransform> ().offsetMax.y - 80);
				verPanelSocial.GetComponent<RectTransform> ().offsetMin = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMin.x, verPanelSocial.GetComponent<RectTransform> ().offsetMin.y + 80);

				lvlLeaderboards.GetComponent<RectTransform> ().offsetMax = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.y - 580);
				lvlLeaderboards.GetComponent<RectTransform> ().offsetMin = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.y + 580);

				oldOrientation = "Portrait";

			} else if (Screen.orientation == ScreenOrientation.LandscapeLeft ||
			           Screen.orientation == ScreenOrientation.LandscapeRight ||
			           Screen.orientation == ScreenOrientation.LandscapeLeft) {

				if (oldOrientation == "Portrait") {
					resetPosPortrait ();
				} else if (oldOrientation == "Landscape") {
					resetPosLands ();
				}

				lifesUI.transform.localPosition = new Vector3 (lifesUI.transform.localPosition.x, lifesUI.transform.localPosition.y - 40, lifesUI.transform.localPosition.z);
				coinsUI.transform.localPosition = new Vector3 (coinsUI.transform.localPosition.x, coinsUI.transform.localPosition.y - 23, coinsUI.transform.localPosition.z);
                if (PostCardsButton != null) PostCardsButton.transform.localPosition = new Vector3 (PostCardsButton.transform.localPosition.x, PostCardsButton.transform.localPosition.y + 20, PostCardsButton.transform.localPosition.z);
                if (EndlessButton != null) EndlessButton.transform.localPosition = new Vector3(EndlessButton.transform.localPosition.x, EndlessButton.transform.localPosition.y + 20, EndlessButton.transform.localPosition.z);
                if (FakeEndlessButton != null) FakeEndlessButton.transform.localPosition = new Vector3(FakeEndlessButton.transform.localPosition.x, FakeEndlessButton.transform.localPosition.y + 20, FakeEndlessButton.transform.localPosition.z);

                verPanelSocial.transform.localPosition = new Vector3 (verPanelSocial.transform.localPosition.x + 80, verPanelSocial.transform.localPosition.y, verPanelSocial.transform.localPosition.z);
				verPanelSocial.GetComponent<RectTransform> ().offsetMax = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMax.x, verPanelSocial.GetComponent<RectTransform> ().offsetMax.y - 80);
				verPanelSocial.GetComponent<RectTransform> ().offsetMin = new Vector2 (verPanelSocial.GetComponent<RectTransform> ().offsetMin.x, verPanelSocial.GetComponent<RectTransform> ().offsetMin.y + 80);

                if(ShopButton!=null)
                {
                    ShopButton.transform.localPosition = new Vector3(ShopButton.transform.localPosition.x, ShopButton.transform.localPosition.y +30, ShopButton.transform.localPosition.z);
                }

				lvlLeaderboards.GetComponent<RectTransform> ().offsetMax = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMax.y - 580);
				lvlLeaderboards.GetComponent<RectTransform> ().offsetMin = new Vector2 (lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.x, lvlLeaderboards.GetComponent<RectTransform> ().offsetMin.y + 580);
				lvlLeaderboards.transform.localPosition = new Vector3 (lvlLeaderboards.transform.localPosition.x - 90, lvlLeaderboards.transform.localPosition.y, lvlLeaderboards.transform.localPosition.z);

				oldOrientation = "Landscape";
			}
		}

		if (IsSquareDevice () && BackgroundImagesScale!=null)
        {
			BackgroundImagesScale.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			BackgroundImagesScale.transform.localPosition = new Vector3(-4.32f, 184, 0);
		}
    }
}
