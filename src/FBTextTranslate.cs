/*
 * Fills the social, inbox, rate-us and leaderboard captions with text looked up by key through
 * GameControll.instance.dataBase.getInGameText. Every field is optional and checked for null, so
 * one component can sit in scenes that wire only some labels. The lookups happen once, in Start,
 * and nothing in the class rewrites them later. When GameControll.instance is missing, every label
 * keeps its editor text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBTextTranslate : MonoBehaviour
{
    /// <summary>
    /// Takes the "conect" key, which conectText2 in the logged-in window also uses, so one
    /// translation entry drives both.
    /// </summary>
    public Text conectText;
    public Text sureText;
    public Text yesText;
    /// <summary>
    /// noConectText, noConect2Text and noConect3Text each take their own key: noConect, noConect2
    /// and noConect3.
    /// </summary>
    public Text noConectText;
    /// <summary>
    /// The "continue" key is shared by continueText, continue_b_Text, continue_c_Text,
    /// continueText2 and continueLabel, so changing that one entry changes all five captions.
    /// </summary>
    public Text continueText;
    /// <summary>
    /// The "invite" key fills this label, invite_a_Text, invite_b_Text, invBtnA and invBtnAR; the
    /// level leaderboard's invite label uses LeadInvite instead.
    /// </summary>
    public Text inviteText;
    public Text playFriendsText;                                        // Mapthing   
    public Text inviteFriendsText;                                      // Mapthing
    public Text freeCoinsText;                                          // txtMenu      
    /// <summary>
    /// errorConect is looked up for this label alone.
    /// </summary>
    public Text errorConectText;
    public Text continue_b_Text;
    public Text noConect2Text;
    public Text continue_c_Text;
    /// <summary>
    /// "conect2" is shared by this label, both connect buttons and conectFBInboxText in the inbox.
    /// </summary>
    public Text conect2Text;
    /// <summary>
    /// Header attributes only group the following fields in the Inspector and have no effect at
    /// runtime.
    /// </summary>
    [Header("Logged in with Facebook Window(2)")]
    public Text conectText2;
    /// <summary>
    /// The gift captions use three distinct key strings: getGift2 here, getGift for both
    /// leaderboard gift labels, and getGif2 for get25coinsInboxLifes.
    /// </summary>
    public Text coinsfreeText;
    public Text continueText2;
    [Header("Conect buttons")]
    public Text conect2_a_Text;
    public Text conect2_b_Text;
    public Text noConect3Text;
    [Header("Leaderboards Invite buttons")]
    public Text invite_a_Text;
    public Text invite_b_Text;
    public Text shareText;
    [Header("25 coins gift")]
    public Text getGiftLBText1;
    public Text getGiftLBText2;
    /// <summary>
    /// Both orientations, V and H, take the same playFriends key as playFriendsText.
    /// </summary>
    [Header("Play with friends")]
    public Text playWithFriendsLB_V_Text;
    public Text playWithFriendsLB_H_Text;
    [Header("Send Lifes Window")]
    public Text sendTitle;
    /// <summary>
    /// selectAll1 here and selectAll2 in the inbox share the selectAll key.
    /// </summary>
    public Text selectAll1;
    public Text sendButtonText;
    /// <summary>
    /// Send and receive tab captions: enviarbtnS and enviarbtnR take send, recibirbtnS and
    /// recibirbtnR take receive, and inAmigS and inAmigR take fr.
    /// </summary>
    public Text enviarbtnS;
    public Text recibirbtnS;
    public Text invBtnA;
    public Text inAmigS;
    [Header("Inbox")]
    public Text InboxTitle;
    public Text selectAll2;
    /// <summary>
    /// Takes the acept key, which no other label here uses.
    /// </summary>
    public Text AcceptButtonText;
    public Text get25coinsInboxLifes;
    public Text conectFBInboxText;
    public Text enviarbtnR;
    public Text recibirbtnR;
    public Text invBtnAR;
    public Text inAmigR;
    /// <summary>
    /// Rate-us captions use the RateFun, RateCal, RateY and RateN keys, separate from the plain yes
    /// key used by yesText.
    /// </summary>
    [Header("RateUs")]
    public Text enjoyingTheGame;
    public Text rateTextButton;
    public Text yesButtontext;
    public Text noButtonText;
    /// <summary>
    /// Leaderboard captions use the LeadClas, LeadLevel and LeadInvite keys.
    /// </summary>
    [Header("Level Leaderboards")]
    public Text clasificationText;
    public Text levelText;
    public Text inviteTextLLB;
    /// <summary>
    /// Both high-score labels take the same hScoreLabel key, and friendsLabel takes friendLives.
    /// </summary>
    public Text hScoreLabel1,hScoreLabel2;
    public Text friendsLabel;
    public Text continueLabel;
    // Start is called before the first frame update
    void Start()
    {
        // Without the controller no label is touched. With it, dataBase must be set, because every
        // lookup below goes through it.
        if(GameControll.instance != null)
        {
            // Each field has its own null-guarded block, so a missing label never stops the others
            // from being filled, and the order of blocks doesn't matter.
            if(hScoreLabel1 != null)
            {
                hScoreLabel1.text = GameControll.instance.dataBase.getInGameText("hScoreLabel");
            }
            if(hScoreLabel2 != null)
            {
                hScoreLabel2.text = GameControll.instance.dataBase.getInGameText("hScoreLabel");
            }
            if(friendsLabel != null)
            {
                friendsLabel.text = GameControll.instance.dataBase.getInGameText("friendLives");
            }
            if(continueLabel != null)
            {
                continueLabel.text = GameControll.instance.dataBase.getInGameText("continue");
            }
            if(conectText != null)
            {
                conectText.text = GameControll.instance.dataBase.getInGameText("conect");
            }
            if (sureText != null)
            {
                sureText.text = GameControll.instance.dataBase.getInGameText("sure");
            }
            if (yesText != null)
            {
                yesText.text = GameControll.instance.dataBase.getInGameText("yes");
            }
            if (noConectText != null)
            {
                noConectText.text = GameControll.instance.dataBase.getInGameText("noConect");
            }
            if (continueText != null)
            {
                continueText.text = GameControll.instance.dataBase.getInGameText("continue");
            }
            if (inviteText != null)
            {
                inviteText.text = GameControll.instance.dataBase.getInGameText("invite");
            }
            if (conectText2 != null)
            {
                conectText2.text = GameControll.instance.dataBase.getInGameText("conect");
            }
            if (coinsfreeText != null)
            {
                coinsfreeText.text = GameControll.instance.dataBase.getInGameText("getGift2");
            }
            if (continueText2 != null)
            {
                continueText2.text = GameControll.instance.dataBase.getInGameText("continue");
            }
            if (playFriendsText != null)
            {
                playFriendsText.text = GameControll.instance.dataBase.getInGameText("playFriends");
            }
            if (inviteFriendsText != null)
            {
                inviteFriendsText.text = GameControll.instance.dataBase.getInGameText("inviteFriends");
            }
            if (freeCoinsText != null)
            {
                freeCoinsText.text = GameControll.instance.dataBase.getInGameText("freeCoins");
            }
            if (errorConectText != null)
            {
                errorConectText.text = GameControll.instance.dataBase.getInGameText("errorConect");
            }
            if (continue_b_Text != null)
            {
                continue_b_Text.text = GameControll.instance.dataBase.getInGameText("continue");
            }
            if (noConect2Text != null)
            {
                noConect2Text.text = GameControll.instance.dataBase.getInGameText("noConect2");
            }
            if (continue_c_Text != null)
            {
                continue_c_Text.text = GameControll.instance.dataBase.getInGameText("continue");
            }
            if (conect2Text != null)
            {
                conect2Text.text = GameControll.instance.dataBase.getInGameText("conect2");
            }
            if (conect2_a_Text != null)
            {
                conect2_a_Text.text = GameControll.instance.dataBase.getInGameText("conect2");
            }
            if (conect2_b_Text != null)
            {
                conect2_b_Text.text = GameControll.instance.dataBase.getInGameText("conect2");
            }
            if (noConect3Text != null)
            {
                noConect3Text.text = GameControll.instance.dataBase.getInGameText("noConect3");
            }
            if (invite_b_Text != null)
            {
                invite_b_Text.text = GameControll.instance.dataBase.getInGameText("invite");
            }
            if (invite_a_Text != null)
            {
                invite_a_Text.text = GameControll.instance.dataBase.getInGameText("invite");
            }
            if (shareText != null)
            {
                shareText.text = GameControll.instance.dataBase.getInGameText("share");
            }
            if (getGiftLBText1 != null)
            {
                getGiftLBText1.text = GameControll.instance.dataBase.getInGameText("getGift");
            }
            if (getGiftLBText2 != null)
            {
                getGiftLBText2.text = GameControll.instance.dataBase.getInGameText("getGift");
            }
            if (playWithFriendsLB_H_Text != null)
            {
                playWithFriendsLB_H_Text.text = GameControll.instance.dataBase.getInGameText("playFriends");
            }
            if (playWithFriendsLB_V_Text != null)
            {
                playWithFriendsLB_V_Text.text = GameControll.instance.dataBase.getInGameText("playFriends");
            }
            if (sendTitle != null)
            {
                sendTitle.text = GameControll.instance.dataBase.getInGameText("inbox");
            }
            if(enviarbtnS != null)
            {
                enviarbtnS.text = GameControll.instance.dataBase.getInGameText("send");
            }
            if(recibirbtnS != null)
            {
                recibirbtnS.text = GameControll.instance.dataBase.getInGameText("receive");
            }
            if(invBtnA != null)
            {
                invBtnA.text = GameControll.instance.dataBase.getInGameText("invite");
            }
            if(inAmigS != null)
            {
                inAmigS.text = GameControll.instance.dataBase.getInGameText("fr");
            }
            if(selectAll1 != null)
            {
                selectAll1.text = GameControll.instance.dataBase.getInGameText("selectAll");
            }
            if(selectAll2 != null)
            {
                selectAll2.text = GameControll.instance.dataBase.getInGameText("selectAll");
            }
            if(sendButtonText != null)
            {
                sendButtonText.text = GameControll.instance.dataBase.getInGameText("send");
            }
            // This fills the inbox title with the same inbox key that sendTitle uses.
            if(InboxTitle != null)
            {
                InboxTitle.text = GameControll.instance.dataBase.getInGameText("inbox");
            }
            if(enviarbtnR != null)
            {
                enviarbtnR.text = GameControll.instance.dataBase.getInGameText("send");
            }
            if(recibirbtnR != null)
            {
                recibirbtnR.text = GameControll.instance.dataBase.getInGameText("receive");
            }
            if(invBtnAR != null)
            {
                invBtnAR.text = GameControll.instance.dataBase.getInGameText("invite");
            }
            if(inAmigR != null)
            {
                inAmigR.text = GameControll.instance.dataBase.getInGameText("fr");
            }
            if(AcceptButtonText != null)
            {
                AcceptButtonText.text = GameControll.instance.dataBase.getInGameText("acept");
            }
            if(get25coinsInboxLifes != null)
            {
                get25coinsInboxLifes.text = GameControll.instance.dataBase.getInGameText("getGif2");
            }
            if(conectFBInboxText != null)
            {
                conectFBInboxText.text = GameControll.instance.dataBase.getInGameText("conect2");
            }
            if(enjoyingTheGame != null)
            {
                enjoyingTheGame.text = GameControll.instance.dataBase.getInGameText("RateFun");
            }
            if(rateTextButton != null)
            {
                rateTextButton.text = GameControll.instance.dataBase.getInGameText("RateCal");
            }
            if(yesButtontext != null)
            {
                yesButtontext.text = GameControll.instance.dataBase.getInGameText("RateY");
            }
            if(noButtonText != null)
            {
                noButtonText.text = GameControll.instance.dataBase.getInGameText("RateN");
            }
            if(clasificationText != null)
            {
                clasificationText.text = GameControll.instance.dataBase.getInGameText("LeadClas");
            }
            if(levelText != null)
            {
                levelText.text = GameControll.instance.dataBase.getInGameText("LeadLevel");
            }
            if(inviteTextLLB != null)
            {
                inviteTextLLB.text = GameControll.instance.dataBase.getInGameText("LeadInvite");
            }
        }
    }
}
