/*
 * Builds the achievements window's card list once from the game database and counts the granted
 * achievements; each time the window is enabled it refreshes the reward bar. OnEnable calls
 * loadAchivements before checkAchievementReward because the reward math reads the count the load
 * produces. When a gift is owed, a coroutine grants it after a delay, advances the saved reward
 * counter in PlayerPrefs and hides the window.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AchivementComponent : MonoBehaviour
{
    public Text title;
    public AchivementCard[] achivementsCards;
    public Transform achievementCard;
    public Transform cardContainer;
    public Text rewardTxt;
    public Text rewardCount;
    public Text totalTxt;
    public Text totalCount;
    public Slider rewardBar;
    /// <summary>
    /// Set on the first load, so cards are instantiated and counted only once; later enables reuse
    /// the cards and the count as they were.
    /// </summary>
    bool loadAchievement;
    int counterActualAchievements = 0;
    int giftEveryXAchievements = 10;
    float delayForReward = 3f;
    float delayForBarReward = 3.5f;
    void Start()
    {
        title.text = GameControll.instance.dataBase.getInGameText("AchivementTitle");
        rewardTxt.text = GameControll.instance.dataBase.getInGameText("Victories_reward");
        totalTxt.text = GameControll.instance.dataBase.getInGameText("Victories_subtitle");
    }

    void OnEnable()
    {
        rewardCount.text = "00" + "/" + giftEveryXAchievements;
        loadAchivements();
        checkAchievementReward();
    }

    public void loadAchivements()
    {
        if (!loadAchievement)
        {
            loadAchievement = true;
            // Cards are created in one pass and filled in a second; card i shows database
            // achievement i, with text keys numbered from 1.
            achivementsCards = new AchivementCard[GameControll.instance.dataBase.achivements.Length];
            for (int i = 0; i < GameControll.instance.dataBase.achivements.Length; i++)
            {
                Transform achivementCard = Instantiate(achievementCard, cardContainer);
                achivementsCards[i] = achivementCard.GetComponent<AchivementCard>();
            }

            for (int i = 0; i < GameControll.instance.dataBase.achivements.Length; i++)
            {
                achivementsCards[i].cardDescription.text = GameControll.instance.dataBase.getInGameText("Achivement_" + (i + 1));
                achivementsCards[i].cardTitle.text = GameControll.instance.dataBase.getInGameText("Achivement_" + (i + 1) + "_t");
                achivementsCards[i].cardCount.text = string.Empty + GameControll.instance.dataBase.achivementStatus(i);

                achivementsCards[i].bar.maxValue = GameControll.instance.dataBase.achivementMaxVal(i);
                achivementsCards[i].bar.value = GameControll.instance.dataBase.achivementCurrentVal(i);
                achivementsCards[i].cardID.text = string.Empty + (i + 1);

                // A granted achievement's status text is replaced by the completed label, and only
                // granted ones raise the counter.
                if (GameControll.instance.dataBase.achivementGranted(i))
                {
                    achivementsCards[i].cardCount.text = GameControll.instance.dataBase.getGUI_Text("completo");
                    counterActualAchievements++;
                }
            }

            totalCount.text = string.Empty + counterActualAchievements + "/" + GameControll.instance.dataBase.achivements.Length;
        }
    }

    [ContextMenu("checkAchievementReward")]
    public void checkAchievementReward()
    {
        // The stored value is the number of gifts already handed out, and a missing key reads as
        // 0. Example: 23 granted gives 23 / 10 = 2 gifts earned, so with 1 stored the bar fills to
        // 10/10 and one gift is queued.
        int lastReward = PlayerPrefs.GetInt("lastAchievementReward");
        int maxAchievementsForReward = counterActualAchievements / giftEveryXAchievements;
        rewardBar.maxValue = giftEveryXAchievements;
        if (lastReward < maxAchievementsForReward)
        {
            rewardCount.text = string.Empty + giftEveryXAchievements + "/" + giftEveryXAchievements;
            rewardBar.DOValue(giftEveryXAchievements, delayForBarReward).SetEase(Ease.OutBounce);
            StartCoroutine(giveRewardCoroutine());
        }
        else
        {
            // With nothing owed, the bar shows progress toward the next gift; for example, 23
            // granted shows 3/10.
            rewardCount.text = string.Empty + (counterActualAchievements % giftEveryXAchievements) + "/" + giftEveryXAchievements;
            rewardBar.DOValue(counterActualAchievements % giftEveryXAchievements, delayForBarReward).SetEase(Ease.OutBounce);
        }
    }

    IEnumerator giveRewardCoroutine()
    {
        yield return new WaitForSeconds(delayForReward);
        GiftsManager.Instance.GiveAchievementGift();
        Debug.Log("Get Prize");
        // Adds one per run, so if two gifts are owed, the second is granted on the next enable.
        PlayerPrefs.SetInt("lastAchievementReward", PlayerPrefs.GetInt("lastAchievementReward") + 1);
        // Needs a WindowAnimation on the same GameObject.
        GetComponent<WindowAnimation>().HideWindow();
    }
}
