/*
 * Shows the TyProfile sprite when PlayFab reports no logged-in client; when logged in it only logs
 * and leaves the image as set.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;

public class LoadProfilePic : MonoBehaviour
{
    public Image profilePic;
    public Sprite TyProfile;


    // Start is called before the first frame update
    void Start()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {

            Debug.Log("LOGEADO");

        }
        else
        {
            Debug.Log("NO LOGEADO");
            profilePic.sprite = TyProfile;


        }




    }

    // Update is called once per frame
    void Update()
    {

    }
}
