/*
 * Shows the saved coin total and animates it counting up. Awake points the static _instance at the
 * most recently awakened component. Start grants 25 coins once, guarded by FirstCoins, and then
 * shows the total. addCoins plays the coin sound and counts the label from coinsAux up to coins,
 * with a step size and delay picked by the amount added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour {

    public static GetCoins _instance;

    public AudioClip coinsSound;

    public Text coins;

    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {

        if (PlayerPrefs.GetInt("FirstCoins") == 0) {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 25);
            PlayerPrefs.SetInt("FirstCoins", 1);
        }

        int cant = PlayerPrefs.GetInt("coins");
		coins.text = "" + cant;
	}
	
	// Update is called once per frame
	void Update () {

    }

	public void resetText(){
		int cant = PlayerPrefs.GetInt("coins");
		coins.text = "" + cant;
	}

	public void addCoins (int cant){
		AudioSource.PlayClipAtPoint(coinsSound,Camera.main.transform.position, 1);
		// cant only picks the step size; the count runs between the stored coinsAux and coins
		// values, so both must be saved before calling.
		int coinsTotales = PlayerPrefs.GetInt ("coins");
		int coinsPrevios = PlayerPrefs.GetInt ("coinsAux");
		Debug.Log ("Prev " + coinsPrevios + " coinsTotal " + coinsTotales);
		int x = coinsPrevios;

        StartCoroutine(waitAsecond(x, coinsTotales, cant));
    }

    /// <summary>
    /// Each run adds one step, waits, shows i, and restarts itself while i is still below the
    /// total. For example, with cant 125 the step is 1, so going from 100 to 225 takes 125 updates.
    /// </summary>
    IEnumerator waitAsecond(int i, int coinsTotales, int cant_added)
    {
        float time = 0;

        // Any amount not listed uses the default step of 5.
        switch (cant_added)
        {
            case 25:
                time = 0.05f;
                i += 1;
                break;
            case 45:
                time = 0.001f;
                i += 1;
                break;
            case 120:
                time = 0.0000001f;
                i += 1;
                break;
            case 125:
                time = 0.0000001f;
                i += 1;
                break;
            case 130:
                time = 0.0000001f;
                i += 1;
                break;
            case 260:
                i += 5;
                time = 0.00000000001f;
                break;
            case 350:
                i += 5;
                time = 0.0000000000001f;
                break;
            case 450:
                i += 5;
                time = 0.0000000000001f;
                break;
            case 500:
                i += 5;
                time = 0.0000000000001f;
                break;
            case 900:
                i += 10;
                time = 0;
                break;
            case 1000:
                i += 10;
                time = 0;
                break;
            case 1250:
                i += 10;
                time = 0;
                break;
            case 1600:
                i += 20;
                time = 0;
                break;
            case 1850:
                i += 10;
                time = 0;
                break;
            case 2000:
                i += 20;
                time = 0;
                break;
            default:
                i += 5;
                time = 0.0000000000001f;
                break;
        }

        // Tiny or zero waits still wait at least one frame each, so the speed of the count comes
        // mostly from the step size.
        yield return new WaitForSeconds(time);

        // i grows before it is shown, so the first value shown is one step above coinsAux. With
        // step 5 from 100 to 222, the values go 105, 110 … 220, then 222 (capped at the total),
        // and the count stops there.
        if(coins != null)
            coins.text = "" + Mathf.Min(i, coinsTotales);

        if (i < coinsTotales)
        {
            // Each step runs as a new coroutine on this component, and all of them stop if the
            // GameObject is deactivated.
            StartCoroutine(waitAsecond(i, coinsTotales, cant_added));
        }
    }
}
