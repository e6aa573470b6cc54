using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class GiftsManager : MonoBehaviour {

    //Declaración de variables

    //Paquete con la información de cada premio 
    //Previo a la ruleta
    public struct Gift // structure
    {
        public int icon; //Indice del Icono del premio
        public int quantity; // Cantidad de pre
        public string desText;// Texto que se escribe en la interfaz
        public TypeOfPresent type; // Indica el tipo de premio
        public int boxIndex; // Lugar donde sale el premio en la interfaz de entrega de premios
        public bool isItInfinite; // Si el premio es INF o no
        public int CoinIndex; // En caso de tratarse de oro se le indica el indice del icono de oro


        public Gift(int icon, int quantity, string desText, TypeOfPresent type, int boxIndex, bool isItInfinite, int CoinIndex)  // constructor
        {
            this.icon = icon;
            this.quantity = quantity;
            this.type = type;
            this.desText = desText;
            this.boxIndex = boxIndex;
            this.isItInfinite = isItInfinite;
            this.CoinIndex = CoinIndex;
        }
    }
    //Indica los tipos de premios
    public enum TypeOfPresent
    {
        Varita,
        Avion,
        Taladro,
        TNT,
        Unicornio,
        FlechasBombas,
        CincoMovimientos,
        Escudo,
        Monedas,
        VidasInfinitas,
        RuComboOne,
        RuComboTwo,
        RuComboThree,
        RuComboFour,
        RuComboFive,
        RuComboSix,
        RuComboSevent,
        RuComboEigth,
        none

    }

    //Referencia accesible GiftsManager
    static GiftsManager giftsManager;

    public static GiftsManager Instance
    {
        get
        {
            return giftsManager;
        }
        set
        {
            giftsManager = value;
        }
    }

    //Objeto asociado Premios
    [Header("Reward Object")]
    public GameObject rewardObject;


    //Controlador del recompensas
    [Header("Reward Controller")]
    public VFXPickupManager rewardPickUp;

    //Controlador de ventanas
    [Header("window Controller")]
    public ManagerWindow_v2 wManager;

    //Texto de monedas
    public Text coinsText;

    //Objeto Director de vidas
    GameObject LivesDirector;

    //Texto de bumbas
    public Text BombCounter;

    //Texto de flechas
    public Text ArrowCounter;

    //Texto de cajas
    public Text BoxConter;

    //Valor que indica el tipo de premio que se ha ganado
    [HideInInspector]
    public int GiftIndexType;

    //Comprueba si ya se han recibido los regalos de Mapa
    [HideInInspector]
    public bool DidUserAlreadyClaimedMapGift;

    //Comprueba si la ventana es para ir a la siguiente ventana
    [HideInInspector]
    public bool TimeForNextWindow;

    //Comprueba si ya se ha recibido premios de ganarse al pase de temporada
    [HideInInspector]
    public bool DidUserAlreadyClaimed;

    //Comprueba si ya se ha recibido premios de ganarse la ruleta
    // de los puestos del Concurso
    [HideInInspector]
    public bool DidUserAlreadyClaimedContest;

    //Comprueba si corresponde el reinicio del Concurso
    [HideInInspector]
    public bool isItContestReset;

    //Lista con todos los regalos
    [HideInInspector]
    public List<Gift> GivenGifts;

    //Ventana de falta de conexión a internet
    [SerializeField]
    WindowAnimation noConnectionWin;

    //Almacena las monedas que se tiene que dar al sumarlo con lo que se tenía
    int NumberOfGivenCoins;

    //Estructura de la ruleta normal
    public struct GiftProbability
    {
        public TypeOfPresent type;  //tipo de premio
        public float probability; // porbabilidad de que salga el regalo
        public int quantity; // cantidad de premios que ofrece
        public string desTex; // Decripción del regalo
        public int coinIndex; // indica el icono de la interfaz para el oro


        public GiftProbability(TypeOfPresent type, float probability, int quantity, string desTex, int coinIndex)  // constructor
        {
            this.type = type;
            this.probability = probability;
            this.quantity = quantity;
            this.desTex = desTex;
            this.coinIndex = coinIndex;
        }
    }

    //Creación del Array con la estructura de la la ruleta normal
    GiftProbability[] RuletaGifts = new GiftProbability[8];
    
    //Estructura con los valores de la ruleta premium
    public struct GiftProbabilityPremium
    {
        public TypeOfPresent type; // tipo de premio
        public TypeOfPresent FirstPrize; // tipo de premio uno
        public TypeOfPresent SecondPrize; // tipo de premio dos
        public int FirstPrizequantity; // Cantidad premio uno
        public int SecondPrizequantity; // Cantidad premio dos
        public float probability; // Probabilidad de que se saque este premio
        public string desTex1; // Descripción de premio uno
        public int coinIndex1; // Indice de icono de oro
        public string desTex2; // Desiptión de premio dos
        public int coinIndex2; // Indice de icono de oro


        public GiftProbabilityPremium(TypeOfPresent type, TypeOfPresent FirstPrize, TypeOfPresent SecondPrize, int FirstPrizequantity, int SecondPrizequantity, float probability, string desTex1, int coinIndex1, string desTex2, int coinIndex2)  // constructor
        {
            this.type = type;
            this.FirstPrize = FirstPrize;
            this.SecondPrize = SecondPrize;
            this.FirstPrizequantity = FirstPrizequantity;
            this.SecondPrizequantity = SecondPrizequantity;
            this.probability = probability;
            this.desTex1 = desTex1;
            this.coinIndex1 = coinIndex1;
            this.desTex2 = desTex2;
            this.coinIndex2 = coinIndex2;
        }


    }

    //Creación del Array con la estructura de la la ruleta premium
    GiftProbabilityPremium[] PremiumRuletaGifts = new GiftProbabilityPremium[8];

    //Array con los premios posibles en la ruleta normal
    TypeOfPresent[] PremiosRuleta = new TypeOfPresent[] {TypeOfPresent.Monedas,TypeOfPresent.FlechasBombas, TypeOfPresent.CincoMovimientos,
        TypeOfPresent.Escudo,TypeOfPresent.Varita,TypeOfPresent.Avion,TypeOfPresent.Taladro,TypeOfPresent.VidasInfinitas  };

    //Array con los numeros de premios posibles en la ruleta normal
    int[] CantidadRuleta = new int[] { 10, 28800, 28800, 28800, 28800, 28800, 28800, 3600 };

    //Array con las probabilidades para cada premio de la ruleta normal
    float[] ProbabilidadRegalo = new float[] { 0.1625f, 0.1625f, 0.1625f, 0.0625f, 0.1625f, 0.0625f, 0.0625f,0.1625f };

    //Array con los textos de cada premio de la ruleta normal
    string[] DesTextNormalRoulete = new string[] { "10", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x60 min" };

    //Indexador de monedas para la ruleta normal
    int[] coinsNormalRoullete = new int[] { 2, 0, 0, 0, 0,0,0,0 };

    //Array con los premios posibles en la ruleta Premium
    TypeOfPresent[] PremiumPremiosRuleta = new TypeOfPresent[] {  TypeOfPresent.RuComboOne, TypeOfPresent.RuComboTwo,
        TypeOfPresent.RuComboThree, TypeOfPresent.RuComboFour, TypeOfPresent.RuComboFive, TypeOfPresent.RuComboSix,
        TypeOfPresent.RuComboSevent, TypeOfPresent.RuComboEigth };

    //Array con los premios Primero posibles en la ruleta Premium
    TypeOfPresent[] PremiumFirstPrice = new TypeOfPresent[] { TypeOfPresent.Monedas, TypeOfPresent.Monedas, TypeOfPresent.Monedas,
        TypeOfPresent.FlechasBombas, TypeOfPresent.Monedas, TypeOfPresent.Avion, TypeOfPresent.TNT,TypeOfPresent.Monedas };

    //Array con los premios Segundo posibles en la ruleta Premium
    TypeOfPresent[] PremiumSecontPrice = new TypeOfPresent[] { TypeOfPresent.TNT, TypeOfPresent.Unicornio, TypeOfPresent.Varita,
        TypeOfPresent.CincoMovimientos, TypeOfPresent.Monedas, TypeOfPresent.Taladro, TypeOfPresent.Unicornio,TypeOfPresent.Avion };

    //Array con las cantidades de cada premio Primero posible en la ruleta Premium
    int[] PremiumCantidadPrimero = new int[] { 20,10, 15, 2, 55, 1, 1,25};

    //Array con las cantidades de cada premio Segundo posible en la ruleta Premium
    int[] PremiumCantidadSegundo = new int[] { 1, 1, 2, 1, 0, 1, 1, 1 };

    //Array con las probabilidades para cada premio de la ruleta Premium
    float[] PremiumProbabilidadRegalo = new float[] { 0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.125f };

    //Array con los textos para el Primer premio de la ruleta Premium
    string[] FirtsDesTextPremiumRoulete = new string[] { "20", "10", "15", "x2", "55", "x1", "x1", "25" };

    //Array con los textos para el Segundo premio de la ruleta Premium
    string[] SecondDesTextPremiumRoulete = new string[] {"x1",  "x1", "x2", "x1", "", "x1", "x1", "x1"};

    //Indexador de monedas para el primero de la ruleta Premium
    int[] coinsPremiumRoullete = new int[] { 4, 2, 3, 0, 5, 0, 0, 4 };

    //Indexador de monedas para el segundo de la ruleta Premium
    int[] SecondcoinsPremiumRoullete = new int[] { 0, 0, 0, 0,0, 0, 0,0 };

    //Número de premios Logros.
    int AchiNumberOfPrizes = 10;

    //Número de PowerUps que se pueden ganar en Logros
    int AchiNumberOfPowerUps = 10;

    //Array de regalos de Logros
    Gift[] Avhievmenetsgifts = new Gift[10];

    //Array con los tipos de premios Logros
    TypeOfPresent[] AchiPresentTypes = new TypeOfPresent[]{ TypeOfPresent.VidasInfinitas, TypeOfPresent.Monedas,TypeOfPresent.Varita,
        TypeOfPresent.Escudo,TypeOfPresent.CincoMovimientos,TypeOfPresent.Avion,TypeOfPresent.TNT,TypeOfPresent.Taladro,
        TypeOfPresent.FlechasBombas,TypeOfPresent.Unicornio};

    //Array con la cantidad de regalo por cada regalo de Logros
    int[] AchiPrizesQuantity = new int[] { 900, 10, 1, 1, 1, 1, 1, 1, 1, 1 };

    //Array con la descripción de cada premio de Logros
    string[] AchiPrizesQuantityText = new string[] { "x15 min", "10", "x1", "x1", "x1", "x1", "x1", "x1", "x1", "x1" };

    //Array de la ruleta con los indexadores de monedas
    int[] AchiCoinsIndexes = new int[] { 0, 2, 0, 0, 0, 0, 0, 0, 0, 0 };

    //Array de regalos del Jarron
    Gift[] Jargifts = new Gift[9];

    //Array con los tipos de regalos del Jarron
    TypeOfPresent[] JarPresentTypes = new TypeOfPresent[] {  TypeOfPresent.VidasInfinitas, TypeOfPresent.Varita, TypeOfPresent.Taladro,
        TypeOfPresent.CincoMovimientos, TypeOfPresent.Escudo, TypeOfPresent.FlechasBombas, TypeOfPresent.Avion, TypeOfPresent.TNT,TypeOfPresent.Monedas};

    //Array con la cantidad de regalo por cada regalo del Jarron
    int[] JarPrizesQuantity = new int[] { 900,1, 1, 1, 1, 1, 1, 1,5 };

    //Array con la descripción de cada premio del Jarron
    string[] JarPrizesQuantityText = new string[] { "x15 min", "x1", "x1", "x1", "x1", "x1", "x1", "x1" ,"5"};

    //Array de la ruleta con los indexadores de monedas
    int[] JarCoinsIndexes = new int[] { 0, 0, 0, 0,0, 0, 0, 0,2 };

    //Número de premios Jarron.
    int JarNumberOfPrizes = 9;

    //Array de regalos del Concurso
    Gift[] Contestgifts = new Gift[19];

    //Array con los tipos de regalos del Concurso
    TypeOfPresent[] ContestPresentTypes = new TypeOfPresent[] { TypeOfPresent.Avion, TypeOfPresent.Varita, TypeOfPresent.Monedas,
        TypeOfPresent.Taladro, TypeOfPresent.Avion, TypeOfPresent.Monedas,TypeOfPresent.TNT,TypeOfPresent.Taladro,
        TypeOfPresent.Avion, TypeOfPresent.Monedas,TypeOfPresent.TNT, TypeOfPresent.Taladro, TypeOfPresent.Avion,
        TypeOfPresent.Monedas,TypeOfPresent.Unicornio,TypeOfPresent.TNT,TypeOfPresent.Taladro,TypeOfPresent.Avion, TypeOfPresent.Monedas};

    //Array con la cantidad de regalo por cada regalo del Concurso
    int[] ContestPrizesQuantity = new int[] {1, 1, 25,1,1,50,1,1,1,220,1,1,1,250,1,1,1,1,275};

    //Array con la descripción de cada premio del Concurso
    string[] ContestPrizesQuantityText = new string[] {"x1", "x1", "25", "x1", "x1","50","x1","x1","x1","220","x1","x1",
        "x1","250","x1","x1","x1","x1","275"};

    //Array de la ruleta con los indexadores de monedas
    int[] ContestCoinsIndexes = new int[] { 0, 0, 2, 0, 0,2,0,0, 0, 3,0,0,0,4,0,0, 0,0,5 };

    //Número de premios Concurso.
    int ContestNumberOfPrizes = 19;

    //Numero mínimo que consigue ser de reparto para el Ranking del Concurso
    int ContestPlayerMinimumPlacement = 20;

    //Número aleatorio obtenido entre los power Ups del array de logros
    int tmpRandomGift;

    //Número de veces que se ha abierto la ruleta
    int timesOpen;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }


    }

    void Start()
    {
        //Coje la referencia del Director de vidas
        if (GameObject.FindGameObjectWithTag("LifesDirector") != null)
        {

            LivesDirector = GameObject.FindGameObjectWithTag("LifesDirector");
        }


    }

    //Entrega y actualiza el premio que le corresponde
    public void GivePresent(TypeOfPresent type, int quantity)
    {
        int typeIndex=0;
        switch (type)
        {
            case TypeOfPresent.FlechasBombas:
                GiveFlechasBombas(quantity);
                typeIndex = 1;               
                break;
            case TypeOfPresent.CincoMovimientos:
                GiveCincoMovimeintos(quantity);
                typeIndex = 2;
                break;
            case TypeOfPresent.Escudo:
                GiveEscudo(quantity);
                typeIndex = 3;
                break;
            case TypeOfPresent.Avion:
                GiveAvion(quantity);
                typeIndex = 4;
                break;
            case TypeOfPresent.Taladro:
                GiveTaladro(quantity);
                typeIndex = 5;
                break;
            case TypeOfPresent.Varita:
                GiveSecadora(quantity);
                typeIndex = 6;
                break;
            case TypeOfPresent.TNT:
                GiveTnt(quantity);
                typeIndex = 7;
                break;
            case TypeOfPresent.Unicornio:
                GiveUnicornio(quantity);
                typeIndex = 8;
                break;
            case TypeOfPresent.Monedas:
                GiveCoins(quantity);
                typeIndex = 9;
                break;
            case TypeOfPresent.VidasInfinitas:
                GiveInfiniteLives(quantity);
                typeIndex = 10;
                break;
        }
        GameControll.instance.GA_roulette(true, typeIndex);

    }

    //Entrega una cantidad de flechas bomba
    void GiveFlechasBombas(int quantity)
    {
        PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + quantity);
        if (ArrowCounter != null)
        {
            ArrowCounter.text = "" + PlayerPrefs.GetInt("NumberArrowPowers");
        }

    }

    //Entrega una cantida de cinco movimientos
    void GiveCincoMovimeintos(int quantity)
    {
        PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + quantity);
        if (BombCounter != null)
        {
            BombCounter.text = "" + PlayerPrefs.GetInt("NumberBombsPowers");
        }
    }


    //Entrega una cantidad de escudos
    void GiveEscudo(int quantity)
    {
        PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + quantity);
        if (BoxConter != null)
        {
            BoxConter.text = "" + PlayerPrefs.GetInt("NumberBoxesPowers");
        }

    }

    //Entrega una cantidad de aviones
    void GiveAvion(int quantity)
    {
        PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + quantity);
    }

    //Entrega una cantidad de taladros
    void GiveTaladro(int quantity)
    {
        PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + quantity);
    }

    //Entrega una cantidad de varitas
    void GiveSecadora(int quantity)
    {
        PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + quantity);
    }

    //Entrega una cantidad de TNT
    void GiveTnt(int quantity)
    {
        PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + quantity);
    }

    //Entrega una cantidad de Unicornio
    void GiveUnicornio(int quantity)
    {
        PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + quantity);
    }



    //Entrega una cantidad de monedas
    void GiveCoins(int NumberOfCoins)
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + NumberOfCoins);
        NumberOfGivenCoins = NumberOfCoins;

    }

    //Entrega una cantidad de vidas infinitas
    void GiveInfiniteLives(int time)
    {
        LivesDirector.GetComponent<TakeTime>().UnlimitedLivesActive(time);
    }


    //Entrega regalos sin limites de tiempo
    public void GiveUnlimitedPower(TypeOfPresent type, int segundos)
    {
        int typeIndex=0;
        switch (type)
        {
            case TypeOfPresent.FlechasBombas:
                ItemsByTime.registerTimeForItem("NumberArrowPowers", segundos);
                typeIndex = 11;
                break;
            case TypeOfPresent.CincoMovimientos:
                ItemsByTime.registerTimeForItem("NumberBombsPowers", segundos);
                typeIndex = 12;
                break;
            case TypeOfPresent.Escudo:
                ItemsByTime.registerTimeForItem("NumberBoxesPowers", segundos);
                typeIndex = 13;
                break;
            case TypeOfPresent.Avion:
                ItemsByTime.registerTimeForItem("RowPowerUp", segundos);
                typeIndex = 14;
                break;
            case TypeOfPresent.Taladro:
                ItemsByTime.registerTimeForItem("ColPowerUp", segundos);
                typeIndex = 15;
                break;
            case TypeOfPresent.Varita:
                ItemsByTime.registerTimeForItem("BlockPowerUp", segundos);
                typeIndex = 16;
                break;
            case TypeOfPresent.TNT:
                ItemsByTime.registerTimeForItem("AreaPowerUp", segundos);
                typeIndex = 17;
                break;
            case TypeOfPresent.Unicornio:
                ItemsByTime.registerTimeForItem("ColorPowerUp", segundos);
                typeIndex = 18;
                break;
            case TypeOfPresent.Monedas:
                GiveCoins(segundos);
                break;
            case TypeOfPresent.VidasInfinitas:
                GiveInfiniteLives(segundos);
                break;
        }

        if(type != TypeOfPresent.Monedas  && type != TypeOfPresent.VidasInfinitas)
        {
            GameControll.instance.GA_roulette(true, typeIndex);
        }


    }

    //crea los premios de la ruleta
    void createRouletePrize()
    {
        int tmpRuletaES = PlayerPrefs.GetInt("RuletaES");

        if (tmpRuletaES == 0) // Normal
        {
            for (int i = 0; i < RuletaGifts.Length; i++)
            {
                GiftProbability tmpRuleta = new GiftProbability(PremiosRuleta[i], ProbabilidadRegalo[i],
                CantidadRuleta[i], DesTextNormalRoulete[i], coinsNormalRoullete[i]);

                RuletaGifts[i] = tmpRuleta;

            }
        }
        else //Premium
        {

            for (int i = 0; i < PremiumRuletaGifts.Length; i++)
            {
                GiftProbabilityPremium tmpPremiumRuleta = new GiftProbabilityPremium(PremiumPremiosRuleta[i],
                PremiumFirstPrice[i], PremiumSecontPrice[i]
                , PremiumCantidadPrimero[i],
                PremiumCantidadSegundo[i], PremiumProbabilidadRegalo[i], FirtsDesTextPremiumRoulete[i],coinsPremiumRoullete[i],
                SecondDesTextPremiumRoulete[i],SecondcoinsPremiumRoullete[i]);

                PremiumRuletaGifts[i] = tmpPremiumRuleta;

            }
        }
    }

    public TypeOfPresent RouletteGift(out int index)
    {
        timesOpen = PlayerPrefs.GetInt("TimesOpenRolete");
        int tmpRuletaES = PlayerPrefs.GetInt("RuletaES");

        createRouletePrize();


        float f = UnityEngine.Random.value; //a random value between 0 and 1.
        float probabilisticBound = 0f;

        if (tmpRuletaES == 0) //Ruleta Normal
        {
            if (timesOpen > 1)
            {
                for (int i = 0; i < RuletaGifts.Length; i++)
                {
                    probabilisticBound += RuletaGifts[i].probability;
                    if (f <= probabilisticBound)
                    {
                        index = i;
                        return RuletaGifts[i].type;
                    }

                }

                index = 4;
                return TypeOfPresent.Varita;
            }
            else
            {

                PlayerPrefs.SetInt("TimesOpenRolete", timesOpen + 1);
                index = 0;
                return TypeOfPresent.Monedas;

            }

        }

        else // Ruleta Premium

        {
            for (int i = 0; i < PremiumRuletaGifts.Length; i++)
            {
                probabilisticBound += PremiumRuletaGifts[i].probability;
                if (f <= probabilisticBound)
                {
                    index = i;
                    return PremiumRuletaGifts[i].type;
                }

            }

            index = 6;
            return TypeOfPresent.RuComboSevent;

        }


    }

    //Entrega regalos de los premios de la ruleta
    public void GivePresent(int index)
    {

        rewardObject.SetActive(true);
        rewardPickUp.ActivateBetterRewards();

        List<Gift> list = new List<Gift>();
       


        int tmpRuletaES = PlayerPrefs.GetInt("RuletaES");
        if (tmpRuletaES == 0) // Normal
        {

            Gift tmpGift = new Gift(1, RuletaGifts[index].quantity, RuletaGifts[index].desTex,
            RuletaGifts[index].type, 1, true, RuletaGifts[index].coinIndex);
            
            list.Add(tmpGift);
        }
        else //Premium
        {
            if (PremiumRuletaGifts[index].FirstPrizequantity != 0)
            {
                Gift tmpGift1 = new Gift(1, PremiumRuletaGifts[index].FirstPrizequantity,
                PremiumRuletaGifts[index].desTex1, PremiumRuletaGifts[index].FirstPrize, 1, true,
                PremiumRuletaGifts[index].coinIndex1);

                list.Add(tmpGift1);
            }


            if (PremiumRuletaGifts[index].SecondPrizequantity != 0)
            {
                Gift tmpGift2 = new Gift(1, PremiumRuletaGifts[index].SecondPrizequantity
                , PremiumRuletaGifts[index].desTex2, PremiumRuletaGifts[index].SecondPrize, 1, true
                , PremiumRuletaGifts[index].coinIndex2);

                list.Add(tmpGift2);
            }

        }


        GivenGifts = list;
        rewardPickUp.ClaimGifts(list);
        giveRoulletteGifts(index);


        GiftIndexType = 4;

    }

    //Entrega los premios de la ruleta
    void giveRoulletteGifts(int inex)
    {
        int tmpRuletaES = PlayerPrefs.GetInt("RuletaES");
        if (tmpRuletaES == 0) // Normal
        {
            GiveUnlimitedPower(RuletaGifts[inex].type, RuletaGifts[inex].quantity);
        }
        else //Premium
        {
            GivePresent(PremiumRuletaGifts[inex].FirstPrize, PremiumRuletaGifts[inex].FirstPrizequantity);

            GivePresent(PremiumRuletaGifts[inex].SecondPrize, PremiumRuletaGifts[inex].SecondPrizequantity);

        }

    }

    //Entrega regalos de logros
    public void GiveAchievementGift()
    {

        CreateAchievemntsGifts();
        List<Gift> list = new List<Gift>();
        list.Add(Avhievmenetsgifts[0]);
        list.Add(Avhievmenetsgifts[1]);

        //Se empieza en el 2 para saltar las vidas infinitas y las monedas
        tmpRandomGift = UnityEngine.Random.Range(2, AchiNumberOfPowerUps);

        list.Add(Avhievmenetsgifts[tmpRandomGift]);
        rewardObject.SetActive(true);
        rewardPickUp.ActivateBetterRewards();
        GivenGifts = list;
        GiveAchievementPresent();
        rewardPickUp.ClaimGifts(list);

        GiftIndexType = 3;

    }


    //Entrega el premio de Logros
    void GiveAchievementPresent()
    {
        GivePresent(Avhievmenetsgifts[0].type, Avhievmenetsgifts[0].quantity);
        GivePresent(Avhievmenetsgifts[1].type, Avhievmenetsgifts[1].quantity);
        GivePresent(Avhievmenetsgifts[tmpRandomGift].type, Avhievmenetsgifts[tmpRandomGift].quantity);
    }

    //Crear premios de logros
    void CreateAchievemntsGifts()
    {
        for (int i = 0; i < AchiNumberOfPrizes; i++)
        {
            Gift tmpGift = new Gift(1, AchiPrizesQuantity[i], AchiPrizesQuantityText[i], AchiPresentTypes[i], 1, false,
            AchiCoinsIndexes[i]);

            Avhievmenetsgifts[i] = tmpGift;

        }

    }

    //Entrega regalo del Tarro
    public void GiveJarGifts(int firtsFiveGiftsIndex, bool finishFirstRound)
    {

        CreateJarGifts();

        List<Gift> list = new List<Gift>();

        if(!finishFirstRound) //primero
        {
            GivePresent(Jargifts[firtsFiveGiftsIndex].type, Jargifts[firtsFiveGiftsIndex].quantity);
            GivePresent(Jargifts[8].type, Jargifts[8].quantity);
            list.Add(Jargifts[firtsFiveGiftsIndex]);
            list.Add(Jargifts[8]);

        }
        else // Segundo round
        {
            int RamdomGift = UnityEngine.Random.Range(0, 7); // genera del 0 al 6
            GivePresent(Jargifts[RamdomGift].type, Jargifts[RamdomGift].quantity);
            GivePresent(Jargifts[8].type, Jargifts[8].quantity);
            list.Add(Jargifts[8]);
            list.Add(Jargifts[RamdomGift]);

        }


        rewardObject.SetActive(true);
        rewardPickUp.ActivateBetterRewards();
        GivenGifts = list;
        rewardPickUp.ClaimGifts(list);

        GiftIndexType = 1;

    }

    //Crear premios del Tarro
    void CreateJarGifts()
    {
        for (int i = 0; i < JarNumberOfPrizes; i++)
        {
            Gift tmpGift = new Gift(1, JarPrizesQuantity[i], JarPrizesQuantityText[i], JarPresentTypes[i], 1, false,
            JarCoinsIndexes[i]);

            Jargifts[i] = tmpGift;
        }
    
    }

    //Entrega regalos en función del puesto del concurso
    public void GiveContestGifts(int playerPlace)
    {

        CreateContestGifts();
        List<Gift> list = new List<Gift>();


        if (playerPlace < ContestPlayerMinimumPlacement)
        {

            if (playerPlace == 0)
            {
                GivePresent(Contestgifts[14].type, Contestgifts[14].quantity);
                list.Add(Contestgifts[14]);
                GivePresent(Contestgifts[15].type, Contestgifts[15].quantity);
                list.Add(Contestgifts[15]);
                GivePresent(Contestgifts[16].type, Contestgifts[16].quantity);
                list.Add(Contestgifts[16]);
                GivePresent(Contestgifts[17].type, Contestgifts[17].quantity);
                list.Add(Contestgifts[17]);
                GivePresent(Contestgifts[18].type, Contestgifts[18].quantity);
                list.Add(Contestgifts[18]);
            }
            else if (playerPlace == 1)
            {
                GivePresent(Contestgifts[10].type, Contestgifts[10].quantity);
                list.Add(Contestgifts[10]);
                GivePresent(Contestgifts[11].type, Contestgifts[11].quantity);
                list.Add(Contestgifts[11]);
                GivePresent(Contestgifts[12].type, Contestgifts[12].quantity);
                list.Add(Contestgifts[12]);
                GivePresent(Contestgifts[13].type, Contestgifts[13].quantity);
                list.Add(Contestgifts[13]);
            }
            else if (playerPlace == 2)
            {
                GivePresent(Contestgifts[6].type, Contestgifts[6].quantity);
                list.Add(Contestgifts[6]);
                GivePresent(Contestgifts[7].type, Contestgifts[7].quantity);
                list.Add(Contestgifts[7]);
                GivePresent(Contestgifts[8].type, Contestgifts[8].quantity);
                list.Add(Contestgifts[8]);
                GivePresent(Contestgifts[9].type, Contestgifts[9].quantity);
                list.Add(Contestgifts[9]);
            }
            else if (playerPlace > 2 && playerPlace <= 9)
            {
                GivePresent(Contestgifts[3].type, Contestgifts[3].quantity);
                GivePresent(Contestgifts[4].type, Contestgifts[4].quantity);
                GivePresent(Contestgifts[5].type, Contestgifts[5].quantity);
                list.Add(Contestgifts[3]);
                list.Add(Contestgifts[4]);
                list.Add(Contestgifts[5]);


            }
            else if (playerPlace > 9)
            {
                GivePresent(Contestgifts[0].type, Contestgifts[0].quantity);
                GivePresent(Contestgifts[1].type, Contestgifts[1].quantity);
                GivePresent(Contestgifts[2].type, Contestgifts[2].quantity);
                list.Add(Contestgifts[1]);
                list.Add(Contestgifts[0]);
                list.Add(Contestgifts[2]);
            }
            rewardObject.SetActive(true);
            rewardPickUp.ActivateBetterRewards();
            GivenGifts = list;
            rewardPickUp.ClaimGifts(list);

            GiftIndexType = 2;
        }
    }

    //Crear premios del Concurso
    void CreateContestGifts()
    {
        for (int i = 0; i < ContestNumberOfPrizes; i++)
        {
            Gift tmpGift = new Gift(1, ContestPrizesQuantity[i], ContestPrizesQuantityText[i], ContestPresentTypes[i], 1, false,
            ContestCoinsIndexes[i]);

            Contestgifts[i] = tmpGift;
        }

    }

    //dar al botón del entregar regalos
    public void ClaimYourGift()
    {

        rewardPickUp.PutAway();
        StartCoroutine(CloseRewardObject());

    }

    //Cierro la escena roja de entrega de premios
    IEnumerator CloseRewardObject()
    {
     
        yield return new WaitForSeconds(1.5f);
        rewardObject.SetActive(false);

        //Añadimos las monedas que correspondan
        if (NumberOfGivenCoins != 0)
        {
            addCoins(NumberOfGivenCoins);
            NumberOfGivenCoins = 0;
        }
        TimeForNextWindow = true;
        DidUserAlreadyClaimedMapGift = true;
        DidUserAlreadyClaimed = true;
        DidUserAlreadyClaimedContest = true;

    }

    //esperamos a que se cierre la ventana actual y aparezca la siguiente
    public IEnumerator waitForTheNextWindow()
    {
        TimeForNextWindow = false;
        while (! TimeForNextWindow)
        {
            yield return null;
        }

        if (wManager != null)
        {
            wManager.getWindowToShow();

        }
        TimeForNextWindow = false;

    }

    //Ejecuta el anuncio para incrementar el premio
    public void ShowAd()
    {
        // Comprobamos si tenemos conexión a internet
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Comprobamos si hay disponible algún vídeo
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                // Mostramos el vídeo con recompensa
                // Primero, pausamos el audio de juego
                GameControll.instance.pauseAudioOnVideo();
                // Luego nos suscribimos al evento del ADS indicando que salió bien, y otro si el video falla, y mostramos el vídeo
                IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
                IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
                IronSource.Agent.showRewardedVideo();

            }
        }
        else
        {
            noConnectionWin.ShowWindow();
          
        }
    }

    // Se invoca cuando se termina de ver el vídeo satisfactoriamente
    private void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        // Restauramos el volumen del audio de juego
        GameControll.instance.restoreAudioAfterVideo();
        // Nos desuscribimos del evento
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        //Nos desuscribimos si falla
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        //Le damos la recompensa

        sawVideoSucessfully();

    }


    //En caso de que el anuncio falle
    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // Restauramos el volumen del audio de juego
        GameControll.instance.restoreAudioAfterVideo();
        // Nos desuscribimos del evento
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        //Nos desuscribimos si falla
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;



        Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        Debug.Log("Ad Fallo. No hay nuevos turnos 😦 ");

    }

    // Cuando el usuario ve el anuncio exitosamente
    public void sawVideoSucessfully()
    {

        //Cierro el windows de entrega de premios
        rewardObject.SetActive(false);

        GameControll.instance.afView("IMPROVEGIFTS", true);

        int cant = 5;

        //Lista con todos los tipos de los premios obtenidos
        ArrayList list = new ArrayList();

        bool hasMonedas = false;
        bool hasVidasInfinitas = false;
        string coindesTex = "";
        string InfdesTex = "";
        int CoinsIndex = 0;
        int InfIndex = 0;
        int tmpnewDesTex = 0;
        int tmpQuantity = 0;

        //Obtenemos los indices de los premios especiales
        for (int i = 0; i < GivenGifts.Count; i++)
        {
            list.Add(GivenGifts[i].type);

            if (GivenGifts[i].type == TypeOfPresent.Monedas)
            {
                hasMonedas = true;
                CoinsIndex = i;
                coindesTex = GivenGifts[i].desText;
            }

            if (GivenGifts[i].type == TypeOfPresent.VidasInfinitas)
            {
                hasVidasInfinitas = true;

                InfIndex = i;
                InfdesTex = GivenGifts[i].desText;
                tmpQuantity = GivenGifts[i].quantity;
            }
        }



        // Si ha ganado monedas se le suman 5 más
        if (hasMonedas)
        {

            int tmpTextValue = Int32.Parse(coindesTex);
            Gift tmpGiftCoins = GivenGifts[CoinsIndex];
            tmpGiftCoins.desText = "" + (tmpTextValue + cant);
            GivenGifts[CoinsIndex] = tmpGiftCoins;

            GivePresent(TypeOfPresent.Monedas, cant);
        }


        

        //Si ha ganado vidas infinitas se le suman X1 más, solo si el tiempo está activo.
        if (hasVidasInfinitas)
        {


            int tmpTextValue1 = Int32.Parse(InfdesTex.Substring(1,2));
            Gift tmpGiftInf = GivenGifts[InfIndex];
            tmpnewDesTex = tmpTextValue1 + 5;
            tmpGiftInf.desText = "x" + tmpnewDesTex + " min";
            GivenGifts[InfIndex] = tmpGiftInf;
        
           
            GivePresent(TypeOfPresent.VidasInfinitas, tmpQuantity +300);

               
        }




        // Ahora obtendremos un regalo que no tenga el usuario y que no ha recibido nunca
        TypeOfPresent fin = GameControll.instance.returnRandNonAvailableInfinitePOW(list);

        // ahora mostraremos la pantalla de regalos 

        Gift tmpGift = new Gift(0, 0, "0", fin, 0, true, 0);


        if (!hasVidasInfinitas || (hasVidasInfinitas && fin != TypeOfPresent.VidasInfinitas))
        {

            tmpGift = new Gift(0, 28800, "x8 hrs", fin, 0, true, 0);
            GivenGifts.Add(tmpGift);
            GiveUnlimitedPower(fin, tmpGift.quantity);
        }

        if (hasVidasInfinitas && fin == TypeOfPresent.VidasInfinitas)
        {
            Gift tmpGiftInf = GivenGifts[InfIndex];
            int tmpExtraAdd = tmpnewDesTex + cant;
            tmpGiftInf.desText = "x" + tmpExtraAdd + " min";
            GivenGifts[InfIndex] = tmpGiftInf;
            GivePresent(TypeOfPresent.VidasInfinitas, tmpQuantity + 600);

        }



        rewardObject.SetActive(true);
        rewardPickUp.DeactivateBetterRewards();
        rewardPickUp.ClaimGifts(GivenGifts);



    }

    // Hacemos el desgloce en las monedas de la ventana de entrega de premios
    public void addCoins(int cant)
    {
        // guardamos la cantidad total de monedas
        int coinsTotales = PlayerPrefs.GetInt("coins");

        // first number to start counting
        int i = coinsTotales - cant;
        int tmpI = i;

        // call the method with your respective parameters
        StartCoroutine(waitAsecond(tmpI, coinsTotales, cant));

    }

    //Coroutina para la espera en la Entrega de premios
    //La velocidad de la espera es inversa a la cantidad entregada
    //Cuanto mayor sea el premio más rápido aparecen las monedas
    IEnumerator waitAsecond(int i, int coinsTotales, int cant_added)
    {
        float time = 0;
        if (cant_added == 5)
        {
            time = 0.07f;
            i++;
        }
            
        else
        if(cant_added == 10)
        {
            time = 0.06f;
            i++;
        }
           
        else
        if (cant_added == 15)
        {
            time = 0.05f;
            i++;
        }
           
        else
        if (cant_added == 20)
        {
            i += 5;
            time = 0.04f;
        }
           
        else
        if (cant_added == 25)
        {
            time = 0.05f;
            i++;
        }
           
        else
        if (cant_added == 45)
        {
            time = 0.001f;
            i++;
        }
          
        else
        if (cant_added == 120)
        {
            
            time = 0.0000001f;
            i++;
        }
        else
        if(cant_added == 125)
        {
            time = 0.0000001f;
            i++;
        }
        else
        if (cant_added == 130)
        {
            time = 0.0000001f;
            i++;
        }
           
        else
        if (cant_added == 260)
        {
            i += 5;
            time = 0.00000000001f;
        }
           
        else
        if (cant_added == 350)
        {
            i += 5;
            time = 0.0000000000001f;
        }
          
        else
        if (cant_added == 450)
        {
            i += 5;
            time = 0.0000000000001f;
        }
          
        else
        if (cant_added == 500)
        {
            i += 5;
            time = 0.0000000000001f;
        }
          
        else
        if (cant_added == 900)
        {
            i += 10;
            time = 0;
        }
           
        else
        if (cant_added == 1000)
        {
            i += 10;
            time = 0;
        }
           
        else
        if (cant_added == 1250)
        {
            i += 10;
            time = 0;
        }
           
        else
        if (cant_added == 1600)
        {
            i += 20;
            time = 0;
        }
          
        else
        if (cant_added == 1850)
        {
            i += 10;
            time = 0;
        }
          
        else
        if (cant_added == 2000)
        {
            i += 20;
            time = 0;
        }
          
        else
        {
            i += 5;
            time = 0.0000000000001f;
        }
           

        
        yield return new WaitForSeconds(time);
        if (coinsText != null)
        {
            coinsText.text = "" + Mathf.Min(i, coinsTotales);
        }
        if (i < coinsTotales)
        {
            StartCoroutine(waitAsecond(i, coinsTotales, cant_added));
        }
    }
}
