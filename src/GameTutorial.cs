/*
 * Keeps the tutorial component's scene references and state (pointer hands, HUD counters, ability
 * buttons, dialog widgets, flags and per-language dialog tables), shared by all parts of the
 * partial class.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using Hashtable = System.Collections.Hashtable;
using Spine.Unity;

public partial class GameTutorial : MonoBehaviour
{
	public GameObject hand;
	public GameObject hand3d;
	public Image handPointLeft;
	public Image handPointRight;
	/// <summary>
	/// HideInInspector keeps these public values out of the Inspector, so they cannot be edited
	/// there, though code can still set them.
	/// </summary>
	[HideInInspector] public int tutorialIndex;
	[HideInInspector] public int tutorialLevel;
	public Transform towerMask;
	public Transform staminaLevel;
	public Transform healthLevel;	
	public Transform coinCounter;
	/// <summary>
	/// These flags are private and lack SerializeField, so they are not serialized and start false
	/// on every instance.
	/// </summary>
	private bool showCoinCounter;
	public Transform timeCounter;
	private bool showTimeCounter;
	private bool showPortrait;
	public Transform freezeButton;
	public Transform reverseButton;
	public Transform pushButton;
	public Transform slowButton;
	public Transform swapButton;
	public Transform chainButton;
	public Transform conditions;
	public bool busy;
	public Transform avatar;
	public Transform dialogBack;
	public Text dialog;
	public bool markDrag;
	[HideInInspector] public bool disableTutorial;

    public SkeletonGraphic spineTigerDialog;
    public Transform dialogWindow;     
    public Transform dialogOkButton;   
    public Text dialogText;
    public Text skipText;
    /// <summary>
    /// Each table starts empty when the component is created, with one table per language suffix;
    /// Hashtable stores keys and values as object, so reads need casts.
    /// </summary>
    public Hashtable tutorialWoolyDialogESP = new Hashtable();
	public Hashtable tutorialWoolyDialogENG = new Hashtable();
	public Hashtable tutorialWoolyDialogFR = new Hashtable();
	public Hashtable tutorialWoolyDialogDE = new Hashtable();
	public Hashtable tutorialWoolyDialogIT = new Hashtable();
	public Hashtable tutorialWoolyDialogPR = new Hashtable();
	public Hashtable tutorialWoolyDialogZH = new Hashtable();
	public Hashtable tutorialWoolyDialogHI = new Hashtable();
	public Hashtable tutorialWoolyDialogJAP = new Hashtable();
	public Hashtable tutorialWoolyDialogCOR = new Hashtable();
    public Hashtable tutorialWoolyDialogRU = new Hashtable();

	[HideInInspector] public bool helpDrag; // drag condition                                          
}
