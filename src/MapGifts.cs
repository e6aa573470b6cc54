using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// CheckPoints: 
/// 
/// Check the database each time the MapMangaer Starts
///     Actions depending on the numer of the world, the Level of the world, and the level viewed by the player
///     1:Show the prize Platform,OFF
///     2:Do trhe roll again,OFF
///     3:Prevent the roll again,OFF <-A
///     4:Show the win frame,OFF <-B
/// </summary>
public class MapGifts : MonoBehaviour
{
    private int DataBaseLastLevel;
    private int CurrentWorld;
    //Last level of DCL (level 25)
    private int dlcDatabaseLevel;
    private int dlcMaxLevel = 25;
    private int maxLevelInWorld;
    //NumerOfPlayableWorlds represetn how many worlds the menu has
    private int NumerOfPlayableWorlds = 16;
    //CheckPoints:3,4
    private int NumberOfPowerUps = 10;

    private int LevelGift = 12;

    // Prizes Arrays
    private int NumberOfPrizes = 10;
    private GiftsManager.Gift[] gifts = new GiftsManager.Gift[10];
    GiftsManager.TypeOfPresent[] PresentTypes = new GiftsManager.TypeOfPresent[] { GiftsManager.TypeOfPresent.VidasInfinitas, GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.Varita, GiftsManager.TypeOfPresent.Escudo, GiftsManager.TypeOfPresent.CincoMovimientos, GiftsManager.TypeOfPresent.Avion, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.Taladro, GiftsManager.TypeOfPresent.FlechasBombas, GiftsManager.TypeOfPresent.Unicornio };
    // Name, id, quantity, range, and last time obtained in prizes array
    int[] PrizesQuantity = new int[] { 900, 10, 1, 1, 1, 1, 1, 1, 1, 1 }; //900 Represent infinite time
    int[] PrizesQuantityDLC = new int[] { 0, 40, 0, 0, 0, 0, 0, 0, 0, 1 };
    string[] PrizesQuantityText = new string[] { "x15 min", "10", "x1", "x1", "x1", "x1", "x1", "x1", "x1", "x1" };
    string[] PrizesQuantityTextDLC = new string[] { "x15 min", "40", "x1", "x1", "x1", "x1", "x1", "x1", "x1", "x1" };    int[] CoinsIndexes = new int[] { 0, 2, 0, 0, 0, 0, 0, 0, 0, 0 };

    public GameObject GiftInMap;
    public GameObject FirstGiftInMap;
    public float timeToWait;
    public GameObject PrizeObject;
    public VFXPickupManager prizePickUp;

