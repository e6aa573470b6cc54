/*
 * Switches between map scenes. Each handler starts an async scene load and sets GameControll's
 * specialEvent or dlcMap flag, which LoadLevel reads for level limits and save keys. MapToDlc
 * enters the bonus map only when DLCNumber is nonzero. Otherwise it opens the shop and, after one
 * second, animates the shop scrollbar from 1 to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class LoadSE : MonoBehaviour
{
    public GameObject screenLoad;

    public ShowNewStore ShopWindow;
    public Scrollbar shopItems;
    [SerializeField]
    private AnimationCurve TimeCurve;
    [SerializeField]
    private float TimeToMove = 0.5f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void click()
    {
        SceneManager.LoadSceneAsync("Map");
        // Only specialEvent is cleared here; dlcMap keeps its value.
        GameControll.instance.specialEvent = false;

    }


    public void clickSE()
    {
        // Differs from clickSEReminder only in marking EventoVisto instead of EventoVisto2.
        PlayerPrefs.SetInt("EventoVisto", 1);
        SceneManager.LoadSceneAsync("MapSpecialEvent");
        GameControll.instance.specialEvent = true;
        GameControll.instance.GA_enterSpecialEvent();
    }


    public void clickSEReminder()
    {
        PlayerPrefs.SetInt("EventoVisto2", 1);
        SceneManager.LoadSceneAsync("MapSpecialEvent");
        GameControll.instance.specialEvent = true;
        GameControll.instance.GA_enterSpecialEvent();
    }

    public void DlcToMap()
    {
        SceneManager.LoadSceneAsync("Map");
        GameControll.instance.dlcMap = false;
    }


    public void MapToDlc()
    {
        if(PlayerPrefs.GetInt("DLCNumber") != 0)
        {
            SceneManager.LoadSceneAsync("Map_SpecialLevels");
            GameControll.instance.dlcMap = true;
            GameControll.instance.GA_enterDLC();
        }
        else
        {
            if(ShopWindow != null)
            {
                ShopWindow.ShowWindow();
                // The scroll animation runs only when both the shop window and its scrollbar are
                // assigned.
                if(shopItems!=null)
        {
            StartCoroutine(valueDelay());
        }

            }
            

        }

    }

            IEnumerator valueDelay()
            {
                yield return new WaitForSeconds(1f);
                var t = 0f;
                do
                {
                    // With TimeToMove 0.5 at 60 fps, t grows by about 0.033 per frame, so the loop
                    // runs about 30 frames; TimeCurve shapes the easing.
                    t += Time.deltaTime / TimeToMove;
                    shopItems.value= Mathf.Lerp(1.0f, 0.0f, TimeCurve.Evaluate(t));
                    yield return null;
                }
                while (t < 1);
            }

    public void cheatUnlockDLC()
    {
        // Flips between 0 and 1; any nonzero value, not just 1, is reset to 0.
        if (PlayerPrefs.GetInt("DLCNumber") == 0)
        {
            PlayerPrefs.SetInt("DLCNumber",1);
        }
        else
        {
            PlayerPrefs.SetInt("DLCNumber",0);
        }

    }


   

   
}
