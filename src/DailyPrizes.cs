/*
 * Shows reward popups, either a single-gift window or a multi-gift window, each filled from
 * GiftsManager.Gift data by picking a sprite from PrizesIcons with the gift's icon index and
 * building localized text through GameControll's dataBase. Both show methods first reset every
 * window and infinite-life marker, then make the panel visible by scaling it to one; CloseWidow
 * hides it again by scaling it to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class DailyPrizes : MonoBehaviour {

    // For presents
    [Header("Imagenes de los regalos")]
    public Sprite[] PrizesIcons;

    [Header("Componentes para el regalo pequeño")]
    public GameObject SmallGiftWindow;
    public Image SmallGiftImage;
    public Text quantityText;
    public Text DescriptionText;
    public GameObject InfinitySingSmall;

    [Header("Componentes para el regalo Grande")]
    public GameObject BigGiftWindow;
    /// <summary>
    /// BigGiftImages, BugquantityTexts and InfinitySingBig are read with the same slot index, so
    /// the text and marker arrays need at least as many entries as BigGiftImages.
    /// </summary>
    public Image[] BigGiftImages;
    public Text[] BugquantityTexts;
    public GameObject[] InfinitySingBig;

    #region REGALOS PEQUEÑÓ
    public void ShowSmallWindowPrizes (GiftsManager.Gift gift)
    {
        this.deactivateUIElementes();
        this.transform.localScale = new Vector3(1,1,1);
        this.SmallGiftWindow.SetActive(true);
        // gift.icon selects both this sprite and the description text below, so it must be a valid
        // PrizesIcons index.
        this.SmallGiftImage.sprite = this.PrizesIcons[gift.icon];
        this.quantityText.text = this.assignName(gift);
        this.DescriptionText.text = this.getGiftDescription(gift.icon);

        // The infinity marker is only switched on here; deactivateUIElementes above has already
        // switched it off for every other gift type.
        if(gift.type == GiftsManager.TypeOfPresent.VidasInfinitas)
        {
            InfinitySingSmall.SetActive(true);
        }
    }
    #endregion

    #region REGALO GRANDE
    public void ShowBigWindowPrizes (List<GiftsManager.Gift> gifts)
    {
        this.deactivateUIElementes();
        this.transform.localScale = new Vector3(1,1,1);
        this.BigGiftWindow.SetActive (true);

        // One gift per image slot: gifts must hold at least BigGiftImages.Length entries, and any
        // extra gifts are ignored.
        for (int i = 0; i < this.BigGiftImages.Length; i++) 
        {
            this.BigGiftImages[i].sprite = this.PrizesIcons [gifts [i].icon];

            // Coin gifts show their full desText followed by the localized coins word, while other
            // gifts show desText alone.
            if (gifts[i].type == GiftsManager.TypeOfPresent.Monedas)
            {
                this.BugquantityTexts[i].text = gifts[i].desText + " " + GameControll.instance.dataBase.getGUI_Text("monedas");
            }
            else
            {
                this.BugquantityTexts[i].text = gifts[i].desText;
            }
                

            if (gifts[i].type == GiftsManager.TypeOfPresent.VidasInfinitas)
            {
                InfinitySingBig[i].SetActive(true);
            }
                
        }
    }
    #endregion

    #region PLATAFORM USIGN THIS PANELS
    /// <summary>
    /// Hiding by scale rather than SetActive keeps this object active, and both show methods undo
    /// it by scaling back to one.
    /// </summary>
    public void CloseWidow ()
    {
        this.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public void deactivateUIElementes ()
    {
        this.SmallGiftWindow.SetActive (false);
        this.BigGiftWindow.SetActive (false);
        this.InfinitySingSmall.SetActive(false);

        for (int i = 0; i < this.InfinitySingBig.Length; i++) 
        {
            this.InfinitySingBig[i].SetActive(false);
        }
    }
    #endregion

    #region GIFTS NAME DESCRIPTION
    /// <summary>
    /// Drops the first character of desText and appends a localized item name chosen by gift type,
    /// so desText needs at least one character; for a desText of "x3" an Escudo gift gives "3" plus
    /// the shield text. Coins keep the full desText and infinite lives return the trimmed text
    /// alone.
    /// </summary>
    public string assignName (GiftsManager.Gift gift)
    {
        string finalDesc = gift.desText;
        finalDesc = finalDesc.Substring(1);
        switch (gift.type) 
        {
            case GiftsManager.TypeOfPresent.FlechasBombas: return finalDesc + " " + GameControll.instance.dataBase.getInGameText ("r_bombsArrows");
            case GiftsManager.TypeOfPresent.CincoMovimientos: return finalDesc + " " + GameControll.instance.dataBase.getInGameText ("r_moves");
            case GiftsManager.TypeOfPresent.Escudo: return finalDesc + " " + GameControll.instance.dataBase.getInGameText ("r_shield");
            case GiftsManager.TypeOfPresent.Avion: return finalDesc + " " + GameControll.instance.dataBase.getInGameText("r_plane");
            case GiftsManager.TypeOfPresent.Taladro: return finalDesc + " " + GameControll.instance.dataBase.getInGameText("r_driller");
            case GiftsManager.TypeOfPresent.Varita: return finalDesc + " " + GameControll.instance.dataBase.getInGameText("r_vacuum");
            case GiftsManager.TypeOfPresent.TNT: return finalDesc + " " + GameControll.instance.dataBase.getInGameText("nameTNT");
            case GiftsManager.TypeOfPresent.Unicornio: return finalDesc + " " + GameControll.instance.dataBase.getInGameText("unicorn");
            case GiftsManager.TypeOfPresent.Monedas: return gift.desText + " " + GameControll.instance.dataBase.getGUI_Text("monedas");
            case GiftsManager.TypeOfPresent.VidasInfinitas: return finalDesc;
            default: return string.Empty;
        }
    }
    #endregion

    #region GETS GIFT DESCRIPTION
    /// <summary>
    /// Looks up the description by icon index rather than by gift type; indices 9, 10 and any
    /// unlisted value give an empty string.
    /// </summary>
    public string getGiftDescription (int iconIndex)
    {
        switch (iconIndex) 
        {
            case 0: return GameControll.instance.dataBase.getInGameText("c_shield");
            case 1: return GameControll.instance.dataBase.getInGameText("c_moves");
            case 2: return GameControll.instance.dataBase.getInGameText("c_bombsArrow");
            case 3: return GameControll.instance.dataBase.getInGameText("pu2");
            case 4: return GameControll.instance.dataBase.getInGameText("pu3");
            case 5: return GameControll.instance.dataBase.getInGameText("pu6");
            case 6: return GameControll.instance.dataBase.getInGameText("pu4");
            case 7: return GameControll.instance.dataBase.getInGameText("pu5");
            case 8: return GameControll.instance.dataBase.getInGameText("r_lives");
            case 9: return string.Empty;
            case 10: return string.Empty;
            default: return string.Empty;
        }
    }
    #endregion
}