    // Use this for initialization
    void Start()
    {
        /* CheckPoint: 1 B
         Check the database each time the MapMangaer starts
         */

        DataBaseLastLevel = SqlQuery.getMaxLevel();
        CurrentWorld = GameControll.instance.GetWorldNumber(DataBaseLastLevel);
        maxLevelInWorld = (CurrentWorld + 1) * 25;

        /*
            Check the current world and the level in the world is ==25 Check the last Level player View is < MaxLevelInworld  
                    OR IF the CurrentWorld==0 Check the last Level player View is bigger than 11 AND is a tirgger for open the presents window 

            1:Show the prize Platform
            2:Do trhe roll again
            3:Prevent the roll again <-A
            4:Show the win frame <-B
         */
        if (DataBaseLastLevel == maxLevelInWorld && DataBaseLastLevel > PlayerPrefs.GetInt("LastCompletedLevel"))
        {
            PlayerPrefs.SetInt("ThereIsStillApresentHere", 0);
        }
        else if (DataBaseLastLevel == 12 && PlayerPrefs.GetInt("FirstWorldReward") == 0)
        {
            PlayerPrefs.SetInt("ThereIsStillApresentHere", 0);
        }
        else
        {
            PlayerPrefs.SetInt("ThereIsStillApresentHere", 1);
        }
        /*
         Check if it is the first execution, if first time just create the keys
         */


        


        //This keys admit LevelNumber as a value, "LastCompletedLevel" admit any number that is a multiple of 25
        if (!PlayerPrefs.HasKey("LastCompletedLevel"))
            PlayerPrefs.SetInt("LastCompletedLevel", 0);

        //This key with the number 0, is to AVOID the roll again
        if (!PlayerPrefs.HasKey("AlreadyRoll"))
            PlayerPrefs.SetInt("AlreadyRoll", 0);

        //This Key is the Number of the last Prize
        if (!PlayerPrefs.HasKey("LastGift"))
            PlayerPrefs.SetInt("LastGift", 0);
        //This Key is FOR NOT give the first reward more Than One Time
        if (!PlayerPrefs.HasKey("FirstWorldReward"))
            PlayerPrefs.SetInt("FirstWorldReward", 0);

        // If the key "FirsWoldReward"=0, and the LastLevel in DataBase <=12 and is the first world it will show the special gift_Box
        // Else if the key "FirstWorldReward"=1, OR the level in database is not wrote in the DataBase means that the player has a save, or a save was deleted in the App it will NOT show the special Gift_Box
        if (PlayerPrefs.GetInt("FirstWorldReward") == 0 && DataBaseLastLevel <= LevelGift)
        {
            if (FirstGiftInMap != null)
                FirstGiftInMap.SetActive(true);
        }
        else
        {
            if (FirstGiftInMap != null)
                FirstGiftInMap.SetActive(false);
        }
        

        dlcDatabaseLevel = SqlQuery.getMaxLevelDLC();

        if (GameControll.instance.dlcMap && dlcDatabaseLevel == dlcMaxLevel && PlayerPrefs.GetInt("DlcReward") == 0)
        {
            StartCoroutine(OpenGiftInMap());
        }

    }

    [ContextMenu("Open Gift")]
    public void ShowPresentWindow()
    {
        DataBaseLastLevel = SqlQuery.getMaxLevel();
        CurrentWorld = GameControll.instance.GetWorldNumber(DataBaseLastLevel);
        maxLevelInWorld = (CurrentWorld + 1) * 25;
        if (DataBaseLastLevel == maxLevelInWorld && DataBaseLastLevel > PlayerPrefs.GetInt("LastCompletedLevel"))
        {
            // this the trigger to open present and show the window
            StartCoroutine(OpenGiftInMap());
        }
        else if (DataBaseLastLevel == 12 && PlayerPrefs.GetInt("FirstWorldReward") == 0)
        {
            StartCoroutine(OpenGiftInMap());
        }
    }

    IEnumerator OpenGiftInMap()
    {
        DataBaseLastLevel = SqlQuery.getMaxLevel();
        if (!GameControll.instance.dlcMap)
        {
            if (DataBaseLastLevel != LevelGift)
            {
                GiftInMap.GetComponent<GiftBoxController>().showGift();
                GiftInMap.GetComponent<GiftBoxController>().Open();
                yield return new WaitForSeconds(timeToWait);
                OpenWindow();
                yield return new WaitForSeconds(3);
            }
            else
            {
                FirstGiftInMap.GetComponent<GiftBoxController>().Open();
                yield return new WaitForSeconds(timeToWait);
                OpenWindow();
                yield return new WaitForSeconds(3);
            }
        }
        else
        {
            GiftInMap.GetComponent<GiftBoxController>().showGift();
            GiftInMap.GetComponent<GiftBoxController>().Open();
            yield return new WaitForSeconds(timeToWait);
            OpenWindow();
            yield return new WaitForSeconds(3);
        }
       
    }
    
