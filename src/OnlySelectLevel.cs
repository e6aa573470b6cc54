/*
 * Animates a level window with DOTween. ShowWindow first shrinks every assigned element to zero
 * scale, then pops them back to full size in a staggered sequence. The hide methods punch a panel
 * and then shrink it; the second panel is also deactivated at the end. Any element left unassigned
 * is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class OnlySelectLevel : MonoBehaviour
{

    public GameObject windowPanel, windowPanel2, tagLevel, tagLevelTxt, messageText, messageText2, centralHints, xbuttonX;

    /// <summary>
    /// Zero scale hides each element while keeping it active, so it can grow back in.
    /// </summary>
    public void initializeWindow()
    {
        if (windowPanel != null)
        {
            windowPanel.transform.localScale = new Vector3(0, 0, 0);
        }

        if (windowPanel2 != null)
        {
            windowPanel2.transform.localScale = new Vector3(0, 0, 0);
        }

        if (tagLevel != null)
        {
            tagLevel.transform.localScale = new Vector3(0, 0, 0);
        }

        if (tagLevelTxt != null)
        {
            tagLevelTxt.transform.localScale = new Vector3(0, 0, 0);
        }

        if (messageText != null)
        {
            messageText.transform.localScale = new Vector3(0, 0, 0);
        }
        if (messageText2 != null)
        {
            messageText2.transform.localScale = new Vector3(0, 0, 0);
        }
        if (centralHints != null)
        {
            centralHints.transform.localScale = new Vector3(0, 0, 0);
        }
        if (xbuttonX != null)
        {
            xbuttonX.transform.localScale = new Vector3(0, 0, 0);
        }
           
    }

    /// <summary>
    /// Start times are roughly 0 for the panel, 0.1 for the second panel and the tag (whose tween
    /// is delayed to 0.2), 0.2 for both texts, and 0.3 for the close button, second message and
    /// hints.
    /// </summary>
    IEnumerator showWinCoroutine()
    {
        if (windowPanel != null)
        {
            // OutBack overshoots past full size before settling at 1.
            windowPanel.transform.DOScale(new Vector3(1f, 1f, 1f), .58f).SetEase(Ease.OutBack);

        }
        yield return new WaitForSeconds(0.1f);
        if (windowPanel2 != null)
        {
            windowPanel2.transform.DOScale(new Vector3(1f, 1f, 1f), .58f).SetEase(Ease.OutBack);

        }
        if (tagLevel != null)
        {
            tagLevel.transform.DOScale(new Vector3(1f, 1f, 1f), .4f).SetEase(Ease.OutBack).SetDelay(.1f);

        }
        yield return new WaitForSeconds(0.1f);
        if (messageText != null)
        {
            messageText.transform.DOScale(new Vector3(1f, 1f, 1f), .7f).SetEase(Ease.OutBack);

        }
        if (tagLevelTxt != null)
        {
            tagLevelTxt.transform.DOScale(new Vector3(1f, 1f, 1f), .83f).SetEase(Ease.OutBack);

        }
        yield return new WaitForSeconds(0.1f);
        if (xbuttonX != null)
        {
            // The close button's 0.1-second tween makes it appear almost at once.
            xbuttonX.transform.DOScale(new Vector3(1f, 1f, 1f), .1f).SetEase(Ease.OutBack);
        }
        if (messageText2 != null)
        {
            messageText2.transform.DOScale(new Vector3(1f, 1f, 1f), .7f).SetEase(Ease.OutBack);

        }
        if (centralHints != null)
        {
            centralHints.transform.DOScale(new Vector3(1f, 1f, 1f), .7f).SetEase(Ease.OutBack);

        }

    }

    public void ShowWindow()
    {
        // Resetting first keeps each element popping from zero, even when the window is still
        // open.
        initializeWindow();
        StartCoroutine(showWinCoroutine());
    }

    public void closeWindow()
    {
        // Needs windowPanel assigned; the panel only shrinks and stays active afterward.
        if (windowPanel.activeSelf)
        {
            hideWindowObject();
        }
    }

    public void hideWindowObject()
    {


        if (windowPanel)
        {
            windowPanel.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.45f, 5, 0);
            // The punch lasts 0.45 seconds and the shrink starts at 0.4, so the shrink begins as
            // the punch ends.
            windowPanel.transform.DOScale(new Vector3(0f, 0f, 0f), .45f).SetEase(Ease.InCirc).SetDelay(.4f);
        }

    }

    public void hideWindowObject2()
    {
        if (windowPanel2 != null)
        {
            windowPanel2.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.45f, 5, 0);
            // OnComplete deactivates the panel only after it has shrunk to zero.
            windowPanel2.transform.DOScale(new Vector3(0f, 0f, 0f), .45f).SetEase(Ease.InCirc).SetDelay(.4f).OnComplete(disableWindow2);
        }

    }
    public void disableWindow2()
    {
        windowPanel2.SetActive(false);

    }


}
