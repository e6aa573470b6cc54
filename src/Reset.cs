/*
 * Keeps the PlayerPrefs keys for lives, coins, pause timers and the special event in step. Start
 * seeds the defaults whenever FirstTime reads 0. reset writes the defaults back, resetAll wipes
 * every key, and the SE methods zero the event timer keys before driving the TimerSpecialEvent on
 * the object tagged TimerDirector.
 */
using UnityEngine;

public class Reset : MonoBehaviour {
    public GameObject timerSE;
    // Use this for initialization
    void Start () {
        // An unset key reads as 0, so both a fresh install and a prior reset or resetAll land
        // here.
        if (PlayerPrefs.GetInt("FirstTime") == 0) {
            PlayerPrefs.SetInt("Lifes", 5);
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetString("segundospause", "" + 0);
            PlayerPrefs.SetInt("segundosReloj", 0);
            PlayerPrefs.SetInt("Unlimited", 0);
            // New players start with 100 coins, while reset below writes 0 until a Reset component
            // starts again.
            PlayerPrefs.SetInt("coins", 100);
            PlayerPrefs.SetInt("NeedLife", 0);
        }
    }

    // Update is called once per frame
    void Update () {

    }

    public void reset() {
        Debug.Log("Reseted");
        PlayerPrefs.SetInt("Lifes", 5);
        // Clearing FirstTime makes the next Start reseed the defaults, which also puts coins back
        // to 100.
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.SetString("segundospause", "" + 0);
        PlayerPrefs.SetInt("segundosReloj", 0);
        PlayerPrefs.SetInt("Unlimited", 0);
        PlayerPrefs.SetInt("coins", 0);
        PlayerPrefs.SetInt("NeedLife", 0);
        PlayerPrefs.SetInt("EventEnded", 0);

        PlayerPrefs.SetString("segundospauseSE", "" + 0);
        PlayerPrefs.SetInt("segundosRelojSE", 0);

        PlayerPrefs.SetInt("EventoActivo", 0);
        PlayerPrefs.SetInt("EventoVisto", 0);
    }

    public void resetAll() {
        Debug.Log("Reseted");
        // This removes FirstTime too, so defaults are seeded again the next time Start runs.
        PlayerPrefs.DeleteAll();
    }

    public void resetSE() {
        Debug.Log("Reseted Prefs");
        PlayerPrefs.SetInt("EventEnded", 0);
        PlayerPrefs.SetString("segundospauseSE", "" + 0);
        PlayerPrefs.SetInt("segundosRelojSE", 0);
        Debug.Log("Reseted StartTimer");
        // Exactly one object tagged TimerDirector with a TimerSpecialEvent must exist; if none is
        // found, FindGameObjectWithTag returns null and the calls below throw.
        timerSE = GameObject.FindGameObjectWithTag("TimerDirector");
        timerSE.GetComponent<TimerSpecialEvent>().showTimer();
        timerSE.GetComponent<TimerSpecialEvent>().setTime(60);
        timerSE.GetComponent<TimerSpecialEvent>().stopTIMER();
        timerSE.GetComponent<TimerSpecialEvent>().startTime();

    }

    /// <summary>
    /// This does the same as resetSE, except the timer length comes from the caller instead of
    /// being fixed at 60.
    /// </summary>
    public void runSE(int time) {
        Debug.Log("Reseted Prefs");
        PlayerPrefs.SetInt("EventEnded", 0);
        PlayerPrefs.SetString("segundospauseSE", "" + 0);
        PlayerPrefs.SetInt("segundosRelojSE", 0);
        Debug.Log("Reseted StartTimer");
        timerSE = GameObject.FindGameObjectWithTag("TimerDirector");
        timerSE.GetComponent<TimerSpecialEvent>().showTimer();
        timerSE.GetComponent<TimerSpecialEvent>().setTime(time);
        timerSE.GetComponent<TimerSpecialEvent>().stopTIMER();
        timerSE.GetComponent<TimerSpecialEvent>().startTime();

    }

    /// <summary>
    /// Zeroes the same event keys as resetSE, but hides and stops the timer without starting it
    /// again.
    /// </summary>
    public void hideSE (){
        Debug.Log("Reseted Prefs");
        PlayerPrefs.SetInt("EventEnded", 0);
        PlayerPrefs.SetString("segundospauseSE", "" + 0);
        PlayerPrefs.SetInt("segundosRelojSE", 0);
        Debug.Log("Reseted StartTimer");
        timerSE = GameObject.FindGameObjectWithTag("TimerDirector");
        timerSE.GetComponent<TimerSpecialEvent>().hideTimer();
        timerSE.GetComponent<TimerSpecialEvent>().stopTIMER();
    }

    /// <summary>
    /// Removes only these five promo keys; every other preference is kept.
    /// </summary>
    public void resetPromos (){
        PlayerPrefs.DeleteKey("promo");
        PlayerPrefs.DeleteKey("promo1");
        PlayerPrefs.DeleteKey("promo2");
        PlayerPrefs.DeleteKey("promo3");
        PlayerPrefs.DeleteKey("promo4");
    }
}
