/*
 * Drives the canjeador window. It opens through the window's InSelectLevel component or a plain
 * SetActive, and the hide methods either shrink it with a tween or switch it off at once, with
 * hideWindow3 also turning on the loading screen and clicking it. The DOTween paths end in
 * hideBlackPanel, which deactivates the window and sets its scale back to 1, so the next open
 * shows it at full size. The iTween paths leave it active at zero scale.
 */
using UnityEngine;
using DG.Tweening;


public class ShowCanjeador : MonoBehaviour {

	public GameObject canjeador;
	public GameObject screenLoad;

   
        // Use this for initialization
        void Start ()
	{

	}

    // Update is called once per frame
    void Update ()
	{

	}

    public void openWindow()
    {
        canjeador.GetComponent<InSelectLevel>().openWindow();

    }
    public void showCanjeador()
    {
        canjeador.SetActive(true);
    }

    public void hideWindow()
    {
        canjeador.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f).SetEase(Ease.InCirc, 1f, -1f).OnComplete(hideBlackPanel);

      
    }

    public void hideWindow3()
    {
        canjeador.SetActive(false);
        if (screenLoad != null)
        {
            screenLoad.SetActive(true);
        }
        if (screenLoad != null)
        {
          screenLoad.GetComponent<Loading>().click();
        }

    }


    public void hideWindow2()
    {
        Debug.Log("AS");
        // When the ChangesFB pref holds 2, it is reset to 0 and the loading screen's click runs
        // before the same 0.45 s shrink that the other branch uses.
        if (PlayerPrefs.GetInt("ChangesFB") == 2)
        {
            Debug.Log("AQUI ANDOS!");
            PlayerPrefs.SetInt("ChangesFB", 0);
            if (screenLoad != null)
            {
                screenLoad.GetComponent<Loading>().click();
            }
            canjeador.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f).SetEase(Ease.InCirc, 1f, -1f).OnComplete(hideBlackPanel);
            
            
        }
        else
        {
            canjeador.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f).SetEase(Ease.InCirc, 1f, -1f).OnComplete(hideBlackPanel);

        }

    }

    public void hideBlackPanel()
    {
        canjeador.SetActive(false);
        canjeador.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void hideWin()
    {
        iTween.ScaleTo(this.canjeador, new Vector3(0f, 0f, 0f), 0.7f);
    }

    public void hideWinExpired()
    {
        // The key written here is read from prefs: the string stored under recompensaLink names
        // the pref that receives sad_ok.
        PlayerPrefs.SetString(PlayerPrefs.GetString("recompensaLink"), "sad_ok");
        iTween.ScaleTo(this.canjeador, new Vector3(0f, 0f, 0f), 0.7f);
    }
}
