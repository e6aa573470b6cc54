/*
 * Marks the rating prompt as answered with the value 2, then either opens the store page or shows
 * the email window.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
    public GameObject winEmail;
    public void RateUs()
    {
        PlayerPrefs.SetInt("calificado", 2);
        Debug.Log("Se abre el rate de Android");
        Application.OpenURL("market://details?id=com.privodor.woolyblast");
    }

    public void NoRateUs()
    {
        PlayerPrefs.SetInt("calificado", 2);
        winEmail.SetActive(true);
    }
}
