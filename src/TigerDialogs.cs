/*
 * Shows one sprite from dialogs as a bubble: it fades in while growing to scale 4, then rises and
 * fades out, and finally collapses to zero scale. Nothing is shown while an end sequence is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TigerDialogs : MonoBehaviour
{
    public Sprite[] dialogs;

    public void showDialog(int idDialog) {
        if (!GameControll.instance.towerControll.endSecuence)
        {
            transform.localPosition = new Vector3(0, 0, 0);

            // idDialog indexes dialogs directly, so it must be within the array's range.
            transform.GetComponent<Image>().sprite = dialogs[idDialog];
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);

            transform.GetComponent<Image>().DOFade(1, 0.75f).SetEase(Ease.OutQuad, 1, -1);
            transform.DOScale(new Vector3(4, 4, 4), 0.75f).SetEase(Ease.OutQuart, 1, -1);
            // The rise and fade-out start 0.5 s in, overlapping the last 0.25 s of the fade-in. On
            // a 1920-pixel-tall screen the bubble rises to local y 480.
            transform.DOLocalMoveY(Screen.height / 4f, 0.75f).SetEase(Ease.OutQuart, 1, -1).SetDelay(0.5f);
            transform.GetComponent<Image>().DOFade(0, 0.75f).OnComplete(hideDialog).SetEase(Ease.OutQuad, 1, -1).SetDelay(0.5f);
        }
    }

    /// <summary>
    /// Zero scale hides the bubble while its alpha returns to opaque, so the next showDialog grows
    /// it from zero again.
    /// </summary>
    public void hideDialog() {
        transform.localScale = new Vector3(0, 0, 0);
        transform.GetComponent<Image>().color = Color.white;
    }
}
