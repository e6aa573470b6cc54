/*
 * Sells in-app products through Unity IAP and applies what each purchase grants. Start registers
 * every product id and starts the store, and OnInitialized then copies each localized price into
 * the shop labels and into GameControll's cost fields. A UI button calls setItem and setCant and
 * then sell, which starts a purchase. The store answers asynchronously in ProcessPurchase or
 * OnPurchaseFailed. ProcessPurchase acts only when the product id equals the static item last
 * chosen, and it then adds coins, power-ups, unlimited-life time and DLC state in PlayerPrefs,
 * reports the sale and hides promos that were bought.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Acts as the store listener, so Unity IAP calls OnInitialized, OnInitializeFailed,
/// ProcessPurchase and OnPurchaseFailed on this component.
/// </summary>
public class SellItemIAP_Promo : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Last seen closed state of the shop window. It starts true, so if the window is open on the
    /// first frame, Update treats that as a change and resets the coin text.
    /// </summary>
    private bool stateClose = true;
    /// <summary>
    /// Set only in OnInitialized. Until then it is null, and every method that reads prices without
    /// checking IsInitialized would throw.
    /// </summary>
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider; //Para android es de Google
    /// <summary>
    /// Static, so every instance shares the product id picked last. ProcessPurchase compares the
    /// purchased id against it, so it must not change between sell and the store callback.
    /// </summary>
    public static string item = null;

    /// <summary>
    /// Coins added when the purchase of item completes. It is also the switch for unlimited lives:
    /// 350 or more turns them on.
    /// </summary>
    public static int cant;
    /// <summary>
    /// Label set by setCoins. ProcessPurchase replaces it with the object tagged CoinsTxt when one
    /// exists.
    /// </summary>
    Text coins;

    [Header("Items del la tienda")]
    public GameObject unlimitedLives;
    public GameObject Lives;
    public Text pack1;
    public Text pack1Win;
    public Text pack1Old;
    public Text pack2;
    public Text pack3;
    public Text pack4;
    public Text bundle1;
    public Text bundle1oldPrice;
    public GameObject offerImg1;
    public Text bundle2;
    public Text bundle2oldPrice;
    public GameObject offerImg2;
    public Text bundle3;
    public Text bundle4;
    public Text bundle4oldPrice;
    public GameObject offerImg4;
    public Text coins1;
    public GameObject imgCons1;
    public Text coins2;
    public Text coins3;
    public Text coins4;
    public Text coins5;
    public Text coins6;
    public Text coins7;
    public Text dlc;
    public Text oldPriceShop;
    public Text oldPriceWin;
    public Text PriceSaleWin;
    public Text PriceSaleShop;
    public GameObject SaleBtn;
    public GameObject NoSaleBtn;
    /// <summary>
    /// Fetched in Awake from this same GameObject. Update only watches it when it is present.
    /// </summary>
    WindowAnimation winAnimation;
    public ShowButtonUI DlcTutorial;

    /// <summary>
    /// Promo offer roots. disableItem hides the matching one after a buy and clears its PlayerPrefs
    /// flag.
    /// </summary>
    public GameObject promo1;
    public GameObject promo2;
    public GameObject promo3;
    public GameObject promo4;
    public Text timeOffer;

    public GameObject dlcPack;
    public GameObject canvasTab;
    public GameObject close;
    public GameObject coinsStore;
    public ContentSizeFitter fitContent;

    void Awake()
    {
        // Runs before Start, so winAnimation is ready before the first Update.
        winAnimation = this.gameObject.GetComponent<WindowAnimation>();
    }

    void Start()
    {
        // On a fresh component the controller is null, so the first branch registers products and
        // asks the store to start. The else branch only rewrites labels from a controller already
        // stored in this instance.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            if (IsInitialized())
            {
                return;
            }

            // Every id registered below must exist in the store console, because OnInitialized and
            // Start look each one up with WithID and read its metadata without a null check.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            //Agregando Productos
            builder.AddProduct("promo_1", ProductType.Consumable);
            builder.AddProduct("promo_2", ProductType.Consumable);
            builder.AddProduct("promo_3", ProductType.Consumable);
            builder.AddProduct("promo_4", ProductType.Consumable);
            builder.AddProduct("bundle_1", ProductType.Consumable);
            builder.AddProduct("bundle_2", ProductType.Consumable);
            builder.AddProduct("bundle_3", ProductType.Consumable);
            builder.AddProduct("bundle_4", ProductType.Consumable);
            builder.AddProduct("coins_1", ProductType.Consumable);
            builder.AddProduct("coins_2", ProductType.Consumable);
            builder.AddProduct("coins_3", ProductType.Consumable);
            builder.AddProduct("coins_4", ProductType.Consumable);
            builder.AddProduct("coins_5", ProductType.Consumable);
            builder.AddProduct("coins_6", ProductType.Consumable);
            builder.AddProduct("coins_7", ProductType.Consumable);
            builder.AddProduct("ruleta_espe", ProductType.Consumable);
            builder.AddProduct("dlc_pack", ProductType.Consumable);
            builder.AddProduct("time_offer", ProductType.Consumable);
            

            // Returns at once. The result comes later through OnInitialized or OnInitializeFailed,
            // so no price is known until then.
            UnityPurchasing.Initialize(this, builder);
        }
        else
        {
            // Same price copy that OnInitialized does, with one difference: here the old promo
            // price is twice the current price.
            pack1.text = m_StoreController.products.WithID("promo_1").metadata.localizedPriceString;
            if (pack1Win != null)
            {
                pack1Win.text = m_StoreController.products.WithID("promo_1").metadata.localizedPriceString;
                decimal price = m_StoreController.products.WithID("promo_1").metadata.localizedPrice;
                // The decimal price is doubled and turned into text with no currency symbol. A
                // price of 1.99 shows as "3.98".
                pack1Old.text = "" + (2 * price);
            }
            // GameControll keeps each price as a float, from pack1cost through pack18cost.
            // ProcessPurchase reads them back to report the item's cost.
            GameControll.instance.pack1cost = (float)m_StoreController.products.WithID("promo_1").metadata.localizedPrice;

            pack2.text = m_StoreController.products.WithID("promo_2").metadata.localizedPriceString;
            GameControll.instance.pack2cost = (float)m_StoreController.products.WithID("promo_2").metadata.localizedPrice;

            pack3.text = m_StoreController.products.WithID("promo_3").metadata.localizedPriceString;
            GameControll.instance.pack3cost = (float)m_StoreController.products.WithID("promo_3").metadata.localizedPrice;

            pack4.text = m_StoreController.products.WithID("promo_4").metadata.localizedPriceString;
            GameControll.instance.pack4cost = (float)m_StoreController.products.WithID("promo_4").metadata.localizedPrice;

            bundle1.text = m_StoreController.products.WithID("bundle_1").metadata.localizedPriceString;
            GameControll.instance.pack5cost = (float)m_StoreController.products.WithID("bundle_1").metadata.localizedPrice;

            bundle2.text = m_StoreController.products.WithID("bundle_2").metadata.localizedPriceString;
            GameControll.instance.pack6cost = (float)m_StoreController.products.WithID("bundle_2").metadata.localizedPrice;

            bundle3.text = m_StoreController.products.WithID("bundle_3").metadata.localizedPriceString;
            GameControll.instance.pack7cost = (float)m_StoreController.products.WithID("bundle_3").metadata.localizedPrice;

            bundle4.text = m_StoreController.products.WithID("bundle_4").metadata.localizedPriceString;
            GameControll.instance.pack8cost = (float)m_StoreController.products.WithID("bundle_4").metadata.localizedPrice;

            coins1.text = m_StoreController.products.WithID("coins_1").metadata.localizedPriceString;
            GameControll.instance.pack9cost = (float)m_StoreController.products.WithID("coins_1").metadata.localizedPrice;

            coins2.text = m_StoreController.products.WithID("coins_2").metadata.localizedPriceString;
            GameControll.instance.pack10cost = (float)m_StoreController.products.WithID("coins_2").metadata.localizedPrice;

            coins3.text = m_StoreController.products.WithID("coins_3").metadata.localizedPriceString;
            GameControll.instance.pack11cost = (float)m_StoreController.products.WithID("coins_3").metadata.localizedPrice;

            coins4.text = m_StoreController.products.WithID("coins_4").metadata.localizedPriceString;
            GameControll.instance.pack12cost = (float)m_StoreController.products.WithID("coins_4").metadata.localizedPrice;

            coins5.text = m_StoreController.products.WithID("coins_5").metadata.localizedPriceString;
            GameControll.instance.pack13cost = (float)m_StoreController.products.WithID("coins_5").metadata.localizedPrice;

            coins6.text = m_StoreController.products.WithID("coins_6").metadata.localizedPriceString;
            GameControll.instance.pack14cost = (float)m_StoreController.products.WithID("coins_6").metadata.localizedPrice;

            coins7.text = m_StoreController.products.WithID("coins_7").metadata.localizedPriceString;
            GameControll.instance.pack15cost = (float)m_StoreController.products.WithID("coins_7").metadata.localizedPrice;

            // These three products get no shop label here. Only their costs are stored, and labels
            // for time_offer and dlc follow only when those fields are assigned.
            GameControll.instance.pack16cost = (float)m_StoreController.products.WithID("ruleta_espe").metadata.localizedPrice;
            GameControll.instance.pack17cost = (float)m_StoreController.products.WithID("dlc_pack").metadata.localizedPrice;

            GameControll.instance.pack18cost = (float)m_StoreController.products.WithID("time_offer").metadata.localizedPrice;
            if (timeOffer != null)
            {
                timeOffer.text = m_StoreController.products.WithID("time_offer").metadata.localizedPriceString;
            }

            if (dlc != null)
            {
                dlc.text = m_StoreController.products.WithID("dlc_pack").metadata.localizedPriceString;
            }

            // The currency code of coins_1 is stored as the code for the whole shop.
            // ProcessPurchase passes it with any item's cost to fiksuCost.
            GameControll.instance.coin = m_StoreController.products.WithID("coins_1").metadata.isoCurrencyCode;
        }
    }

    /// <summary>
    /// Runs a one-frame toggle on the ContentSizeFitter. The block below turns it off when the
    /// window opens or closes, and the first check turns it back on the next frame. Re-enabling a
    /// fitter makes it recompute the content size.
    /// </summary>
    private void Update()
    {
        if (fitContent != null && !fitContent.enabled)
        {
            fitContent.enabled = true;
        }

        if (winAnimation != null)
        {
            // Acts only when IsClosed changes, not on every frame. coinsStore must be assigned and
            // carry a GetCoins component, or this throws on the first change.
            if (stateClose != winAnimation.IsClosed)
            {
                stateClose = winAnimation.IsClosed;
                coinsStore.GetComponent<GetCoins>().resetText();
                if (fitContent != null)
                {
                    fitContent.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Both references come from OnInitialized, so this is true only after the store has started
    /// successfully.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Starts an asynchronous purchase. It does nothing beyond a log line when the store is not
    /// ready or when the product is missing or cannot be bought. The outcome arrives later in
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the looked up product is not null, make a purchase.
            if (product != null && product.availableToPurchase)
            {
                // The request is only sent here. Coins and items are granted later in
                // ProcessPurchase, and only if the id still equals item.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Called from UI before sell. The value must be one of the ids registered in Start, or
    /// BuyProductID cannot find the product.
    /// </summary>
    public void setItem(string itemString)
    {
        item = itemString;
    }
    /// <summary>
    /// Stores the coin amount for the next purchase. Values of 350 or more also grant unlimited
    /// lives in ProcessPurchase.
    /// </summary>
    public void setCant(int cantString)
    {
        cant = cantString;
    }
    /// <summary>
    /// Any label set here is replaced in ProcessPurchase whenever an object tagged CoinsTxt is
    /// found.
    /// </summary>
    public void setCoins(Text coinsGO)
    {
        coins = coinsGO;
    }
    /// <summary>
    /// Buys whatever id setItem stored last, so setItem has to be called first.
    /// </summary>
    public void sell()
    {
        BuyProductID(item);
    }
    /// <summary>
    /// Only logs. The store references stay null, so later calls to BuyProductID report that it is
    /// not initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Rewrites the promo_1 old-price label with the 0.85 formula. It reads m_StoreController with
    /// no check, so it must be called only after OnInitialized.
    /// </summary>
    public void setValuesOffer()
    {
        if (pack1Win != null)
        {
            pack1Win.text = m_StoreController.products.WithID("promo_1").metadata.localizedPriceString;
            // The price is cut to an integer, divided by 0.85, and cut again. For 4.99: (int)4.99
            // = 4, 4 / 0.85 ≈ 4.705, which becomes 4.
            int oldPrice = (int)((int)m_StoreController.products.WithID("promo_1").metadata.localizedPrice / (float)System.Math.Round(0.85f, 2));
            // The ISO currency code is put right before the number with no space, so the label
            // reads "USD4".
            pack1Old.text = "" + m_StoreController.products.WithID("promo_1").metadata.isoCurrencyCode + oldPrice;
        }
    }

    /// <summary>
    /// Runs once the store is ready. It stores both references, which makes IsInitialized true,
    /// then fills every shop label and GameControll cost from the products' localized metadata.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // OnInitialized may take awhile, so update UI here if needed.
        pack1.text = m_StoreController.products.WithID("promo_1").metadata.localizedPriceString;
        if (pack1Win != null)
        {
            pack1Win.text = m_StoreController.products.WithID("promo_1").metadata.localizedPriceString;
            // Uses the same 0.85 division as setValuesOffer. The else branch in Start uses twice
            // the price for the same label instead.
            int oldPrice = (int)((int)m_StoreController.products.WithID("promo_1").metadata.localizedPrice / (float)System.Math.Round(0.85f, 2));
            pack1Old.text = "" + m_StoreController.products.WithID("promo_1").metadata.isoCurrencyCode + oldPrice;
        }
        // ProcessPurchase needs these costs for its metrics calls, so they must be set before any
        // purchase completes.
        GameControll.instance.pack1cost = (float)m_StoreController.products.WithID("promo_1").metadata.localizedPrice;

        pack2.text = m_StoreController.products.WithID("promo_2").metadata.localizedPriceString;
        GameControll.instance.pack2cost = (float)m_StoreController.products.WithID("promo_2").metadata.localizedPrice;

        pack3.text = m_StoreController.products.WithID("promo_3").metadata.localizedPriceString;
        GameControll.instance.pack3cost = (float)m_StoreController.products.WithID("promo_3").metadata.localizedPrice;

        pack4.text = m_StoreController.products.WithID("promo_4").metadata.localizedPriceString;
        GameControll.instance.pack4cost = (float)m_StoreController.products.WithID("promo_4").metadata.localizedPrice;

        bundle1.text = m_StoreController.products.WithID("bundle_1").metadata.localizedPriceString;
        GameControll.instance.pack5cost = (float)m_StoreController.products.WithID("bundle_1").metadata.localizedPrice;

        bundle2.text = m_StoreController.products.WithID("bundle_2").metadata.localizedPriceString;
        GameControll.instance.pack6cost = (float)m_StoreController.products.WithID("bundle_2").metadata.localizedPrice;

        bundle3.text = m_StoreController.products.WithID("bundle_3").metadata.localizedPriceString;
        GameControll.instance.pack7cost = (float)m_StoreController.products.WithID("bundle_3").metadata.localizedPrice;

        bundle4.text = m_StoreController.products.WithID("bundle_4").metadata.localizedPriceString;
        GameControll.instance.pack8cost = (float)m_StoreController.products.WithID("bundle_4").metadata.localizedPrice;

        coins1.text = m_StoreController.products.WithID("coins_1").metadata.localizedPriceString;
        GameControll.instance.pack9cost = (float)m_StoreController.products.WithID("coins_1").metadata.localizedPrice;

        coins2.text = m_StoreController.products.WithID("coins_2").metadata.localizedPriceString;
        GameControll.instance.pack10cost = (float)m_StoreController.products.WithID("coins_2").metadata.localizedPrice;

        coins3.text = m_StoreController.products.WithID("coins_3").metadata.localizedPriceString;
        GameControll.instance.pack11cost = (float)m_StoreController.products.WithID("coins_3").metadata.localizedPrice;

        coins4.text = m_StoreController.products.WithID("coins_4").metadata.localizedPriceString;
        GameControll.instance.pack12cost = (float)m_StoreController.products.WithID("coins_4").metadata.localizedPrice;

        coins5.text = m_StoreController.products.WithID("coins_5").metadata.localizedPriceString;
        GameControll.instance.pack13cost = (float)m_StoreController.products.WithID("coins_5").metadata.localizedPrice;

        coins6.text = m_StoreController.products.WithID("coins_6").metadata.localizedPriceString;
        GameControll.instance.pack14cost = (float)m_StoreController.products.WithID("coins_6").metadata.localizedPrice;

        coins7.text = m_StoreController.products.WithID("coins_7").metadata.localizedPriceString;
        GameControll.instance.pack15cost = (float)m_StoreController.products.WithID("coins_7").metadata.localizedPrice;

        GameControll.instance.pack16cost = (float)m_StoreController.products.WithID("ruleta_espe").metadata.localizedPrice;
        GameControll.instance.pack17cost = (float)m_StoreController.products.WithID("dlc_pack").metadata.localizedPrice;
        GameControll.instance.pack18cost = (float)m_StoreController.products.WithID("time_offer").metadata.localizedPrice;
        if (timeOffer != null)
        {
            timeOffer.text = m_StoreController.products.WithID("time_offer").metadata.localizedPriceString;
        }

        if (dlc != null)
        {
            dlc.text = m_StoreController.products.WithID("dlc_pack").metadata.localizedPriceString;
        }


        // The currency of coins_1 is kept as the currency for every product's cost report.
        GameControll.instance.coin = m_StoreController.products.WithID("coins_1").metadata.isoCurrencyCode;

        // Hides the old-price text and offer image of bundles 2 and 4 once prices load. The bundle
        // 1 labels are left as they are.
        bundle4oldPrice.gameObject.SetActive(false);
        offerImg4.SetActive(false);

        bundle2oldPrice.gameObject.SetActive(false);
        offerImg2.SetActive(false);
    }


    /// <summary>
    /// Only logs. Nothing was granted when the purchase started, so there is nothing to roll back.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log(string.Format("OnPurchaseFailed: Product: '{0}', PurchaseFailureReason: {1}", i != null ? i.definition.id : "", p));
    }

    /// <summary>
    /// Grants the purchase only when the product id exactly matches the static item (ordinal
    /// comparison). Whether or not it matches, the method returns Complete, which tells the store
    /// the transaction is finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(e.purchasedProduct.definition.id, item, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            // The balance before the purchase is saved under coinsAux. cant is then added, and the
            // new total is written after giveItems has added its power-ups.
            int auxCoins = PlayerPrefs.GetInt("coins");
            PlayerPrefs.SetInt("coinsAux", auxCoins);
            auxCoins += cant;
            giveItems(item);
            PlayerPrefs.SetInt("coins", auxCoins);

            // The DLC pack closes this window if it is open and counts one more DLC purchase. It
            // hides the pack and its parent, then starts the DLC tutorial.
            if (item == "dlc_pack")
            {
                WindowAnimation windowAnim = this.gameObject.GetComponent<WindowAnimation>();
                if (!windowAnim.IsClosed)
                {
                    windowAnim.HideWindow();
                }
                int dlcVeces = PlayerPrefs.GetInt("DLCNumber");
                PlayerPrefs.SetInt("DLCNumber", dlcVeces + 1);
                dlcPack.transform.parent.gameObject.SetActive(false);
                dlcPack.SetActive(false);
                DlcTutorial.DlcTutorial();
            }

            // Any purchase with cant of 350 or more turns on unlimited lives and sets Lifes to 4,
            // whichever product it was.
            if (cant >= 350)
            {
                PlayerPrefs.SetInt("Unlimited", 1);
                if (Lives != null)
                {
                    Lives.SetActive(false);
                }
                if (unlimitedLives != null)
                {
                    unlimitedLives.SetActive(true);
                }

                PlayerPrefs.SetInt("Lifes", 4);
                GameObject lifesDirector = GameObject.Find("LifesDirector");
                // For ids not in the switch, time stays 0. Then UnlimitedLivesActive runs only if
                // getActualSeconds returns a negative value.
                int time = 0;

                switch (item)
                {
                    case "promo_2":
                        time = 14400;
                        break;
                    case "promo_3":
                        time = 28800;
                        break;
                    case "promo_4":
                        time = 86400;
                        break;
                    case "bundle_2":
                        time = 7200;
                        break;
                    case "bundle_3":
                        time = 28800;
                        break;
                    case "bundle_4":
                        time = 86400;
                        break;
                    case "coins_4":
                        time = 7200;
                        break;
                    case "coins_5":
                        time = 14400;
                        break;
                    case "coins_6":
                        time = 28800;
                        break;
                    case "coins_7":
                        time = 86400;
                        break;
                }

                // Only lengthens the timer. If more seconds remain than the product grants,
                // nothing changes. Needs an object named LifesDirector that has a TakeTime
                // component.
                if (lifesDirector.GetComponent<TakeTime>().getActualSeconds() < time)
                {
                    lifesDirector.GetComponent<TakeTime>().UnlimitedLivesActive(time);
                }
            }

            // Maps the product to an index, a metrics value and the price saved at initialization.
            // Any id not listed sends zeros for all three.
            int item_was = 0;
            int value_off_cost_to_metrics = 0;
            float itemCost = 0;
            switch (item)
            {
                case "promo_1":
                    item_was = 1;
                    value_off_cost_to_metrics = 17;
                    itemCost = GameControll.instance.pack1cost;
                    break;
                case "promo_2":
                    item_was = 2;
                    value_off_cost_to_metrics = 51;
                    itemCost = GameControll.instance.pack2cost;
                    break;
                case "promo_3":
                    item_was = 3;
                    value_off_cost_to_metrics = 86;
                    itemCost = GameControll.instance.pack3cost;
                    break;
                case "promo_4":
                    item_was = 4;
                    value_off_cost_to_metrics = 137;
                    itemCost = GameControll.instance.pack4cost;
                    break;
                case "bundle_1":
                    item_was = 5;
                    value_off_cost_to_metrics = 172;
                    itemCost = GameControll.instance.pack5cost;
                    break;
                case "bundle_2":
                    item_was = 6;
                    value_off_cost_to_metrics = 343;
                    itemCost = GameControll.instance.pack6cost;
                    break;
                case "bundle_3":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack7cost;
                    break;
                case "bundle_4":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack8cost;
                    break;
                case "coins_1":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack9cost;
                    break;
                case "coins_2":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack10cost;
                    break;
                case "coins_3":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack11cost;
                    break;
                case "coins_4":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack12cost;
                    break;
                case "coins_5":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack13cost;
                    break;
                case "coins_6":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack14cost;
                    break;
                case "coins_7":
                    item_was = 7;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack15cost;
                    break;
                case "ruleta_espe":
                    item_was = 8;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack16cost;
                    break;
                case "dlc_pack":
                    item_was = 9;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack17cost;
                    break;
                case "time_offer":
                    item_was = 10;
                    value_off_cost_to_metrics = 858;
                    itemCost = GameControll.instance.pack18cost;
                    break;
            }

            // Reports the metrics value, the index and the highest level reached from SqlQuery.
            GameControll.instance.GA_moneyPurchase(value_off_cost_to_metrics, item_was, SqlQuery.getMaxLevel());
            // Reports the price stored at initialization, together with the single currency code
            // taken from coins_1.
            GameControll.instance.fiksuCost(itemCost, item_was, GameControll.instance.coin);

            // Parses the receipt so its purchase data and signature can go to the validation and
            // cost calls below.
            var googlePurchaseData = new GooglePurchaseData(e.purchasedProduct.receipt);
            string G_publicKey_1 = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

            string key = G_publicKey_1;
            // The price is sent as text made from the decimal localizedPrice, and the currency
            // comes from this product's own metadata, not the stored coin code.
            AppsFlyer.validateReceipt(key, googlePurchaseData.inAppPurchaseData, googlePurchaseData.inAppDataSignature, "" + e.purchasedProduct.metadata.localizedPrice, e.purchasedProduct.metadata.isoCurrencyCode, null);
            GameControll.instance.appLovinCost("" + e.purchasedProduct.metadata.localizedPrice, e.purchasedProduct.metadata.isoCurrencyCode, "", googlePurchaseData.inAppPurchaseData, googlePurchaseData.inAppDataSignature);

            // Closes the tab canvas through its ChangeOrder component when one is assigned.
            if (canvasTab != null)
            {
                canvasTab.GetComponent<ChangeOrder>().closeWindow();
            }

            // The header coin counter is updated only when a CoinsTxt object exists. The store's
            // own counter below is always updated.
            if (GameObject.FindGameObjectWithTag("CoinsTxt") != null)
            {
                coins = GameObject.FindGameObjectWithTag("CoinsTxt").GetComponent<Text>();
                coins.GetComponent<GetCoins>().addCoins(cant);
            }
            coinsStore.GetComponent<GetCoins>().addCoins(cant);
            // Runs last, so a bought promo is hidden and its flag cleared only after everything
            // else has been granted.
            disableItem(item);
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Waits half a second once and then ends. Neither parameter is read inside.
    /// </summary>
    IEnumerator waitAsecond(string item, PurchaseEventArgs e)
    {
        yield return new WaitForSeconds(.5f);

    }

    /// <summary>
    /// Clears the PlayerPrefs flag for a bought promo and hides its object. Other ids change
    /// nothing here but still go through the check below.
    /// </summary>
    public void disableItem(string item)
    {
        switch (item)
        {
            case "promo_1":
                PlayerPrefs.SetInt("promo1", 0);
                promo1.SetActive(false);
                break;

            case "promo_2":
                PlayerPrefs.SetInt("promo2", 0);
                promo2.SetActive(false);
                break;

            case "promo_3":
                PlayerPrefs.SetInt("promo3", 0);
                promo3.SetActive(false);
                break;

            case "promo_4":
                PlayerPrefs.SetInt("promo4", 0);
                promo4.SetActive(false);
                break;

            default:
                break;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a promo flag that was never saved
        // counts as used up. Once all four are 0, the general promo flag is set to 0.
        if (PlayerPrefs.GetInt("promo1") == 0 &&
            PlayerPrefs.GetInt("promo2") == 0 &&
            PlayerPrefs.GetInt("promo3") == 0 &&
            PlayerPrefs.GetInt("promo4") == 0)
        {
            PlayerPrefs.SetInt("promo",0);
        }
    }

    /// <summary>
    /// Adds power-ups to the saved counts. Most ids add the same amount to all eight counters: 6,
    /// 12 or 17 for promos 2 to 4, and 1, 3, 8 or 17 for bundles 1 to 4. promo_1 adds 1 to the five
    /// PowerUp keys and 2 to the three Number keys. Any other id adds nothing.
    /// </summary>
    public void giveItems(string item)
    {
        switch (item)
        {
            case "promo_1":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 1);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 1);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 1);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 1);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 1);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 2);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 2);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 2);
                break;

            case "promo_2":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 6);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 6);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 6);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 6);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 6);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 6);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 6);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 6);
                break;

            case "promo_3":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 12);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 12);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 12);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 12);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 12);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 12);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 12);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 12);
                break;

            case "promo_4":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 17);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 17);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 17);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 17);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 17);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 17);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 17);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 17);
                break;

            case "bundle_1":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 1);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 1);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 1);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 1);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 1);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 1);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 1);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 1);
                break;

            case "bundle_2":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 3);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 3);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 3);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 3);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 3);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 3);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 3);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 3);
                break;

            case "bundle_3":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 8);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 8);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 8);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 8);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 8);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 8);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 8);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 8);
                break;

            case "bundle_4":
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 17);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 17);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 17);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 17);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 17);
                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 17);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 17);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 17);
                break;
        }
    }

    /// <summary>
    /// Grants unlimited lives for the given time when the LifesDirector timer has fewer seconds
    /// left than that. It sets Lifes to 4 and marks BugReward as claimed. If the timer is already
    /// longer, nothing is written.
    /// </summary>
    public void unilimitedFreeHours(int time)
    {
        GameObject lifesDirector = GameObject.Find("LifesDirector");
        if (lifesDirector.GetComponent<TakeTime>().getActualSeconds() < time)
        {
            PlayerPrefs.SetInt("Unlimited", 1);
            if (Lives != null)
            {
                Lives.SetActive(false);
            }
            if (unlimitedLives != null)
            {
                unlimitedLives.SetActive(true);
            }
            PlayerPrefs.SetInt("Lifes", 4);
            PlayerPrefs.SetString("BugReward", "claimed");
            lifesDirector.GetComponent<TakeTime>().UnlimitedLivesActive(time);
        }
    }
}
