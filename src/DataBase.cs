/*
 * Holds the shared state of a Unity component as fields only: level flags, character counts, tower
 * and star grids, star and block values, achievement arrays, a detected system language, and many
 * Hashtables of conditions, tutorials and text with different name suffixes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class DataBase : MonoBehaviour {

	public bool nextLevelAvalible;
	public int consumeChars;

	/// <summary>
	/// Both dictionaries start null because they have no initializer, so they must be created
	/// before any lookup or insert.
	/// </summary>
	public Dictionary<string, int> dicChars;
	private Dictionary<string, CharClass> dicCharsMine;
	/// <summary>
	/// HideInInspector keeps this public field out of the Unity Inspector, while other code can
	/// still read and set it.
	/// </summary>
	[HideInInspector]
	public SystemLanguage osLang;

	/// <summary>
	/// These are rectangular two-dimensional arrays indexed as [row, column], and they stay null
	/// until assigned.
	/// </summary>
	public int[,] towerTemplateGrid;
	public int[,] starTemplateGrid;
	public bool findTowerTemplate = false;
	public int rowCountTmp = 0;

	int reservedRows;
	int maxGridHeight;

	int booleanIsCondition;
	[HideInInspector]
	public int blockValue;
    [HideInInspector]
    public int star1;
    [HideInInspector]
    public int star2;
    [HideInInspector]
    public int star3;

    [HideInInspector]
    public int[] charSpawners;
	[HideInInspector]
	public int[] achivements;
	[HideInInspector]
	public int[] achivementsClaim;

	/// <summary>
	/// Non-generic Hashtables store keys and values as object, so readers must cast each value to
	/// its real type.
	/// </summary>
	public Hashtable winConditions;
	public Hashtable frecuencyConditions;
	public Hashtable frecuencyInterval;
	public Hashtable looseConditions;
	public Hashtable[] levelsConquerData;
	public Hashtable[] levelsDefendData;

	public Hashtable tutorialsData;
	public Hashtable tutorialsDataENG;

	public Hashtable tutorialWoolyDialogENG;

	public Hashtable tutorialsDialog;
	public Hashtable tutorialsDialogENG;


	public Hashtable inGameText;
	public Hashtable inGameTextENG;
	public Hashtable inGameTextRU;
	public Hashtable inGameTextFR;
	public Hashtable inGameTextPR;
    public Hashtable inGameTextIT;
    public Hashtable inGameTextDE;
    public Hashtable inGameTextZH;
    public Hashtable inGameTextHI;
    public Hashtable inGameTextJAP;
    public Hashtable inGameTextCOR;

	private int achivementAvailable;
	[HideInInspector]
	private int[] achivementRewards;
	[HideInInspector]
	public int[] achivementReachValue;

	public string[] options;
	public string[] optionsENG;

	public Hashtable GUI_Texts;
	public Hashtable GUI_Texts_ENG;
	public Hashtable GUI_Texts_RU;
	public Hashtable GUI_Texts_FR;
	public Hashtable GUI_Texts_PR;
    public Hashtable GUI_Texts_IT;
    public Hashtable GUI_Texts_DE;
    public Hashtable GUI_TextsZH;
    public Hashtable GUI_TextsHI;
    public Hashtable GUI_TextsJAP;
    public Hashtable GUI_TextsCOR;

}
