/*
 * Loads and derives per-level data for the game: it picks localized text tables from the OS
 * language and pads the saved achievement arrays, chooses a level's CSV template from Resources
 * and parses it into towerTemplateGrid, then derives star thresholds, HUD star-marker positions,
 * win conditions, arcade frequency intervals and spawner columns from that grid. readTowerTemplate
 * or readConditionsForLevel must run first, because they fill towerTemplateGrid and set
 * findTowerTemplate. The getters return 0 or fall back to levelsDefendData while that flag is
 * false. The star table is parsed once into starTemplateGrid and reused while that field stays
 * non-null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public partial class DataBase : MonoBehaviour {

	/// <summary>
	/// Points the active text fields at the table for the OS language. tutorialWoolyDialogENG is
	/// the field every branch writes, whatever the language. It is first set to the ESP dialog, so
	/// Spanish keeps that value unless a branch below replaces it.
	/// </summary>
	public void updateLang () {
		osLang = Application.systemLanguage;

		if (GameControll.instance.gameTutorial != null) {
			tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogESP;	
		}
		
		// Each listed language gets its own inGameText and GUI_Texts tables and its own tutorial
		// dialog. tutorialsData, tutorialsDialog and options are set to the ENG tables in every
		// branch.
		if (osLang == SystemLanguage.Russian) {
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextRU;
			GUI_Texts = GUI_Texts_RU;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogRU;	
			}
		} else if (osLang == SystemLanguage.Korean) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextCOR;
			GUI_Texts = GUI_TextsCOR;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogCOR;	
			}
			
		} else if (osLang == SystemLanguage.Japanese) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextJAP;
			GUI_Texts = GUI_TextsJAP;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogJAP;	
			}
			
		} else if (osLang == SystemLanguage.Chinese) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextZH;
			GUI_Texts = GUI_TextsZH;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogZH;	
			}
			
		} else if (osLang == SystemLanguage.German) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextDE;
			GUI_Texts = GUI_Texts_DE;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogDE;	
			}
			
		} else if (osLang == SystemLanguage.Italian) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextIT;
			GUI_Texts = GUI_Texts_IT;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogIT;	
			}
			
		} else if (osLang == SystemLanguage.Portuguese) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextPR;
			GUI_Texts = GUI_Texts_PR;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogPR;	
			}
		} else if (osLang == SystemLanguage.French) {
			
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextFR;
			GUI_Texts = GUI_Texts_FR;
			
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogFR;	
			}
		} else if (osLang != SystemLanguage.Spanish) {
			
			// Any language not matched above, except Spanish, gets the full ENG set. For Spanish
			// no branch runs, so tutorialsData, tutorialsDialog, options, inGameText and GUI_Texts
			// keep whatever they already held.
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			inGameText = inGameTextENG;
			GUI_Texts = GUI_Texts_ENG;
			options = optionsENG;
			if (GameControll.instance.gameTutorial != null) {
				tutorialWoolyDialogENG = GameControll.instance.gameTutorial.tutorialWoolyDialogENG;	
			}
		}
		
		
		
		// Loads the saved achievement arrays. Each array is grown to achivementAvailable when it
		// is missing or too short, and the grown array is saved back.
		achivements = PlayerPrefsX.GetIntArray("Achivements");
		achivementsClaim = PlayerPrefsX.GetIntArray("AchivementsClaim");
		if (achivements == null || achivements.Length < achivementAvailable) {
			// Array.Resize on a null array creates a new one, and new slots are zero, so earlier
			// entries stay at their indexes; e.g. a saved length of 5 with achivementAvailable 8
			// gains three zeros at the end.
			Array.Resize(ref achivements, achivementAvailable);
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivementsClaim == null || achivementsClaim.Length < achivementAvailable) {
			Array.Resize(ref achivementsClaim, achivementAvailable);
			PlayerPrefsX.SetIntArray("AchivementsClaim", achivementsClaim);
		}
		
			
	}

	/// <summary>
	/// Builds the resource name "TowerTemplates/&lt;prefix&gt; - &lt;level&gt;[suffix]". The prefix
	/// comes from the gameplay type plus the specialEvent/dlcMap flags, which are checked in that
	/// order. The chosen template is parsed into towerTemplateGrid, and stars, HUD markers and
	/// arcadeMode are then set from it.
	/// </summary>
	public void readTowerTemplate() {
		TextAsset template;
		if (GameControll.instance.typeGameplay == GameControll.gameType.uberdraft) {
			if (GameControll.instance.specialEvent) {
				template = Resources.Load("TowerTemplates/tcse1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
			} else if (GameControll.instance.dlcMap) {
				template = Resources.Load("TowerTemplates/tcdlc1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
			} else {
				template = Resources.Load("TowerTemplates/tc1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
			}
		} else {
			if (GameControll.instance.specialEvent) {
				template = Resources.Load("TowerTemplates/tdse1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
			} else if (GameControll.instance.dlcMap) {
				template = Resources.Load("TowerTemplates/tddlc1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
			} else if (GameControll.instance.level >= 10000) {
				// Endless levels (10000 and up) pick a random variant, and the range of that pick
				// widens as maxLevel grows. Random.Range on floats includes both ends, and the
				// result is rounded. For example, maxLevel 100 uses 0..2, so a roll of 1.4 rounds
				// to 1 and loads the "a" variant. Up to maxLevel 20 only the base file is used.
				float rnd = 0;
				if (GameControll.instance.maxLevel <= 20) {   
					rnd = 0;
				} else if (GameControll.instance.maxLevel <= 60) {   
					rnd = UnityEngine.Random.Range(0f, 1f);
				} else if (GameControll.instance.maxLevel <= 160) {   
					rnd = UnityEngine.Random.Range(0f, 2f);
				} else if (GameControll.instance.maxLevel <= 220) {   
					rnd = UnityEngine.Random.Range(0f, 3f);
				} else if (GameControll.instance.maxLevel <= 700) {   
					rnd = UnityEngine.Random.Range(0f, 4f);
				} else if (GameControll.instance.maxLevel <= 750) {   
					rnd = UnityEngine.Random.Range(0f, 5f);
				} else if (GameControll.instance.maxLevel <= 800) {   
					rnd = UnityEngine.Random.Range(0f, 6f);
				} else {
					rnd = UnityEngine.Random.Range(0f, 6f);
				}

				// Rounded values 1 to 6 map to the suffixes "a" to "f". 0 and any other value load
				// the unsuffixed template.
				switch (Mathf.RoundToInt(rnd)) {
				case 0:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS");

					break;
				case 1:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "a", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS A");
					break;
				case 2:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "b", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS B");
					break;
				case 3:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "c", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS C");
					break;
				case 4:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "d", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS D");
					break;
				case 5:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "e", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS E");
					break;
				case 6:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "f", typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS F");
					break;
				default:
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
					Debug.Log("LEVEL ENDLESS");
					break;
				}
			} else {
				// For regular levels the "b" variant is served first for a limited number of
				// plays. Its grid cell [2,0] gives the limit, and a PlayerPrefs counter keyed by
				// the variant name counts the plays.
				int maxPropLevel = 0;
				int propLevel = 0;
				template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level + "b", typeof(TextAsset)) as TextAsset;
				if (template != null) {
					castToInt(CSVReader.readCSV(template.text));
					maxPropLevel = towerTemplateGrid[2, 0];
					// propLevel is the count before this play's increment. With a limit of 3,
					// stored counts 0, 1 and 2 serve "b" and raise the counter to 1, 2 and 3. The
					// fourth play reads 3 and falls back to the base file.
					propLevel = PlayerPrefs.GetInt("td1 - " + GameControll.instance.level + "b");
					if (propLevel < maxPropLevel) {
						PlayerPrefs.SetInt("td1 - " + GameControll.instance.level + "b", propLevel + 1);
					}
				}
				// Also covers a missing "b" file: maxPropLevel stays 0 and the base template is
				// loaded. The "b" grid parsed above is overwritten when the final template is
				// parsed below.
				if (template == null || propLevel >= maxPropLevel) {
				
					template = Resources.Load("TowerTemplates/td1 - " + GameControll.instance.level, typeof(TextAsset)) as TextAsset;
				}
			}
		}
		
		// When no resource was found, nothing is parsed and findTowerTemplate keeps its previous
		// value.
		if (template != null) {
			castToInt(CSVReader.readCSV(template.text));
			findTowerTemplate = true;
			
			// Length / getCol() is integer division of the total cell count by the column count;
			// e.g. 300 cells over 10 columns gives 30 rows.
			rowCountTmp = Mathf.CeilToInt(towerTemplateGrid.Length / GameControll.instance.towerControll.getCol());

			loadStarPoints();

			star1 = readStarPointsForLevel(1, GameControll.instance.level);
			star2 = readStarPointsForLevel(2, GameControll.instance.level);
			star3 = readStarPointsForLevel(3, GameControll.instance.level);

			// Places the star markers along a 64-unit track starting at -31, using integer math: x
			// = star*64/star3 - 31. For example, star1 1000 and star3 4000 give 16 - 31 = -15, and
			// star3 itself would sit at 33. star3 must be non-zero, or the division throws.
			GameControll.instance.cameraControll.gameHuds.starSliderBar.maxValue = star3;
			GameControll.instance.cameraControll.gameHuds.starSlider1.transform.localPosition = 
				new Vector3(((star1 * 64) / star3) - 31, 
			            GameControll.instance.cameraControll.gameHuds.starSlider1.transform.localPosition.y,
			            GameControll.instance.cameraControll.gameHuds.starSlider1.transform.localPosition.z);
			GameControll.instance.cameraControll.gameHuds.starSlider2.transform.localPosition = 
				new Vector3(((star2 * 64) / star3) - 31, 
			            GameControll.instance.cameraControll.gameHuds.starSlider2.transform.localPosition.y,
			            GameControll.instance.cameraControll.gameHuds.starSlider2.transform.localPosition.z);
			// arcadeMode is kept only when it is 2 or less; larger values reset it to 0.
			GameControll.instance.arcadeMode = (int)getTemplateData("arcade");
			if (GameControll.instance.arcadeMode > 2) {
				GameControll.instance.arcadeMode = 0;
			}

		}
	}


	/// <summary>
	/// Copies the parsed template's goal counts into the win conditions. The keys here must match
	/// those in resetConditions so a reset clears everything this sets.
	/// </summary>
	public void loadWinConditions() {
		for (int i = 0; i < 7; i++) {
			setWinCondition("color" + (i + 1), (int)getDataForLevelDefend("c" + (i + 1)));
		}
		setWinCondition("bubbles", (int)getConditionForLevelDefend("bubbles"));
		setWinCondition("balls", (int)getConditionForLevelDefend("balls"));
		setWinCondition("ices", (int)getConditionForLevelDefend("ices"));
		setWinCondition("jails", (int)getConditionForLevelDefend("jails"));
		setWinCondition("legos", (int)getConditionForLevelDefend("legos"));
		setWinCondition("colorLegos", (int)getConditionForLevelDefend("colorLegos"));
		setWinCondition("prisoners", (int)getConditionForLevelDefend("prisoners"));
		setWinCondition("moneyBoxs", (int)getConditionForLevelDefend("moneyBoxs"));
		setWinCondition("pup1", (int)getConditionForLevelDefend("pup1"));
		setWinCondition("pup2", (int)getConditionForLevelDefend("pup2"));
		setWinCondition("pup3", (int)getConditionForLevelDefend("pup3"));
		setWinCondition("chars", (int)getConditionForLevelDefend("chars"));
		// color6 and color7 are written again here from the same c6/c7 template keys, this time
		// through the int-casting getter. These later calls decide the stored value.
		setWinCondition("color6", (int)getConditionForLevelDefend("c6"));
		setWinCondition("color7", (int)getConditionForLevelDefend("c7"));

		setWinCondition("bbombs", (int)getConditionForLevelDefend("bbombs"));
		setWinCondition("bchameleons", (int)getConditionForLevelDefend("bchameleons"));
		setWinCondition("randBlocks", (int)getConditionForLevelDefend("randBlocks"));
		setWinCondition("randObjects", (int)getConditionForLevelDefend("randObjects"));
		setWinCondition("toasters", (int)getConditionForLevelDefend("toasters"));
		setWinCondition("voodieJails", (int)getConditionForLevelDefend("voodieJails"));
		setWinCondition("poolColors", (int)getConditionForLevelDefend("poolColors"));
		setWinCondition("sewingMachines", (int)getConditionForLevelDefend("sewingMachines"));

		setWinCondition("sandClocks", (int)getConditionForLevelDefend("sandClocks"));
		setWinCondition("secuencers", (int)getConditionForLevelDefend("secuencers"));
		setWinCondition("magnets", (int)getConditionForLevelDefend("magnets"));
		setWinCondition("matchers", (int)getConditionForLevelDefend("matchers"));
		setWinCondition("ballons", (int)getConditionForLevelDefend("ballons"));
		setWinCondition("laserManuals", (int)getConditionForLevelDefend("laserManuals"));
		setWinCondition("randomSecuencers", (int)getConditionForLevelDefend("randomSecuencers"));
		setWinCondition("voodieBallons", (int)getConditionForLevelDefend("voodieBallons"));
		setWinCondition("randBObjects", (int)getConditionForLevelDefend("randBObjects"));


		setWinCondition("flyingVoodies", (int)getConditionForLevelDefend("flyingVoodies"));
		setWinCondition("rewards", (int)getConditionForLevelDefend("rewards"));
		setWinCondition("moles", (int)getConditionForLevelDefend("moles"));
		setWinCondition("clams", (int)getConditionForLevelDefend("clams"));
		setWinCondition("targets", (int)getConditionForLevelDefend("targets"));
		setWinCondition("jellys", (int)getConditionForLevelDefend("jellys"));

		setWinCondition("ufos", (int)getConditionForLevelDefend("ufos"));
		setWinCondition("curtains", (int)getConditionForLevelDefend("curtains"));
		setWinCondition("honeyCombs", (int)getConditionForLevelDefend("honeyCombs"));

		setWinCondition("lightSeries", (int)getConditionForLevelDefend("lightSeries"));
	}
	/// <summary>
	/// Sets every win-condition key that loadWinConditions writes to -1.
	/// </summary>
	public void resetConditions() {
		for (int i = 0; i < 7; i++) {
			setWinCondition("color" + (i + 1), -1);
		}
		setWinCondition("bubbles", -1);
		setWinCondition("balls", -1);
		setWinCondition("ices", -1);
		setWinCondition("jails", -1);
		setWinCondition("legos", -1);
		setWinCondition("colorLegos", -1);
		setWinCondition("prisoners", -1);
		setWinCondition("moneyBoxs", -1);
		setWinCondition("pup1", -1);
		setWinCondition("pup2", -1);
		setWinCondition("pup3", -1);
		setWinCondition("chars", -1);
		setWinCondition("color6", -1);
		setWinCondition("color7", -1);

		setWinCondition("bbombs", -1);
		setWinCondition("bchameleons", -1);
		setWinCondition("randBlocks", -1);
		setWinCondition("randObjects", -1);
		setWinCondition("toasters", -1);
		setWinCondition("voodieJails", -1);
		setWinCondition("poolColors", -1);
		setWinCondition("sewingMachines", -1);

		setWinCondition("sandClocks", -1);
		setWinCondition("secuencers", -1);
		setWinCondition("magnets", -1);
		setWinCondition("matchers", -1);
		setWinCondition("ballons", -1);
		setWinCondition("laserManuals", -1);
		setWinCondition("randomSecuencers", -1);
		setWinCondition("voodieBallons", -1);
		setWinCondition("randBObjects", -1);

		setWinCondition("flyingVoodies", -1);
		setWinCondition("rewards", -1);
		setWinCondition("moles", -1);
		setWinCondition("clams", -1);
		setWinCondition("targets", -1);
		setWinCondition("jellys", -1);

		setWinCondition("ufos", -1);
		setWinCondition("curtains", -1);
		setWinCondition("honeyCombs", -1);

		setWinCondition("lightSeries", -1);
	}

	/// <summary>
	/// Reads a frequency interval from the template for each spawnable element. "pool8s" appears
	/// here but not among the win conditions.
	/// </summary>
	public void loadArcadeFrecuency() {

		setArcadeFrecuencyInterval("balls", (int)getConditionForLevelDefend("balls"));
		setArcadeFrecuencyInterval("prisoners", (int)getConditionForLevelDefend("prisoners"));
		setArcadeFrecuencyInterval("moneyBoxs", (int)getConditionForLevelDefend("moneyBoxs"));


		setArcadeFrecuencyInterval("bbombs", (int)getConditionForLevelDefend("bbombs"));
		setArcadeFrecuencyInterval("bchameleons", (int)getConditionForLevelDefend("bchameleons"));
		setArcadeFrecuencyInterval("randBlocks", (int)getConditionForLevelDefend("randBlocks"));
		setArcadeFrecuencyInterval("randObjects", (int)getConditionForLevelDefend("randObjects"));
		setArcadeFrecuencyInterval("voodieJails", (int)getConditionForLevelDefend("voodieJails"));
		setArcadeFrecuencyInterval("poolColors", (int)getConditionForLevelDefend("poolColors"));
		setArcadeFrecuencyInterval("pool8s", (int)getConditionForLevelDefend("pool8s"));
		setArcadeFrecuencyInterval("sewingMachines", (int)getConditionForLevelDefend("sewingMachines"));

		setArcadeFrecuencyInterval("sandClocks", (int)getConditionForLevelDefend("sandClocks"));
		setArcadeFrecuencyInterval("secuencers", (int)getConditionForLevelDefend("secuencers"));
		setArcadeFrecuencyInterval("magnets", (int)getConditionForLevelDefend("magnets"));
		setArcadeFrecuencyInterval("matchers", (int)getConditionForLevelDefend("matchers"));
		setArcadeFrecuencyInterval("randomSecuencers", (int)getConditionForLevelDefend("randomSecuencers"));
		setArcadeFrecuencyInterval("randBObjects", (int)getConditionForLevelDefend("randBObjects"));

		setArcadeFrecuencyInterval("pup1", (int)getConditionForLevelDefend("pup1"));
		setArcadeFrecuencyInterval("pup2", (int)getConditionForLevelDefend("pup2"));
		setArcadeFrecuencyInterval("pup3", (int)getConditionForLevelDefend("pup3"));


		setArcadeFrecuencyInterval("rewards", (int)getConditionForLevelDefend("rewards"));
		setArcadeFrecuencyInterval("clams", (int)getConditionForLevelDefend("clams"));
		setArcadeFrecuencyInterval("targets", (int)getConditionForLevelDefend("targets"));

		setArcadeFrecuencyInterval("ufos", (int)getConditionForLevelDefend("ufos"));
		setArcadeFrecuencyInterval("curtains", (int)getConditionForLevelDefend("curtains"));
	}

	/// <summary>
	/// Adjusts frecuencyConditions[key] every time totalBlocksDestroyed reaches a multiple of the
	/// key's interval. An interval of 0 or a count of 0 changes nothing. The key must be present in
	/// both tables.
	/// </summary>
	public void increaseDecreaseFrecuency(string key, int totalBlocksDestroyed) {
		if ((int)frecuencyInterval[key] != 0) {
			if (totalBlocksDestroyed > 0) {
				if (totalBlocksDestroyed % (int)frecuencyInterval[key] == 0) {
					// A positive interval lowers the condition by one and never takes it below 1.
					// For example, interval 5, condition 4 and 10 blocks destroyed gives 10 % 5 ==
					// 0, so the condition becomes 3.
					if ((int)frecuencyInterval[key] > 0 && (int)frecuencyConditions[key] > 1) {
						frecuencyConditions[key] = (int)frecuencyConditions[key] - 1;
						Debug.Log(key + "Frecuency Increased to: " + frecuencyConditions[key]);
					} else if ((int)frecuencyInterval[key] < 0) {
						// A negative interval raises the condition with no upper limit. In C# the
						// remainder takes the sign of the dividend, so 9 % -3 is 0 and the step
						// still fires.
						frecuencyConditions[key] = (int)frecuencyConditions[key] + 1;
						Debug.Log(key + "Frecuency Decreased to: " + frecuencyConditions[key]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads a given level's defend template so its stars and goals can be shown without starting
	/// play. This overwrites towerTemplateGrid, findTowerTemplate, rowCountTmp and star1..star3,
	/// which the running level also uses. The resource must exist, because template.text is read
	/// without a null check.
	/// </summary>
	public void readConditionsForLevel(int level, HintsManager hint_manager) {
		TextAsset template;
		if (GameControll.instance.specialEvent) {
			template = Resources.Load("TowerTemplates/tdse1 - " + level, typeof(TextAsset)) as TextAsset;
		} else if (GameControll.instance.dlcMap) {
			template = Resources.Load("TowerTemplates/tddlc1 - " + level, typeof(TextAsset)) as TextAsset;
		} else {
			template = Resources.Load("TowerTemplates/td1 - " + level, typeof(TextAsset)) as TextAsset;
		}
		
		
		castToInt(CSVReader.readCSV(template.text));
		findTowerTemplate = true;
		
		// This path divides by a fixed 30 columns, whereas readTowerTemplate asks
		// towerControll.getCol().
		rowCountTmp = Mathf.CeilToInt(towerTemplateGrid.Length / 30);
		
		loadStarPoints();

		star1 = readStarPointsForLevel(1, level);
		star2 = readStarPointsForLevel(2, level);
		star3 = readStarPointsForLevel(3, level);
		
		// With a hint manager, the win conditions are reloaded from the new grid. Each hint has
		// its path cleared and is re-enabled before mapWinConditions assigns them.
		if (hint_manager != null) {
			loadWinConditions();
			
			for (int i = 0; i < hint_manager.m_hintsArray.Length; i++) {
				if (hint_manager.m_hintsArray[i] != null) {
					hint_manager.m_hintsArray[i].m_path = string.Empty;
					hint_manager.m_hintsArray[i].gameObject.SetActive(true);
				}
			}
			mapWinConditions(hint_manager);
		}
		
		
	}

	/// <summary>
	/// Parses the star table only when starTemplateGrid is null. The specialEvent/dlcMap flags are
	/// therefore read only at that first load, and later calls reuse that table.
	/// </summary>
	public void loadStarPoints() {
		if (starTemplateGrid == null) {
			TextAsset template;
			if (GameControll.instance.specialEvent) {
				template = Resources.Load("TowerTemplates/starsse", typeof(TextAsset)) as TextAsset;
			} else if (GameControll.instance.dlcMap) {
				template = Resources.Load("TowerTemplates/starsdlc", typeof(TextAsset)) as TextAsset;
			} else {
				template = Resources.Load("TowerTemplates/stars", typeof(TextAsset)) as TextAsset;
			}
			
			starsCastToInt(CSVReader.readCSV(template.text));
			findTowerTemplate = true;	
			Debug.Log("Opening star file");
		}
	}

	/// <summary>
	/// Returns the score needed for star 1, 2 or 3 on a level.
	/// </summary>
	public int readStarPointsForLevel (int starNumber, int level) {
		loadStarPoints();
		if (level >= 10000) {
			// Endless levels use a flat 7000 per star, so star 3 needs 21000.
			return starNumber * 7000;
		} else {
			// Table rows are 1-based levels and the columns hold stars 1 to 3. For example, level
			// 12, star 2 reads [11, 1].
			return starTemplateGrid[level - 1, starNumber - 1];	
		}
	}

	public int getPlushieName(int level, int portrait) {
	
		// Rotates the four plushie numbers 1 to 4 by level and portrait. For example, level 5 with
		// portrait 2 gives 7 % 4 = 3, so 4 is returned. A negative sum leaves a negative remainder
		// and reaches -1.
		switch ((level + portrait) % 4) {
		case 0:
			return 1;
		case 1:
			return 2;
		case 2:
			return 3;
		case 3:
			return 4;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Portraits 0 to 3 map to descending targets: star3, star2, the midpoint of star2 and star1,
	/// then star1. Any other portrait gives 0.
	/// </summary>
	public int getPlushiePoints(int portrait) {
		switch (portrait) {
		case 0:
			return star3;
		case 1:
			return star2;
		case 2:
			// Float average truncated to int; e.g. star1 1000 and star2 2500 give 1750.
			return (int)((star2 + star1) / 2f);
		case 3:
			return star1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Builds four local score entries for portraits 0 to 3. The points come from the current
	/// star1..star3 of the shared dataBase, so the stars for the level must be loaded first.
	/// </summary>
	public List<LocalScore> getLocalScores(int level) {
		List<LocalScore> localScores = new List<LocalScore>();
		LocalScore newScore = new LocalScore();
		for (int i = 0; i < 4; i++) {
			newScore = new LocalScore();
			newScore.number = GameControll.instance.dataBase.getPlushieName(level, i);
			newScore.score = GameControll.instance.dataBase.getPlushiePoints(i);
			localScores.Add(newScore);
		}
		return localScores;
	}

	/// <summary>
	/// The CSV grid is indexed [column, row] and is copied transposed into towerTemplateGrid[row,
	/// column]. Empty or null cells become 0, and non-numeric text makes int.Parse throw.
	/// </summary>
	public void castToInt(string[,] gridStr) {
		int row = maxGridHeight + reservedRows;
		// GetUpperBound returns the last index and is used here as a count, so the final column
		// and final row index of gridStr are not copied. For example, an 11x40 array yields 10
		// columns and at most 39 rows.
		int col = gridStr.GetUpperBound(0);

		// Rows are capped at maxGridHeight + reservedRows, or at the CSV's row upper bound if that
		// is smaller.
		if (gridStr.GetUpperBound(1) < row) {
			row = gridStr.GetUpperBound(1);
		}

		towerTemplateGrid = new int[row, col];
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < col; j++) {
				if (gridStr[j, i] != null && gridStr[j, i] != string.Empty) {
					towerTemplateGrid[i, j] = int.Parse(gridStr[j, i]);	
				} else {
					towerTemplateGrid[i, j] = 0;
				}
			}
		}
	}
	/// <summary>
	/// Copies only the first three CSV columns, the star thresholds, for each row, using the row
	/// upper bound as the count. Row i of the result holds level i + 1.
	/// </summary>
	public void starsCastToInt(string[,] gridStr) {
		
		int row = gridStr.GetUpperBound(1);
		int col = 3;
		
		starTemplateGrid = new int[row, col];
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < col; j++) {
				if (gridStr[j, i] != null && gridStr[j, i] != string.Empty) {
					starTemplateGrid[i, j] = int.Parse(gridStr[j, i]);	
				} else {
					starTemplateGrid[i, j] = 0;
				}
			}
		}
	}


	/// <summary>
	/// Stores the parsed grid's last column index under "ren" for the current level, in the conquer
	/// or defend table according to the gameplay type.
	/// </summary>
	public void overrideData() {
		int level = GameControll.instance.level;
		
		if (GameControll.instance.typeGameplay == GameControll.gameType.uberdraft) {
			levelsConquerData[level - 1]["ren"] = towerTemplateGrid.GetUpperBound(1);
		} else {
			levelsDefendData[level - 1]["ren"] = towerTemplateGrid.GetUpperBound(1);	
		}
		
	}

	/// <summary>
	/// Returns a boxed 0 until a template has been parsed, so callers' (int) casts still work.
	/// After that it reads from the template.
	/// </summary>
	public object getDataForLevelConquer(string dataKey) {
		int theLevel = GameControll.instance.level;
		if (!findTowerTemplate) {
			return 0;
		}
		return getTemplateData(dataKey);
	}
	public object getDataForLevelDefend(string dataKey) {
		int theLevel = GameControll.instance.level;
		if (!findTowerTemplate) {
			return 0;
		}
		
		return getTemplateData(dataKey);
	}

	/// <summary>
	/// Same fallback as above, but the template value is cast to int before it is returned.
	/// </summary>
	public object getConditionForLevelDefend(string dataKey) {
		int theLevel = GameControll.instance.level;
		if (!findTowerTemplate) {
			return 0;
		}
		return (int)getTemplateData(dataKey);
	}

	/// <summary>
	/// A template metadata value packs two numbers: frequency * booleanIsCondition + initial. The
	/// remainder gives the initial count; for example, with a divisor of 100, 305 yields 5. Without
	/// a parsed template, the static levelsDefendData entry for the level is used.
	/// </summary>
	public object getInitialConditionForLevelDefend(string dataKey) {
		int theLevel = GameControll.instance.level;
		if (!findTowerTemplate) {
			return levelsDefendData[theLevel - 1][dataKey];
		}
		return (int)getTemplateMetaData(dataKey) % booleanIsCondition;
	}
	public object getFrecuencyConditionForLevelDefend(string dataKey) {
		int theLevel = GameControll.instance.level;
		if (!findTowerTemplate) {
			return levelsDefendData[theLevel - 1][dataKey];
		}
		// The quotient of the same packed value gives the frequency part; with a divisor of 100,
		// 305 yields 3.
		return (int)getTemplateMetaData(dataKey) / booleanIsCondition;
	}

	/// <summary>
	/// Row 4 of the grid flags spawner columns with 1. The first pass counts them so the second can
	/// fill an array of exactly that size. For example, row 4 = [0,1,0,1] gives charSpawners =
	/// [1,3]. The grid must have at least five rows and getCol() columns.
	/// </summary>
	public void loadSpawners() {
		int spawnersCount = 0;
		charSpawners = null;
		for (int j = 0; j < GameControll.instance.towerControll.getCol(); j++) {
			if (towerTemplateGrid[4, j] == 1) {
				spawnersCount++;
			}
		}
		// With no flagged column, charSpawners stays null rather than becoming an empty array.
		if (spawnersCount > 0) {
			charSpawners = new int[spawnersCount];
			int x = 0;
			for (int j = 0; j < GameControll.instance.towerControll.getCol(); j++) {
				if (towerTemplateGrid[4, j] == 1) {
					charSpawners[x] = j;
					x++;
				}
			}
		}
	}
}
