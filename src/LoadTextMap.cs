/*
 * Applies the saved sound setting, then fills each menu label with text from
 * GameControll.instance.dataBase, using getGUI_Text for some keys and getInGameText for others.
 * Everything runs once in Start, so labels never refresh later in the scene. Fields written
 * without a null check must be assigned in every scene that uses this component. If one is empty,
 * Start throws there and every label after it stays unfilled. The guarded fields may be left
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;



public class LoadTextMap : MonoBehaviour
{
    [Header("Normal")]
    public Text jugar;
    public Text comprarvida;
    public Text tiempoVida;
    public Text ajustes;
    public Text nivel;
    public Text objetivos;
    public Text iniciarCon;
    public Text iniciarConEndless;
    public Text videoAdbtn;
    public Text mundosTittle;
    public Text enviarVidas;
    public Text Helptext;
    public Text eventWin;
    public Text jugarEvent;
    public Text ContinuarJugando;
    public Text SalirJuego;
    public Text claimDLC;
    public Text textDLC;
    public Text exitApp;
    public Text storeDclText;
    public Text storeRouletteText;
    public Text ultimoNivel;
    public Text ConnectToFB;
    public Text Escudo;
    public Text movimientosExtra;
    public Text FlechaBomba;
    public Text policy;
    public Text policyTittle;
    public Text btnContinueClaim;
    public Text rateUs;
    public Text jugarReminder;



    // Use this for initialization
    void Start()
    {

        // SoundOff 1 pauses audio and 2 resumes it. An unset key reads as 0 and leaves the
        // listener's pause state untouched.
        if (PlayerPrefs.GetInt("SoundOff") == 1)
        {
            AudioListener.pause = true;
        }
        else
        if (PlayerPrefs.GetInt("SoundOff") == 2)
        {
            AudioListener.pause = false;
        }


        // First unguarded label; from here on a missing reference stops the rest of Start.
        jugar.text = GameControll.instance.dataBase.getGUI_Text("jugar");
        comprarvida.text = GameControll.instance.dataBase.getGUI_Text("comprarvid");
        tiempoVida.text = GameControll.instance.dataBase.getGUI_Text("tiempovida");

        if (ajustes != null)
        {
            ajustes.text = GameControll.instance.dataBase.getGUI_Text("ajustes");

        }
        if(Helptext != null)
        {
            Helptext.text = GameControll.instance.dataBase.getInGameText("help_opt");
        }

        nivel.text = GameControll.instance.dataBase.getGUI_Text("nivel");
        objetivos.text = GameControll.instance.dataBase.getGUI_Text("objetivos");
        // iniciarCon and iniciarConEndless share the "iniciar" key, so both show the same text.
        iniciarCon.text = GameControll.instance.dataBase.getGUI_Text("iniciar");

        if(iniciarConEndless!= null)
        {
            iniciarConEndless.text = GameControll.instance.dataBase.getGUI_Text("iniciar");
        }

        videoAdbtn.text = GameControll.instance.dataBase.getGUI_Text("videoAd");

        // Unity's object truth test, which behaves like the != null checks used elsewhere.
        if (storeDclText)
        {
            storeDclText.text = GameControll.instance.dataBase.getInGameText("DLC_ns");
        }

        if (storeRouletteText)
        {
            storeRouletteText.text = GameControll.instance.dataBase.getInGameText("upgradeWheel");
        }

        if (mundosTittle != null)
        {
            mundosTittle.text = GameControll.instance.dataBase.getGUI_Text("mundos");
        }
        enviarVidas.text = GameControll.instance.dataBase.getGUI_Text("enviarVida");

        if(eventWin != null)
        {
            eventWin.text = GameControll.instance.dataBase.getGUI_Text("eventWin");
        }

        // jugar, jugarEvent and jugarReminder all read the "jugar" key.
        if(jugarEvent != null)
        {
            jugarEvent.text = GameControll.instance.dataBase.getGUI_Text("jugar");
        }

        if(jugarReminder != null)
        {
            jugarReminder.text = GameControll.instance.dataBase.getGUI_Text("jugar");
        }

        if(claimDLC != null)
        {
            claimDLC.text = GameControll.instance.dataBase.getGUI_Text("claimDLC");
        }

        if(textDLC != null)
        {
            textDLC.text = GameControll.instance.dataBase.getGUI_Text("textDLC");
        }

        // ContinuarJugando and SalirJuego are unguarded. SalirJuego and exitApp share the
        // "exitApp" key.
        ContinuarJugando.text = GameControll.instance.dataBase.getGUI_Text("continue");
        SalirJuego.text = GameControll.instance.dataBase.getGUI_Text("exitApp");
        if(exitApp != null)
        {
            exitApp.text = GameControll.instance.dataBase.getGUI_Text("exitApp");
        }
        if(exitApp != null)
        {
            exitApp.text = GameControll.instance.dataBase.getGUI_Text("exitApp");
        }
        if (ultimoNivel != null)
        {
            ultimoNivel.text = GameControll.instance.dataBase.getInGameText("lastLvl");
        }
        // These three reward labels are unguarded and come from the in-game table.
        Escudo.text = GameControll.instance.dataBase.getInGameText("r_shield");
        movimientosExtra.text = GameControll.instance.dataBase.getInGameText("r_moves");
        FlechaBomba.text = GameControll.instance.dataBase.getInGameText("r_bombsArrows");
       
        if(policy != null)
        {
            policy.text = GameControll.instance.dataBase.getInGameText("policyBtn");
        }

       if(policyTittle != null)
       {
             policyTittle.text = GameControll.instance.dataBase.getInGameText("policyBtn");
       }

       if(rateUs != null)
       {
           rateUs.text = GameControll.instance.dataBase.getInGameText("RateCal");
       }

        // Login state is read only here: logged in shows "noConect3", otherwise "conect2". A login
        // later in the scene does not change the label.
        if (PlayFabClientAPI.IsClientLoggedIn())
        {

            if (ConnectToFB != null)
            {
                ConnectToFB.text = GameControll.instance.dataBase.getInGameText("noConect3");
            }

        }
        else
        {

            if (ConnectToFB != null)
            {
                ConnectToFB.text = GameControll.instance.dataBase.getInGameText("conect2");
            }

        }

        // Uses the same "continue" key as ContinuarJugando.
        if (btnContinueClaim != null)
        {
            btnContinueClaim.text = GameControll.instance.dataBase.getGUI_Text("continue");
        }






    }

    // Update is called once per frame
    void Update()
    {

    }



}
