/*
 * Shows the end-of-contest reminder: the saved placement, the current challenge's icon and
 * description, and a button that either claims gifts for places under 20 or reopens the contest.
 * ContestController.CheckPlacement opens it. ContinueButon gives gifts through GiftsManager and
 * waits for the claim before reopening the contest window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContestRemainder : MonoBehaviour
{
    [SerializeField]
    private Image ChallengeImage;

    [SerializeField]
    private Text DescriptionWindow;

    [SerializeField]
    private Text DescriptionChallenge;

    [SerializeField]
    private Text ButtonText;

    [SerializeField]
    private Text PlacementText;

    [SerializeField]
    private Sprite[] ChallengesIcons;

    [SerializeField]
    private ContestController ContestWindow;

    private int playerPlacement;

    [SerializeField]
    private GameObject ExitButton;

    void Start()
    {
        // The localized reminder description is set once on start.
        DescriptionWindow.text = GameControll.instance.dataBase.getInGameText("conRemainder");
    }

    public void OpenRemainder()
    {
        // ContestPlacement is 0-based and is read before ContestController zeroes it; placement 0
        // shows as 1.
        playerPlacement = PlayerPrefs.GetInt("ContestPlacement");
        PlacementText.text = GameControll.instance.dataBase.getInGameText("conPlacement") + ": " + (playerPlacement + 1);

        // Places 0 to 19 get the claim button with the exit hidden; other places get the play
        // button with the exit shown.
        if (playerPlacement < 20)
        {
            ButtonText.text = GameControll.instance.dataBase.getInGameText("claim");
            ExitButton.SetActive(false);
        }
        else
        {
            ButtonText.text = GameControll.instance.dataBase.getGUI_Text("jugar");
            ExitButton.SetActive(true);
        }

        // Maps the current challenge type to an icon and description key; a type without a case
        // leaves the previous icon and text.
        switch (GameControll.instance.typeOfChallenge)
        {
            case WinCondition.conditionType.voodie:
                ChallengeImage.sprite = ChallengesIcons[0];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conVoodies");
                break;

            case WinCondition.conditionType.prisoner:
                ChallengeImage.sprite = ChallengesIcons[1];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conPlushies");
                break;

            case WinCondition.conditionType.lego:
                ChallengeImage.sprite = ChallengesIcons[2];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conPincushions");
                break;

            case WinCondition.conditionType.jail:
                ChallengeImage.sprite = ChallengesIcons[3];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conSafey_pins");
                break;

            case WinCondition.conditionType.ice:
                ChallengeImage.sprite = ChallengesIcons[4];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conUnstitched");
                break;

            case WinCondition.conditionType.ball:
                ChallengeImage.sprite = ChallengesIcons[5];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conYarn");
                break;

            case WinCondition.conditionType.bubble:
                ChallengeImage.sprite = ChallengesIcons[6];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conRopes");
                break;

            case WinCondition.conditionType.randBlock:
                ChallengeImage.sprite = ChallengesIcons[7];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conPillow_makers");
                break;

            case WinCondition.conditionType.moneyBox:
                ChallengeImage.sprite = ChallengesIcons[8];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conArmored");
                break;

            case WinCondition.conditionType.star:
                ChallengeImage.sprite = ChallengesIcons[9];
                DescriptionChallenge.text = GameControll.instance.dataBase.getInGameText("conStars");
                break;
        }

        gameObject.GetComponent<WindowAnimation>().ShowWindow();
    }

    public void ContinueButon()
    {
        // Same threshold as OpenRemainder, using the placement read there.
        if (playerPlacement < 20)
        {
            gameObject.GetComponent<WindowAnimation>().HideWindow();
            GiftsManager.Instance.GiveContestGifts(playerPlacement);
            StartCoroutine(ShowContestWindow());
        }
        else
        {
            gameObject.GetComponent<WindowAnimation>().HideWindow();
            ContestWindow.OpenContest();
        }
    }

    private IEnumerator ShowContestWindow()
    {
        // Cleared before waiting so an earlier claim does not count. The loop checks once per
        // frame until GiftsManager sets the flag, then clears it again and opens the contest.
        GiftsManager.Instance.DidUserAlreadyClaimedContest = false;
        while(!GiftsManager.Instance.DidUserAlreadyClaimedContest)
        {
            yield return null;
        }
        GiftsManager.Instance.DidUserAlreadyClaimedContest = false;
        ContestWindow.OpenContest();
    }


}
