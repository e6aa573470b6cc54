/*
 * Shows the saved life count when the scene starts. When lives are exactly five, it writes "FULL"
 * into every timer label tagged Timer and into the two assigned timer texts. When unlimited mode
 * is off, every object tagged Lifes switches from its unlimited image to the number. setLifes
 * re-reads the count later, and OnFullLifes plays the shine and shake effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadLifes : MonoBehaviour {
    public Text lifes;
    public GameObject UnlimitedImage;
    public GameObject timer;

    public Text timerPrincipal;
    public Text timerRefilWindow;

    [SerializeField]
    private UIUVShineController shineController;
    private int NumberLifes;
    internal GameObject[] Timers;
    internal GameObject[] Lifers;

    // Use this for initialization
    void Start() {

        NumberLifes = PlayerPrefs.GetInt("Lifes");

        if (GameObject.FindGameObjectsWithTag("Timer") != null) {
            Timers = GameObject.FindGameObjectsWithTag("Timer");
        } else {
            Timers = new GameObject[0];
        }


        // Only exactly five counts as full, so any other stored value leaves the timer labels as
        // they are.
        if (NumberLifes == 5) {


            for (int i = 0; i < Timers.Length; i++) {
                Timers[i].transform.GetChild(0).GetComponent<Text>().text = "FULL";
            }

            if (timerPrincipal != null && timerRefilWindow != null) {
                timerPrincipal.text = "FULL";
                timerRefilWindow.text = "FULL";
            }


        }

        if (PlayerPrefs.GetInt("Unlimited") == 0) {
            lifes.text = "" + NumberLifes;

            if (GameObject.FindGameObjectsWithTag("Lifes") != null) {
                Lifers = GameObject.FindGameObjectsWithTag("Lifes");
            } else {
                Lifers = new GameObject[0];
            }

            // Every object tagged Lifes needs its own ReadLifes component with UnlimitedImage and
            // lifes assigned, or this loop throws.
            foreach (GameObject life in Lifers) {
                ReadLifes readL = life.GetComponent<ReadLifes>();
                readL.UnlimitedImage.SetActive(false);
                readL.lifes.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Call this after changing "Lifes" in PlayerPrefs; it refreshes only this label and leaves the
    /// FULL labels alone.
    /// </summary>
    public void setLifes() {
        NumberLifes = PlayerPrefs.GetInt("Lifes");
        lifes.text = NumberLifes.ToString();
    }

    /// <summary>
    /// The context menu entry lets the effect be tried from the Inspector; timer must carry a
    /// UIObjectShaker.
    /// </summary>
    [ContextMenu("Full Lifes")]
    public void OnFullLifes() {
        shineController.IsEffectActive = true;
        timer.GetComponent<UIObjectShaker>().Shake();
    }
}
