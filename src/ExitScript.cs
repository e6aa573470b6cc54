/*
 * Handles the Escape key and the exit buttons. Escape opens this object's WindowAnimation exit
 * dialog when no window is listed and that dialog is closed. Otherwise it hides the last listed
 * window if that window is still open. YesExit quits the application.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitScript : MonoBehaviour
{

    #region Serialized Fields

    [SerializeField]
    private List<WindowAnimation> openWindows;

    #endregion

    #region Private Members

    private WindowAnimation exitAnimations;

    #endregion

    #region Properties

    public List<WindowAnimation> OpenWindows
    {
        get { return openWindows; }
    }

    #endregion

    #region Unity Methods

    private void Awake()
    {
        // Any list set in the Inspector is replaced here with an empty one, so windows have to be
        // added through OpenWindows at runtime.
        openWindows = new List<WindowAnimation>();
        exitAnimations = GetComponent<WindowAnimation>();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (openWindows.Count == 0 && exitAnimations.IsClosed)
            {
                exitAnimations.ShowWindow();
            }
            else if (openWindows.Count > 0)
            {
                // The last entry is treated as the top-most window, so windows must be appended in
                // the order they open.
                WindowAnimation topMostWindow = openWindows[openWindows.Count - 1];

                if (!topMostWindow.IsClosed)
                {
                    topMostWindow.HideWindow();
                }
            }
        }
    }

    #endregion

    #region Public Methods

    public void click()
    {
        exitAnimations.ShowWindow();
    }

    public void NoExit()
    {
        exitAnimations.HideWindow();
    }

    public void YesExit()
    {
        Application.Quit();
    }

    #endregion
}
