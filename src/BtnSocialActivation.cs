/*
 * Sets the opacity of parts of the btnEnviar button from the PlayFab client login state each time
 * checkConnection is called; nothing runs per frame.
 */
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public class BtnSocialActivation : MonoBehaviour
{
    public GameObject btnEnviar;

    void Start()
    {

    }

    void Update()
    {

    }



    public void checkConnection()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            Debug.Log("LOGEADO");

            // When logged in, the Image on the second child becomes fully opaque.
            Image image = btnEnviar.transform.GetChild(1).GetComponent<Image>();
            Color newColor = image.color;
            newColor.a = 1f;
            image.color = newColor;
        }
        else
        {
            // Otherwise the Text on the first child drops to half opacity.
            Text text = btnEnviar.transform.GetChild(0).GetComponent<Text>();
            Color newColor = text.color;
            newColor.a = 0.5f;
            text.color = newColor;

        }
    }



}
