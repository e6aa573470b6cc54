/*
 * Fills the store screen's labels with localized strings once at Start, looking up each key
 * through GameControll.instance.dataBase. The two offer labels use getGUI_Text and all other
 * labels use getInGameText. All eight buy buttons share one key. Every field must be assigned in
 * the inspector, and GameControll.instance must exist before this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translationstore : MonoBehaviour
{
    public Text tittle;
    public Text BuyNow1;
    public Text BuyNow2;
    public Text BuyNow3;
    public Text BuyNow4;
    public Text BuyNowPromo1;
    public Text BuyNowPromo2;
    public Text BuyNowPromo3;
    public Text BuyNowPromo4;
    public Text offer1;
    public Text offer2;
    public Text OfferTittle1;
    public Text OfferTittle2;
    public Text OfferTittle3;
    public Text OfferTittle4;
    public Text PromoTittle1;
    public Text PromoTittle2;
    public Text PromoTittle3;
    public Text PromoTittle4;

    // Use this for initialization
    void Start()
    {
        // A null field or a missing instance throws at that line, so the labels after it keep
        // their default text.
        this.tittle.text = GameControll.instance.dataBase.getInGameText("n_store");
        this.BuyNow1.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNow2.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNow3.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNow4.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        // Only these two labels come from the GUI text table.
        this.offer1.text = GameControll.instance.dataBase.getGUI_Text("oferta");
        this.offer2.text = GameControll.instance.dataBase.getGUI_Text("oferta");
        this.BuyNowPromo1.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNowPromo2.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNowPromo3.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        this.BuyNowPromo4.text = GameControll.instance.dataBase.getInGameText("buy_ns");
        // Each tier title takes its own key, in order 1 to 4.
        this.OfferTittle1.text = GameControll.instance.dataBase.getInGameText("St_Rookie");
        this.OfferTittle2.text = GameControll.instance.dataBase.getInGameText("St_Amateur");
        this.OfferTittle3.text = GameControll.instance.dataBase.getInGameText("St_Pro");
        this.OfferTittle4.text = GameControll.instance.dataBase.getInGameText("St_King");
        // Each bundle title also takes its own key, in order 1 to 4.
        this.PromoTittle1.text = GameControll.instance.dataBase.getInGameText("St_Bundle1");
        this.PromoTittle2.text = GameControll.instance.dataBase.getInGameText("St_Bundle2");
        this.PromoTittle3.text = GameControll.instance.dataBase.getInGameText("St_Bundle3");
        this.PromoTittle4.text = GameControll.instance.dataBase.getInGameText("St_Bundle4");
    }
}