    void OpenWindow()
    {

        DataBaseLastLevel = SqlQuery.getMaxLevel();
        CreateGifts();
        List<GiftsManager.Gift> specialAssignation = new List<GiftsManager.Gift>();

        if (!GameControll.instance.dlcMap)
        {
            //gifts[0].id=900 this mean unlimited time
            specialAssignation.Add(gifts[0]);
            specialAssignation.Add(gifts[1]);

            //Roll to give a prize from 2 and the NumberOfPowerUps 
            //Check for Let the roll again or not
            if (DataBaseLastLevel != LevelGift)
            {
                if (PlayerPrefs.GetInt("AlreadyRoll") == 0)
                {
                    int LastGift = UnityEngine.Random.Range(2, NumberOfPowerUps);
                    specialAssignation.Add(gifts[LastGift]);
                    //Prevent the roll again
                    PlayerPrefs.SetInt("LastGift", LastGift);
                    PlayerPrefs.SetInt("AlreadyRoll", 1);
                }
                else
                {
                    //Let the roll again
                    int LastGift = PlayerPrefs.GetInt("LastGift");
                    specialAssignation.Add(gifts[LastGift]);
                }
            }
            else
            {
                specialAssignation.Add(gifts[2]);
            }
        }
        else
        {
            specialAssignation.Add(gifts[1]);
            specialAssignation.Add(gifts[9]);
        }

        PrizeObject.SetActive(true);
        prizePickUp.ActivateBetterRewards();
        GiftsManager.Instance.GivenGifts = specialAssignation;
        prizePickUp.ClaimGifts(specialAssignation);
        StartCoroutine(GiftsManager.Instance.waitForTheNextWindow());
        GiveAPresent();
        GiftsManager.Instance.GiftIndexType = 5;
    }


    public void GiveAPresent()
    {
        PlayerPrefs.SetInt("backWinLvl", 0);

        //CheckPoint: 4 OFF 3 OFF
        //This means, that the world is finished only in first time, because after this the key is turn on
        if (DataBaseLastLevel == LevelGift && PlayerPrefs.GetInt("FirstWorldReward") == 0)
        {
            if (FirstGiftInMap != null)
                FirstGiftInMap.SetActive(false);
        }
        else
        {
           
            if (GiftInMap != null)
            {
                GiftInMap.GetComponent<GiftBoxController>().hideGift();
                GiftInMap.GetComponent<GiftBoxController>().Close();
            }
        }
        int idGiftA = PlayerPrefs.GetInt("LastGift");

        //Repeat the methods "givaGift" with the proper parameters according to PrizeArrays
        if (!GameControll.instance.dlcMap)
        {

            GiftsManager.Instance.GivePresent(gifts[0].type, gifts[0].quantity);
            GiftsManager.Instance.GivePresent(gifts[1].type, gifts[1].quantity);
            //Prevent the roll again
            if (DataBaseLastLevel != LevelGift)
            {
                GiftsManager.Instance.GivePresent(gifts[idGiftA].type, gifts[idGiftA].quantity);
                PlayerPrefs.SetInt("LastCompletedLevel", maxLevelInWorld);
            }
            else
            {
                //Give the special Reward
                GiftsManager.Instance.GivePresent(gifts[2].type, gifts[2].quantity);
                PlayerPrefs.SetInt("LastCompletedLevel", LevelGift);
                //This means that the reward already was claimed
                //Do not remove, this shows the key how userd the second time
                PlayerPrefs.SetInt("FirstWorldReward", 1);
            }
            PlayerPrefs.SetInt("AlreadyRoll", 0);
            StackSQL.NoAvailable("Get_giftlvl");
        }
        else
        {
            GiftsManager.Instance.GivePresent(gifts[1].type, gifts[1].quantity);
            GiftsManager.Instance.GivePresent(gifts[9].type, gifts[9].quantity);
            PlayerPrefs.SetInt("DlcReward", 1);

        }
    }
    /// <summary>
    /// Create a gift for each index in the arrays, with the values from the matching arrays
    /// </summary>
    public void CreateGifts()
    {
        for (int i = 0; i < NumberOfPrizes; i++)
        {
            GiftsManager.Gift tempGift;
            if (!GameControll.instance.dlcMap)
            {
                tempGift = new GiftsManager.Gift(1, PrizesQuantity[i], PrizesQuantityText[i], PresentTypes[i], 1, false, CoinsIndexes[i]);
            }
            else
            {
               tempGift = new GiftsManager.Gift(1, PrizesQuantityDLC[i], PrizesQuantityTextDLC[i], PresentTypes[i], 1, false, CoinsIndexes[i]);
            }

            gifts[i] = tempGift;
        }
    }
}
