/*
 * Keeps a lives count in the PlayerPrefs key Lifes, capped at numVidas, and refills it one life
 * every tiempoVida seconds through the Timer coroutine. Timer ticks once a second and writes the
 * countdown into the first child Text of each Timer object. When focus is lost or the app quits,
 * the current time and the remaining countdown are saved. When focus returns or the app starts,
 * OnApplicationFocus works out the lives earned while away and resumes the countdown. kill,
 * GiveALife, GiveASet and UnlimitedLivesActive change the count from outside, and Awake keeps one
 * instance alive across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class TakeTime : MonoBehaviour {
    /// <summary>
    /// Objects whose first child holds the Text that shows the countdown or FULL;
    /// findTimersAndLifers finds them by the Timer tag.
    /// </summary>
    public GameObject[] Timers;
	/// <summary>
	/// Objects carrying a ReadLifes component, found by the Lifes tag; kill, GiveALife, GiveASet,
	/// Timer and OnApplicationFocus call setLifes on each of them after changing the count.
	/// </summary>
	public GameObject[] Lifers;
	/// <summary>
	/// True while a Timer coroutine counts down, so startTime does not start a second countdown on
	/// top of a running one. It is cleared where coroutines are stopped for a full or paused state.
	/// </summary>
	private bool routineRunning;
	private double secondsBeforePause;
	/// <summary>
	/// Copy of the countdown value cont, saved as segundosReloj on focus loss and on quit so the
	/// remaining seconds can be resumed.
	/// </summary>
	private int contSegundos;
	private int NumberLifes;
	private int cont;
    public Button btnBuyLives;
    public Button btnWatchVideo;
    private int timesRepeat;
	private bool firstrun = true;
	/// <summary>
	/// The segundospause string that OnApplicationFocus(true) last consumed; if the same saved
	/// pause is seen again, its lives are not credited a second time.
	/// </summary>
	private string restoredPause;
    private int numVidas = 5;
    /// <summary>
    /// Seconds needed to regain one life; Timer waits one second per tick, so 1800 gives a life
    /// every half hour.
    /// </summary>
    private int tiempoVida = 1800;
	/// <summary>
	/// Singleton slot set in Awake; later copies hand their scene's Timers and Lifers to it and
	/// then destroy themselves.
	/// </summary>
	public static TakeTime instance = null;
	// Use this for initialization
	void Start () {
		// Runs the focus-gained path at startup so that lives earned while the app was closed are
		// added and the countdown resumes. The time away is measured from what OnApplicationQuit
		// saved.
		OnApplicationFocus(true);




        // Each button is looked up only when its tag is present, so a scene without it keeps the
        // earlier reference and the null checks elsewhere skip it.
        if(GameObject.FindGameObjectWithTag("rechargebnt")!=null){
            btnBuyLives = GameObject.FindGameObjectWithTag("rechargebnt").GetComponent<Button>();
        }

        if(GameObject.FindGameObjectWithTag("videobtn")!=null){
            btnWatchVideo = GameObject.FindGameObjectWithTag("videobtn").GetComponent<Button>();
        }
	}

    /// <summary>
    /// Sets up the lives state for a scene. It reads the stored count, or numVidas when none is
    /// saved, and restores the unlimited display if that mode is on. It then either starts the
    /// countdown or shows FULL.
    /// </summary>
    public void BeginningDirector(){
        if(GameObject.FindGameObjectWithTag("rechargebnt")!=null){
            btnBuyLives = GameObject.FindGameObjectWithTag("rechargebnt").GetComponent<Button>();
        }

        if(GameObject.FindGameObjectWithTag("videobtn")!=null){
            btnWatchVideo = GameObject.FindGameObjectWithTag("videobtn").GetComponent<Button>();
        }
            
        if(PlayerPrefs.HasKey("Lifes")){
            this.NumberLifes = PlayerPrefs.GetInt("Lifes");
        }else{
            this.NumberLifes= numVidas;
        }


        firstrun = false;


        if(PlayerPrefs.HasKey("Unlimited")){//if there's a value saved in itÂ´s because there's a timer active, then get the same activity and continue
            if(PlayerPrefs.GetInt("Unlimited") == 1){
                for(int i=0; i<Lifers.Length; i++){
                    ReadLifes r = Lifers[i].GetComponent<ReadLifes>();
                    r.UnlimitedImage.SetActive(true);
                    r.lifes.gameObject.SetActive(false);
                }
            }
        }else{//if not, lifes are 5 and there's no timer
            PlayerPrefs.SetInt("Unlimited", 0);
        }



        // Adds the lives regenerated during the last pause. For example, 3 stored plus 2 earned
        // gives 5, which is not below 5, so no countdown starts and the full branch runs.
        if(NumberLifes + livesInPause() < numVidas){        //start the coroutine to count time if there are less 5 lifes
            startTime();
        }else{  //or show full lives and no timer
            

            // Stops any countdown and clears the flag so that a later startTime can begin a fresh
            // one.
            StopAllCoroutines();
            routineRunning = false;
            // Applies the FULL text and dimmed buttons again one second later.
            StartCoroutine(waitForStartCoroutine());


            // Sets the button text to half alpha and disables both buttons while lives are full.
            // This button work sits inside the Timers loop, so with no Timers the buttons are left
            // as they were.
            for(int i=0; i<Timers.Length; i++){
                Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";
                if(btnBuyLives!=null){
                    btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }

                if(btnWatchVideo!=null){
                    btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }
            }
            for(int i=0; i<Lifers.Length; i++){
                Lifers[i].GetComponent<ReadLifes>().setLifes();
            }
        }
    }

    /// <summary>
    /// Reapplies the full-lives display one second after it starts; a StopAllCoroutines call within
    /// that second cancels it.
    /// </summary>
    IEnumerator waitForStartCoroutine(){
        yield return new WaitForSeconds(1);



        for(int i=0; i<Timers.Length; i++){
                Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";
                if(btnBuyLives!=null){
                    btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }

                if(btnWatchVideo!=null){
                    btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }
        }

    }

    /// <summary>
    /// Reloads Timers and Lifers by tag from the current scene, with empty arrays as the fallback
    /// so the loops over them run zero times.
    /// </summary>
    public void findTimersAndLifers(){
        if(GameObject.FindGameObjectsWithTag("Timer")!=null){
        Timers = GameObject.FindGameObjectsWithTag("Timer");
        }else{
            Timers = new GameObject[0];
        }

        if(GameObject.FindGameObjectsWithTag("Lifes")!=null){
            Lifers = GameObject.FindGameObjectsWithTag("Lifes");
        }else{
            Lifers = new GameObject[0];
        }
    }

	/// <summary>
	/// Turns on unlimited lives for timesUnlimeted seconds by setting the flag, setting Lifes to 4
	/// and running Timer for that duration in hours:minutes:seconds form. When the mode was off,
	/// cont is reset first, so any positive duration is accepted. When the mode is already on, a
	/// new duration is accepted only if it is longer than the time left. Example: with 2000 seconds
	/// left, a call with 1000 tests 2000 &lt; 1000, which is false, so nothing changes.
	/// </summary>
	public void UnlimitedLivesActive(int timesUnlimeted){
		//ILIMITADAS
		if(PlayerPrefs.GetInt("Unlimited") == 0){
			cont=0;
		}
		if(getActualSeconds()< timesUnlimeted){
			PlayerPrefs.SetInt("Unlimited", 1);
			
			// Four lives keeps the count below numVidas, so when this countdown ends Timer adds
			// one life to reach 5 and switches the unlimited display off.
			PlayerPrefs.SetInt("Lifes", 4);
        
            if(Lifers==null){
                if(GameObject.FindGameObjectsWithTag("Lifes")!=null){
                    Lifers = GameObject.FindGameObjectsWithTag("Lifes");
                }else{
                    Lifers = new GameObject[0];
                }
            }
            for(int i=0; i<Lifers.Length; i++){
                ReadLifes r = Lifers[i].GetComponent<ReadLifes>();
                r.UnlimitedImage.SetActive(true);
                r.lifes.gameObject.SetActive(false);
            }



            // Stops the life-regeneration countdown so that only the unlimited countdown runs.
            StopAllCoroutines();    
			StartCoroutine(Timer(timesUnlimeted));
        
        }
	}
    /// <summary>
    /// On the first launch the count is seeded to numVidas and BeginningDirector is skipped; on
    /// later launches BeginningDirector runs. This happens before the singleton check, so a
    /// duplicate copy also runs it before it is destroyed.
    /// </summary>
    void Awake(){
        findTimersAndLifers();

        if(!PlayerPrefs.HasKey("FirstTime")){
            PlayerPrefs.SetInt("FirstTime", 0);
        }

        if(PlayerPrefs.GetInt("FirstTime") == 0){
            PlayerPrefs.SetInt("Lifes", numVidas);
            PlayerPrefs.SetInt("FirstTime", 1);
        }else{
            BeginningDirector();
        }

        if(instance == null)
        {
            instance = this;
            instance.findTimersAndLifers();
        }
        else if(instance != this)
        {
            // A copy from a newly loaded scene passes that scene's Timers and Lifers to the
            // surviving instance, then removes itself.
            instance.findTimersAndLifers();
            Destroy(gameObject);
        }

        // Keeps this object across scene loads, so its countdown coroutine continues between
        // scenes.
        DontDestroyOnLoad(gameObject);
    }

	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Spends one life if any remain and saves the new count; at 0 lives nothing happens. When
    /// notificacion is 0, it schedules a local notification for the 0-life and 1-life cases. It
    /// then calls setLifes on Lifers and re-enables both buttons with full text alpha. It does not
    /// start regeneration, so startTime has to be called separately.
    /// </summary>
    public void kill() {
        NumberLifes = PlayerPrefs.GetInt("Lifes");
        if (NumberLifes > 0)
        {
            NumberLifes--;
            PlayerPrefs.SetInt("Lifes", NumberLifes);


            if (PlayerPrefs.GetInt("notificacion") == 0)
            {
                if (NumberLifes == 0)
                {
                    // With no lives left, notification id 1 is scheduled with tiempoVida passed as
                    // its delay argument.
                    LocalNotificationAndroid.SendNotification(1,tiempoVida,"Wooly Blast",GameControll.instance.dataBase.getGUI_Text("notif1"),new Color32(43,216,230,0xff),true,true,true,"notify_icon_big", LocalNotificationAndroid.NotificationExecuteMode.Inexact);

                }
                else if (NumberLifes == 1)
                {
                    // With one life left, notification id 2 uses five times tiempoVida, which is
                    // 9000.
                    LocalNotificationAndroid.SendNotification(2,(tiempoVida*5),"Wooly Blast",GameControll.instance.dataBase.getGUI_Text("notif2"),new Color32(43,216,230,0xff),true,true,true,"notify_icon_big", LocalNotificationAndroid.NotificationExecuteMode.Inexact);

                }
            }

            for (int i = 0; i < Lifers.Length; i++)
            {
                Lifers[i].GetComponent<ReadLifes>().setLifes();
            }

            if(btnBuyLives!=null){
                 btnBuyLives.gameObject.GetComponent<Button>().interactable = true;
                 Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 1f;
                        txt.color = auxColor;
            }

            if(btnWatchVideo!=null){
                btnWatchVideo.gameObject.GetComponent<Button>().interactable = true;
                Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 1f;
                        txt.color = auxColor;

            }



        }
    }

    //metodo para iniciar el tiempo de vidas en el director
    public void startTime() {
        NumberLifes = PlayerPrefs.GetInt("Lifes");
		if(PlayerPrefs.GetInt("Unlimited") == 1){
		}
        // Starts a full tiempoVida countdown only when none is running, so repeated calls after
        // kill do not stack countdowns.
        if (!routineRunning)
        {
            StartCoroutine(Timer(tiempoVida));

        }
    }

    /// <summary>
    /// Returns how many whole lives regenerated since the saved pause time, and never a negative
    /// count. tiempoVida minus segundosReloj is how far the countdown had progressed, and adding
    /// the pause length gives the total elapsed. Example: a pause of 4000 seconds with 600 left
    /// gives (4000 + 1200) / 1800 = 2.
    /// </summary>
    private int livesInPause(){
        // The current time as seconds counted from DateTime's zero tick, the same scale used when
        // the pause time is saved.
        long Elapsed = System.DateTime.Now.Ticks;
        TimeSpan Sp = new TimeSpan(Elapsed);
        string secondsPause = PlayerPrefs.GetString("segundospause");
        double secPause;
        // A missing or non-numeric saved value falls back to now, which makes the pause length 0.
        if(!Double.TryParse(secondsPause, out secPause)){
            secPause = Sp.TotalSeconds;
        }
        int seconds = PlayerPrefs.GetInt("segundosReloj");


        int segundosDifpausa = (int)(Sp.TotalSeconds - secPause);
        int Vidasatras = (segundosDifpausa + (tiempoVida - seconds)) / tiempoVida;

        if(Vidasatras>0){
            return Vidasatras;
        }

        return 0;
    }


    /// <summary>
    /// When pauseStatus is true, focus was gained: lives earned while away are added, the count is
    /// capped at numVidas, and the countdown resumes from the remaining seconds. When it is false,
    /// focus was lost: the countdown stops, and the current time and remaining seconds are saved
    /// for the next true call.
    /// </summary>
    private void OnApplicationFocus(bool pauseStatus)
    {
		if(pauseStatus){

                if(GameObject.FindGameObjectWithTag("rechargebnt")!=null){
                    btnBuyLives = GameObject.FindGameObjectWithTag("rechargebnt").GetComponent<Button>();
                }

                if(GameObject.FindGameObjectWithTag("videobtn")!=null){
                    btnWatchVideo = GameObject.FindGameObjectWithTag("videobtn").GetComponent<Button>();
                }

                if(PlayerPrefs.GetInt("Unlimited") == 1){
                }

            long Elapsed = System.DateTime.Now.Ticks;
            TimeSpan Sp = new TimeSpan(Elapsed);
            string secondsPause = PlayerPrefs.GetString("segundospause");
            double secPause;
            if(!Double.TryParse(secondsPause, out secPause)){
                secPause = Sp.TotalSeconds;
            }
            int seconds = PlayerPrefs.GetInt("segundosReloj");

            int segundosDifpausa = (int)(Sp.TotalSeconds - secPause);
            int Vidasatras = (segundosDifpausa + (tiempoVida - seconds)) / tiempoVida;
            if(Vidasatras<0){
                Vidasatras = 0;
            }
            // Seeing the same saved pause string as last time means no new pause happened in
            // between, so no lives are credited again.
            if(secondsPause == restoredPause){
                Vidasatras = 0;
            }
            restoredPause = secondsPause;
            int contVidas=0;

            // The sum is saved without a cap; the full branch below writes numVidas once the sum
            // reaches it. For example, 3 lives plus 3 earned gives 6, which is later saved as 5.
            int vidasActuales = PlayerPrefs.GetInt("Lifes") + Vidasatras;
            
            PlayerPrefs.SetInt("Lifes", vidasActuales);

            for (int i = 0; i < Lifers.Length; i++)
            {
                Lifers[i].GetComponent<ReadLifes>().setLifes();
            }


            //UNA VIDA
            if (segundosDifpausa<= tiempoVida)
            {
                
                // Within one life's time, a pause longer than the remaining seconds uses up part
                // of the next cycle. For example, a pause of 700 with 600 left gives 1800 - 100 =
                // 1700, while a pause of 200 with 600 left gives 400.
                if (segundosDifpausa > seconds)
                {
                    contVidas = tiempoVida - (segundosDifpausa - seconds);
                }
                else
                {
                    contVidas = seconds - segundosDifpausa;
                    if(contVidas<0){
                        contVidas *=-1;
                    }
                }
            }
            //VARIAS
            else
            {
                // Past one life's time, the leftover is the total elapsed modulo tiempoVida; for
                // example, a pause of 4000 with 600 left gives 5200 % 1800 = 1600.
                contVidas = (segundosDifpausa + (tiempoVida - seconds)) % tiempoVida;
            }


            // When full, this shows FULL, dims the buttons, caps Lifes at numVidas and turns
            // unlimited mode off.
            if (vidasActuales >= numVidas)
            {


                for(int i=0; i<Timers.Length; i++){
                    Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";



                    if(btnBuyLives!=null){
                        btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                        Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;
                    }

                    if(btnWatchVideo!=null){
                        btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                        Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;

                    }

                }

                PlayerPrefs.SetInt("Lifes", numVidas);

                
                PlayerPrefs.SetInt("Unlimited", 0);




                for (int i = 0; i < Lifers.Length; i++)
                {
                    Lifers[i].GetComponent<ReadLifes>().setLifes();
                }


            }
            else if (contVidas > 0)
            {
                // When lives are not full and seconds remain, this enables the buttons and
                // restarts Timer from contVidas, replacing any running countdown; when contVidas
                // is 0, no countdown starts here.
                if(btnBuyLives!=null){
                    btnBuyLives.gameObject.GetComponent<Button>().interactable = true;
                    Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 1f;
                            txt.color = auxColor;
                }
                if(btnWatchVideo!=null){
                    btnWatchVideo.gameObject.GetComponent<Button>().interactable = true;
                    Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 1f;
                        txt.color = auxColor;

                }
                StopAllCoroutines();
                StartCoroutine(Timer(contVidas));
            }

        }else{

			// When focus is lost, this stops the countdown and saves the current time and the
			// remaining seconds.
			StopAllCoroutines();
			routineRunning = false;  
			long Elapsed = System.DateTime.Now.Ticks;
			TimeSpan Sp = new TimeSpan(Elapsed);
			secondsBeforePause= Sp.TotalSeconds;
			PlayerPrefs.SetString("segundospause",""+Sp.TotalSeconds);
			PlayerPrefs.SetInt("segundosReloj", contSegundos);
		}
    }
	
	/// <summary>
	/// Returns the current countdown value, which UnlimitedLivesActive compares with a requested
	/// duration.
	/// </summary>
	public int getActualSeconds(){
		return 	cont;
	}
	

    /// <summary>
    /// This is the same save as the focus-lost branch, so the next start's OnApplicationFocus(true)
    /// can credit the time away.
    /// </summary>
    void OnApplicationQuit()
    {// save the current time and the remaining timer seconds
		long Elapsed = System.DateTime.Now.Ticks;
		TimeSpan Sp = new TimeSpan(Elapsed);
		PlayerPrefs.SetString("segundospause",""+Sp.TotalSeconds);
		PlayerPrefs.SetInt("segundosReloj", contSegundos);
    }


    /// <summary>
    /// Adds one life, capped at numVidas, and calls setLifes on Lifers. If that makes the count
    /// full, the countdown stops and FULL is shown; below full, the running countdown continues
    /// unchanged.
    /// </summary>
    public void GiveALife() {
        int lives = PlayerPrefs.GetInt("Lifes");
        if (PlayerPrefs.GetInt("Lifes") < numVidas)
        {
            PlayerPrefs.SetInt("Lifes", lives + 1);
        }else{
            PlayerPrefs.SetInt("Lifes", numVidas);
        }

        for (int i = 0; i < Lifers.Length; i++)
        {
            Lifers[i].GetComponent<ReadLifes>().setLifes();
        }


        if (PlayerPrefs.GetInt("Lifes") != numVidas)
        {
        }
        else
        {

            StopAllCoroutines();
            for(int i=0; i<Timers.Length; i++){
                Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";

                if(btnBuyLives!=null){
                    btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;
                }
                if(btnWatchVideo!=null){
                    btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }
            
            }
            routineRunning = false;
        }
    }




    /// <summary>
    /// Sets the count straight to numVidas, then stops the countdown and shows FULL with the
    /// buttons dimmed.
    /// </summary>
    public void GiveASet() {
        int lives = PlayerPrefs.GetInt("Lifes");
        
        PlayerPrefs.SetInt("Lifes", numVidas);
        

        for (int i = 0; i < Lifers.Length; i++)
        {
            Lifers[i].GetComponent<ReadLifes>().setLifes();
        }


        if (PlayerPrefs.GetInt("Lifes") != numVidas)
        {
        }
        else
        {

            StopAllCoroutines();
            for(int i=0; i<Timers.Length; i++){
                Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";

                if(btnBuyLives!=null){
                    btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;
                }
                if(btnWatchVideo!=null){
                    btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                    Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                        Color auxColor = txt.color;
                        auxColor.a = 0.5f;
                        txt.color = auxColor;

                }
            
            }
            routineRunning = false;
        }
    }
	
	
	/// <summary>
	/// Counts timeSeconds down by one each second and writes the time into each Timer text, as
	/// minutes:seconds normally and as hours:minutes:seconds in unlimited mode. At 0 it adds one
	/// life, capped at numVidas. If the count is still short of numVidas, it starts a fresh
	/// tiempoVida countdown; otherwise it ends unlimited mode and shows FULL.
	/// </summary>
	private IEnumerator Timer(int timeSeconds){

		routineRunning = true; 



        timesRepeat = numVidas - PlayerPrefs.GetInt("Lifes");
		bool exito=false;
        cont = timeSeconds;


        while (!exito) {
            cont--;
            // The value is decremented before it is shown, so a run of 1800 first shows 29:59 and
            // reaches 0 after 1799 one-second waits. contSegundos mirrors cont so the remaining
            // time can be saved.
            contSegundos = cont;

            System.TimeSpan t = System.TimeSpan.FromSeconds(cont);



            string hours = t.Hours.ToString();
            string minutes = t.Minutes.ToString();
            string seconds = t.Seconds.ToString();


            // Pads each part to two digits; for example, 5 minutes and 7 seconds becomes 05:07.
            if(Convert.ToInt32(seconds) < 10){
                seconds = "0" + seconds;
            }
            if(Convert.ToInt32(minutes) < 10){
                minutes = "0" + minutes;
            }
            if(Convert.ToInt32(hours) < 10){
                hours = "0" + hours;
            }

            if(PlayerPrefs.GetInt("Unlimited") == 1){
                for(int i=0; i<Timers.Length; i++){
                        Timers[i].transform.GetChild(0).GetComponent<Text>().text = hours + ":" + minutes + ":" + seconds;
                }
            }else{

                for(int i=0; i<Timers.Length; i++){
                    Timers[i].transform.GetChild(0).GetComponent<Text>().text = minutes + ":" + seconds;
                }
            }

            if (cont == 0) {
				exito = true;
                int lives = PlayerPrefs.GetInt("Lifes");
                if (PlayerPrefs.GetInt("Lifes") < numVidas)
                {
                    PlayerPrefs.SetInt("Lifes", lives + 1);
                }else{
                    PlayerPrefs.SetInt("Lifes", numVidas);
                }

                for (int i = 0; i < Lifers.Length; i++)
                {
                    Lifers[i].GetComponent<ReadLifes>().setLifes();
                }


                if (PlayerPrefs.GetInt("Lifes") != numVidas)
                {
                    // Starts the next life's countdown as a new coroutine; this one ends after its
                    // final wait because exito is set.
                    StartCoroutine(Timer(tiempoVida));
                }
                else
                {

					
					if(PlayerPrefs.GetInt("Unlimited") == 1){
                        PlayerPrefs.SetInt("Unlimited", 0);
						for(int i=0; i<Lifers.Length; i++){
							ReadLifes r = Lifers[i].GetComponent<ReadLifes>();
                            r.UnlimitedImage.SetActive(false);
                            r.lifes.gameObject.SetActive(true);
						}
					}
					
					
                    for(int i=0; i<Timers.Length; i++){
                        Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";

                        if(btnBuyLives!=null){
                            btnBuyLives.gameObject.GetComponent<Button>().interactable = false;
                            Text txt = btnBuyLives.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;

                        }
                        if(btnWatchVideo!=null){
                            btnWatchVideo.gameObject.GetComponent<Button>().interactable = false;
                            Text txt = btnWatchVideo.gameObject.transform.GetChild(0).GetComponent<Text>();
                            Color auxColor = txt.color;
                            auxColor.a = 0.5f;
                            txt.color = auxColor;

                        }

                    }

                    routineRunning = false;

            }

            }

            yield return new WaitForSeconds(1f);
		}
		
    }



    }
