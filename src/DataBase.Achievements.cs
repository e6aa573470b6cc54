/*
 * Tracks the player's achievements. achivements holds one counter per achievement index, and
 * achivementReachValue holds the goal for each index. The query methods read both for display.
 * Each event method raises one or more counters up to a fixed cap, calls addCoins on the call that
 * lands a counter exactly on its cap, and writes the whole array to the PlayerPrefsX key
 * "Achivements". achivementsClaim tracks claiming: getNextAchivementIndex finds the first entry
 * equal to 1, and claimNextAchivement moves it to 2. Awake chooses the text tables for the system
 * language and then calls initAchivements, which loads and pads both arrays; until then most
 * methods here skip their work because achivements is null.
 */
using System.Collections;
using UnityEngine;

public partial class DataBase : MonoBehaviour
{
	/// <summary>
	/// True once the counter has reached its goal; false while the arrays are not loaded. An index
	/// past either array's length throws.
	/// </summary>
	public bool achivementGranted(int achivementIndex)
	{
		if (achivements != null && achivements[achivementIndex] >= achivementReachValue[achivementIndex])
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Progress label, e.g. "(3/10)" for 3 done of a goal of 10; an empty string while achivements
	/// is null.
	/// </summary>
	public string achivementStatus(int achivementIndex)
	{
		string empty = string.Empty;
		if (achivements != null)
		{
			empty = "(" + achivements[achivementIndex] + "/" + achivementReachValue[achivementIndex] + ")";
		}
		return empty;
	}

	/// <summary>
	/// Returns 1 rather than 0 while the arrays are not loaded, paired with achivementCurrentVal
	/// returning 0, so current over max is 0/1.
	/// </summary>
	public int achivementMaxVal(int achivementIndex)
	{
		if (achivements != null)
		{
			return achivementReachValue[achivementIndex];
		}
		return 1;
	}

	public int achivementCurrentVal(int achivementIndex)
	{
		if (achivements != null)
		{
			return achivements[achivementIndex];
		}
		return 0;
	}

	/// <summary>
	/// Editor context-menu entry that opens the window for index 0 without changing any counter.
	/// </summary>
	[ContextMenu("forceAchivementWindow")]
	public void forceAchivementWindow()
	{
		addCoins(0, 0);
	}

	/// <summary>
	/// Only shows the achievement description window for indexAchivement on the level HUD. Where
	/// GameControll has no CameraControll (outside a level), only the log line runs.
	/// </summary>
	public void addCoins(int coinsToAdd, int indexAchivement)
	{
		if (GameControll.instance.cameraControll != null)
		{
			GameControll.instance.cameraControll.gameHuds.showAchivementDescriptionWindow(indexAchivement);
		}
		Debug.Log("WIN ACHIVEMENT " + indexAchivement);
	}

	/// <summary>
	/// Index of the first achievement whose claim state is 1, or -1 when there is none; 0 means not
	/// claimable and 2 already claimed.
	/// </summary>
	public int getNextAchivementIndex()
	{
		Debug.Log("ASK ACHIVEMENT " + achivementsClaim);
		for (int i = 0; i < achivementsClaim.Length; i++)
		{
			if (achivementsClaim[i] == 1)
			{
				Debug.Log("CLAIM ACHIVEMENT " + i);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Moves the first claim entry at 1 to 2, so the next getNextAchivementIndex returns the
	/// following one, and saves the claim array. Does nothing when no entry is 1.
	/// </summary>
	public void claimNextAchivement()
	{
		for (int i = 0; i < achivementsClaim.Length; i++)
		{
			if (achivementsClaim[i] == 1)
			{
				achivementsClaim[i]++;
				PlayerPrefsX.SetIntArray("AchivementsClaim", achivementsClaim);
				Debug.Log("CLAIM ACHIVEMENT " + i);
				break;
			}
		}
	}

	/// <summary>
	/// Roulette use: index 21 counts up to 7 and index 23 up to 1. Each reward fires on the call
	/// that lands on the cap; later calls leave both counters unchanged.
	/// </summary>
	public void achivementUseRoulete()
	{
		if (achivements != null)
		{
			if (achivements[21] < 7)
			{
				achivements[21]++;
				if (achivements[21] == 7)
				{
					addCoins(achivementRewards[21], 21);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[23] < 1)
			{
				achivements[23]++;
				if (achivements[23] == 1)
				{
					addCoins(achivementRewards[23], 23);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	/// <summary>
	/// Sets each star achievement to the total star count, capped at its goal (300, 150, 120, 100,
	/// 90, 60, 30). E.g. 95 stars sets indices 19, 47, 43 and 20 to 95, 40 to 90, 36 to 60 and 28
	/// to 30. Unlike achivementAddStar it never calls addCoins, so a cap reached here opens no
	/// window, and it can also lower a counter.
	/// </summary>
	public void achivementSincStars(int newStars)
	{
		if (achivements == null)
		{
			return;
		}
		if (newStars < 300)
		{
			achivements[19] = newStars;
		}
		else
		{
			achivements[19] = 300;
		}
		if (newStars < 150)
		{
			achivements[47] = newStars;
		}
		else
		{
			achivements[47] = 150;
		}
		if (newStars < 120)
		{
			achivements[43] = newStars;
		}
		else
		{
			achivements[43] = 120;
		}
		if (newStars < 100)
		{
			achivements[20] = newStars;
		}
		else
		{
			achivements[20] = 100;
		}
		if (newStars < 90)
		{
			achivements[40] = newStars;
		}
		else
		{
			achivements[40] = 90;
		}
		if (newStars < 60)
		{
			achivements[36] = newStars;
		}
		else
		{
			achivements[36] = 60;
		}
		if (newStars < 30)
		{
			achivements[28] = newStars;
		}
		else
		{
			achivements[28] = 30;
		}
		PlayerPrefsX.SetIntArray("Achivements", achivements);
	}

	/// <summary>
	/// Adds newStars to each star counter one at a time, stopping at its cap. E.g. index 28 at 28
	/// with newStars 5: the loop runs twice to reach 30, then addCoins(…, 28) fires. A zero or
	/// negative newStars changes nothing.
	/// </summary>
	public void achivementAddStar(int newStars)
	{
		if (achivements == null)
		{
			return;
		}
		// This guard skips counters already at their cap, so each reward fires only on the call
		// that reaches it.
		if (achivements[19] < 300)
		{
			for (int i = 0; i < newStars && achivements[19] < 300; i++)
			{
				achivements[19]++;
			}
			if (achivements[19] == 300)
			{
				addCoins(achivementRewards[19], 19);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[47] < 150)
		{
			for (int j = 0; j < newStars && achivements[47] < 150; j++)
			{
				achivements[47]++;
			}
			if (achivements[47] == 150)
			{
				addCoins(achivementRewards[47], 47);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[43] < 120)
		{
			for (int k = 0; k < newStars && achivements[43] < 120; k++)
			{
				achivements[43]++;
			}
			if (achivements[43] == 120)
			{
				addCoins(achivementRewards[43], 43);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[20] < 100)
		{
			for (int l = 0; l < newStars && achivements[20] < 100; l++)
			{
				achivements[20]++;
			}
			if (achivements[20] == 100)
			{
				addCoins(achivementRewards[20], 20);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[40] < 90)
		{
			for (int m = 0; m < newStars && achivements[40] < 90; m++)
			{
				achivements[40]++;
			}
			if (achivements[40] == 90)
			{
				addCoins(achivementRewards[40], 40);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[36] < 60)
		{
			for (int n = 0; n < newStars && achivements[36] < 60; n++)
			{
				achivements[36]++;
			}
			if (achivements[36] == 60)
			{
				addCoins(achivementRewards[36], 36);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivements[28] < 30)
		{
			for (int num = 0; num < newStars && achivements[28] < 30; num++)
			{
				achivements[28]++;
			}
			if (achivements[28] == 30)
			{
				addCoins(achivementRewards[28], 28);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// The friend achievements chain: this one (index 18, cap 3) calls achivement2FriendsReach70
	/// (index 17, cap 2), which calls achivementPlayWithFiveFriends (index 16, cap 5). Each counter
	/// is set to the friend count, not added to it. E.g. friends 4 completes 18 and 17 and sets 16
	/// to 4.
	/// </summary>
	public void achivement3FriendsReach150(int friends)
	{
		if (achivements != null)
		{
			if (achivements[18] < 3)
			{
				if (friends >= 3)
				{
					achivements[18] = 3;
					addCoins(achivementRewards[18], 18);
				}
				else
				{
					// Below the cap the counter follows the latest count, so a smaller count on a
					// later call lowers it.
					achivements[18] = friends;
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			achivement2FriendsReach70(friends);
		}
	}

	public void achivement2FriendsReach70(int friends)
	{
		if (achivements != null)
		{
			if (achivements[17] < 2)
			{
				if (friends >= 2)
				{
					achivements[17] = 2;
					addCoins(achivementRewards[17], 17);
				}
				else
				{
					achivements[17] = friends;
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			achivementPlayWithFiveFriends(friends);
		}
	}

	public void achivementPlayWithFiveFriends(int friends)
	{
		// Stored before the null check, so it is kept even while achievements are unloaded or
		// index 16 is done.
		GameControll.instance.friendCount = friends;
		if (achivements != null && achivements[16] < 5)
		{
			if (friends >= 5)
			{
				achivements[16] = 5;
				addCoins(achivementRewards[16], 16);
				// The invite report is made only on the call that completes this achievement.
				GameControll.instance.afInvite();
			}
			else
			{
				achivements[16] = friends;
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// Counts shares up to 5; the share report to afShare goes out only with the fifth.
	/// </summary>
	public void achivementShareScore()
	{
		if (achivements != null && achivements[15] < 5)
		{
			achivements[15]++;
			if (achivements[15] == 5)
			{
				addCoins(achivementRewards[15], 15);
				GameControll.instance.afShare("INGAME");
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// Counts lives sent up to 10, with the reward on the tenth.
	/// </summary>
	public void achivementSendLives()
	{
		if (achivements != null && achivements[14] < 10)
		{
			achivements[14]++;
			if (achivements[14] == 10)
			{
				addCoins(achivementRewards[14], 14);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// One-shot: the counter is set straight to 1, so the inner test always holds and the reward
	/// comes with the first invitation.
	/// </summary>
	public void achivementSendInvitation()
	{
		if (achivements != null && achivements[13] < 1)
		{
			achivements[13] = 1;
			if (achivements[13] == 1)
			{
				addCoins(achivementRewards[13], 13);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	public void achivementBuyLives()
	{
		if (achivements != null && achivements[12] < 1)
		{
			achivements[12] = 1;
			if (achivements[12] == 1)
			{
				addCoins(achivementRewards[12], 12);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// Jumps straight to the cap of 4 on the first call, so one call completes it.
	/// </summary>
	public void achivementFourPowerUps()
	{
		if (achivements != null && achivements[11] < 4)
		{
			achivements[11] = 4;
			if (achivements[11] == 4)
			{
				addCoins(achivementRewards[11], 11);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// Each air drier use counts index 10 toward 15 and marks index 30 (first use) on the first
	/// call. The hammer and airplane methods below repeat this with 9/31 (cap 10) and 8/34 (cap 5).
	/// </summary>
	public void achivementAddAirDrier()
	{
		if (achivements != null)
		{
			if (achivements[10] < 15)
			{
				achivements[10]++;
				if (achivements[10] == 15)
				{
					addCoins(achivementRewards[10], 10);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[30] < 1)
			{
				achivements[30]++;
				if (achivements[30] == 1)
				{
					addCoins(achivementRewards[30], 30);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	public void achivementAddHammer()
	{
		if (achivements != null)
		{
			if (achivements[9] < 10)
			{
				achivements[9]++;
				if (achivements[9] == 10)
				{
					addCoins(achivementRewards[9], 9);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[31] < 1)
			{
				achivements[31]++;
				if (achivements[31] == 1)
				{
					addCoins(achivementRewards[31], 31);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	public void achivementAddAirplane()
	{
		if (achivements != null)
		{
			if (achivements[8] < 5)
			{
				achivements[8]++;
				if (achivements[8] == 5)
				{
					addCoins(achivementRewards[8], 8);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[34] < 1)
			{
				achivements[34]++;
				if (achivements[34] == 1)
				{
					addCoins(achivementRewards[34], 34);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	/// <summary>
	/// First TNT use only, index 33; the unicorn method below does the same with index 32.
	/// </summary>
	public void achivementAddTNT()
	{
		if (achivements != null && achivements[33] < 1)
		{
			achivements[33]++;
			if (achivements[33] == 1)
			{
				addCoins(achivementRewards[33], 33);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	public void achivementAddUnicorn()
	{
		if (achivements != null && achivements[32] < 1)
		{
			achivements[32]++;
			if (achivements[32] == 1)
			{
				addCoins(achivementRewards[32], 32);
			}
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
	}

	/// <summary>
	/// One plushie raises four counters with goals 500, 250, 100 and 10. One call can complete
	/// several of them, each with its own addCoins window.
	/// </summary>
	public void achivementAddPlushie()
	{
		if (achivements != null)
		{
			if (achivements[7] < 500)
			{
				achivements[7]++;
				if (achivements[7] == 500)
				{
					addCoins(achivementRewards[7], 7);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[6] < 250)
			{
				achivements[6]++;
				if (achivements[6] == 250)
				{
					addCoins(achivementRewards[6], 6);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[5] < 100)
			{
				achivements[5]++;
				if (achivements[5] == 100)
				{
					addCoins(achivementRewards[5], 5);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[27] < 10)
			{
				achivements[27]++;
				if (achivements[27] == 10)
				{
					addCoins(achivementRewards[27], 27);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	/// <summary>
	/// One voodie raises six counters: indices 4, 3, 41, 38, 37 and 26, with goals 450, 200, 100,
	/// 75, 50 and 10.
	/// </summary>
	public void achivementAddVoodie()
	{
		if (achivements != null)
		{
			if (achivements[4] < 450)
			{
				achivements[4]++;
				if (achivements[4] == 450)
				{
					addCoins(achivementRewards[4], 4);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[3] < 200)
			{
				achivements[3]++;
				if (achivements[3] == 200)
				{
					addCoins(achivementRewards[3], 3);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[41] < 100)
			{
				achivements[41]++;
				if (achivements[41] == 100)
				{
					addCoins(achivementRewards[41], 41);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[38] < 75)
			{
				achivements[38]++;
				if (achivements[38] == 75)
				{
					addCoins(achivementRewards[38], 38);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[37] < 50)
			{
				achivements[37]++;
				if (achivements[37] == 50)
				{
					addCoins(achivementRewards[37], 37);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
			if (achivements[26] < 10)
			{
				achivements[26]++;
				if (achivements[26] == 10)
				{
					addCoins(achivementRewards[26], 26);
				}
				PlayerPrefsX.SetIntArray("Achivements", achivements);
			}
		}
	}

	/// <summary>
	/// Level milestones from 900 down to 5: each threshold maxLevel meets sets its counter to that
	/// threshold. addCoins fires only when the counter did not already hold it, so a milestone pays
	/// once. E.g. maxLevel 45 sets indices 35, 29, 25, 24 and 22 and leaves the higher ones
	/// untouched. The array is saved even when nothing changed.
	/// </summary>
	public void achivementReachLevel(int maxLevel)
	{
		if (achivements == null)
		{
			return;
		}
		if (maxLevel >= 900)
		{
			if (achivements[51] != 900)
			{
				addCoins(achivementRewards[51], 51);
			}
			achivements[51] = 900;
		}
		if (maxLevel >= 800)
		{
			if (achivements[50] != 800)
			{
				addCoins(achivementRewards[50], 50);
			}
			achivements[50] = 800;
		}
		if (maxLevel >= 700)
		{
			if (achivements[49] != 700)
			{
				addCoins(achivementRewards[49], 49);
			}
			achivements[49] = 700;
		}
		if (maxLevel >= 600)
		{
			if (achivements[48] != 600)
			{
				addCoins(achivementRewards[48], 48);
			}
			achivements[48] = 600;
		}
		if (maxLevel >= 500)
		{
			if (achivements[46] != 500)
			{
				addCoins(achivementRewards[46], 46);
			}
			achivements[46] = 500;
		}
		if (maxLevel >= 400)
		{
			if (achivements[44] != 400)
			{
				addCoins(achivementRewards[44], 44);
			}
			achivements[44] = 400;
		}
		if (maxLevel >= 300)
		{
			if (achivements[42] != 300)
			{
				addCoins(achivementRewards[42], 42);
			}
			achivements[42] = 300;
		}
		if (maxLevel >= 250)
		{
			if (achivements[2] != 250)
			{
				addCoins(achivementRewards[2], 2);
			}
			achivements[2] = 250;
		}
		if (maxLevel >= 100)
		{
			if (achivements[1] != 100)
			{
				addCoins(achivementRewards[1], 1);
			}
			achivements[1] = 100;
		}
		if (maxLevel >= 75)
		{
			if (achivements[39] != 75)
			{
				addCoins(achivementRewards[39], 39);
			}
			achivements[39] = 75;
		}
		if (maxLevel >= 50)
		{
			if (achivements[0] != 50)
			{
				addCoins(achivementRewards[0], 0);
			}
			achivements[0] = 50;
		}
		if (maxLevel >= 40)
		{
			if (achivements[35] != 40)
			{
				addCoins(achivementRewards[35], 35);
			}
			achivements[35] = 40;
		}
		if (maxLevel >= 30)
		{
			if (achivements[29] != 30)
			{
				addCoins(achivementRewards[29], 29);
			}
			achivements[29] = 30;
		}
		if (maxLevel >= 20)
		{
			if (achivements[25] != 20)
			{
				addCoins(achivementRewards[25], 25);
			}
			achivements[25] = 20;
		}
		if (maxLevel >= 10)
		{
			if (achivements[24] != 10)
			{
				addCoins(achivementRewards[24], 24);
			}
			achivements[24] = 10;
		}
		if (maxLevel >= 5)
		{
			if (achivements[22] != 5)
			{
				addCoins(achivementRewards[22], 22);
			}
			achivements[22] = 5;
		}
		PlayerPrefsX.SetIntArray("Achivements", achivements);
	}

	/// <summary>
	/// In every listed language the tutorial tables and options stay English, while inGameText and
	/// GUI_Texts are localized. For Spanish none of the five fields is assigned here, so they keep
	/// their existing values. Any other language gets the English tables.
	/// </summary>
	private void Awake()
	{
		osLang = Application.systemLanguage;
		if (osLang == SystemLanguage.Russian)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextRU;
			GUI_Texts = GUI_Texts_RU;
		}
		else if (osLang == SystemLanguage.Korean)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextCOR;
			GUI_Texts = GUI_TextsCOR;
		}
		else if (osLang == SystemLanguage.Japanese)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextJAP;
			GUI_Texts = GUI_TextsJAP;
		}
		else if (osLang == SystemLanguage.ChineseSimplified)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextZH;
			GUI_Texts = GUI_TextsZH;
		}
		else if (osLang == SystemLanguage.German)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextDE;
			GUI_Texts = GUI_Texts_DE;
		}
		else if (osLang == SystemLanguage.Italian)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextIT;
			GUI_Texts = GUI_Texts_IT;
		}
		else if (osLang == SystemLanguage.Portuguese)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextPR;
			GUI_Texts = GUI_Texts_PR;
		}
		else if (osLang == SystemLanguage.French)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			options = optionsENG;
			inGameText = inGameTextFR;
			GUI_Texts = GUI_Texts_FR;
		}
		else if (osLang != SystemLanguage.Spanish)
		{
			tutorialsData = tutorialsDataENG;
			tutorialsDialog = tutorialsDialogENG;
			inGameText = inGameTextENG;
			options = optionsENG;
			GUI_Texts = GUI_Texts_ENG;
		}
		// Runs after the language choice, loading the achievement arrays that most methods above
		// check for null.
		initAchivements();
	}

	/// <summary>
	/// Loads both arrays. When one is missing or shorter than achivementAvailable, Array.Resize
	/// pads it with zeros (creating it if null), keeps the existing values and saves it back. A
	/// longer stored array is kept as it is.
	/// </summary>
	public void initAchivements()
	{
		achivements = PlayerPrefsX.GetIntArray("Achivements");
		achivementsClaim = PlayerPrefsX.GetIntArray("AchivementsClaim");
		if (achivements == null || achivements.Length < achivementAvailable)
		{
			System.Array.Resize(ref achivements, achivementAvailable);
			PlayerPrefsX.SetIntArray("Achivements", achivements);
		}
		if (achivementsClaim == null || achivementsClaim.Length < achivementAvailable)
		{
			System.Array.Resize(ref achivementsClaim, achivementAvailable);
			PlayerPrefsX.SetIntArray("AchivementsClaim", achivementsClaim);
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Waits two seconds of scaled time, then runs the untranslated-text check.
	/// </summary>
	private IEnumerator delayCompare()
	{
		yield return new WaitForSeconds(2f);
		ComparadorDeDiccionarios();
	}

	/// <summary>
	/// Logs every key whose value in a localized table equals the English one, coloured by table.
	/// The values are compared as object with ==, which tests reference identity, so only the very
	/// same string instance matches.
	/// </summary>
	public void ComparadorDeDiccionarios()
	{
		foreach (DictionaryEntry item in inGameTextENG)
		{
			if (inGameText.Contains(item.Key) && inGameText[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameText </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextRU.Contains(item.Key) && inGameTextRU[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextRU </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextFR.Contains(item.Key) && inGameTextFR[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextFR </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextPR.Contains(item.Key) && inGameTextPR[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextPR </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextIT.Contains(item.Key) && inGameTextIT[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextIT </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextDE.Contains(item.Key) && inGameTextDE[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextDE </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
			if (inGameTextZH.Contains(item.Key) && inGameTextZH[item.Key] == item.Value)
			{
				Debug.Log(" <color=blue> inGameTextZH </color> NT --> KEY: <color=red>" + item.Key + "</color> VALUE: " + item.Value);
			}
		}
		// Second pass over the interface texts, comparing GUI_Texts and each localized GUI table
		// against GUI_Texts_ENG.
		foreach (DictionaryEntry item2 in GUI_Texts_ENG)
		{
			if (GUI_Texts.Contains(item2.Key) && GUI_Texts[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_Texts_RU.Contains(item2.Key) && GUI_Texts_RU[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts_RU </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_Texts_FR.Contains(item2.Key) && GUI_Texts_FR[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts_FR </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_Texts_PR.Contains(item2.Key) && GUI_Texts_PR[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts_PR </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_Texts_IT.Contains(item2.Key) && GUI_Texts_IT[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts_IT </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_Texts_DE.Contains(item2.Key) && GUI_Texts_DE[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_Texts_DE </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
			if (GUI_TextsZH.Contains(item2.Key) && GUI_TextsZH[item2.Key] == item2.Value)
			{
				Debug.Log(" <color=green> GUI_TextsZH </color> NT --> KEY: <color=red>" + item2.Key + "</color> VALUE: " + item2.Value);
			}
		}
		// Third pass over the tutorial dialog tables held on GameControll.instance.gameTutorial,
		// which must exist when this runs or the loop throws.
		foreach (DictionaryEntry item3 in GameControll.instance.gameTutorial.tutorialWoolyDialogENG)
		{
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogESP.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogESP[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogESP </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogFR.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogFR[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogFR </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogDE.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogDE[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogDE </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogIT.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogIT[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogIT </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogPR.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogPR[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogPR </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogZH.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogZH[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogZH </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
			if (GameControll.instance.gameTutorial.tutorialWoolyDialogRU.Contains(item3.Key) && GameControll.instance.gameTutorial.tutorialWoolyDialogRU[item3.Key] == item3.Value)
			{
				Debug.Log(" <color=yellow> tutorialWoolyDialogRU </color> NT --> KEY: <color=red>" + item3.Key + "</color> VALUE: " + item3.Value);
			}
		}
	}
}
