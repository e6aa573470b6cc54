/*
 * Opens the store page once the rate dialog counts as rated; otherwise shows the RateBox dialog.
 */
using PaperPlaneTools;
using UnityEngine;

public class ForcerateUs : MonoBehaviour {

    public void ShowRate()
    {
        if (RateBox.Instance.Statistics.DialogIsRated)
        {
            Application.OpenURL("market://details?id=com.example.puzzleapp");
        }
        else
        {
            RateBox.Instance.Show();
        }
    }
}
