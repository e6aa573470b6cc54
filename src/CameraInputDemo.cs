/*
 * Holds a splineMove paused at its start and resumes it when the Up arrow is pressed. While the
 * move is paused, ended or not yet created, OnGUI draws a box on the right edge with infoText,
 * which ShowInformation can replace at runtime.
 */
using DG.Tweening;
using SWS;
using UnityEngine;

public class CameraInputDemo : MonoBehaviour
{
    // owned move
    private splineMove myMove;

    // demo info
    public string infoText = "Welcome to this customized input example";

    /// <summary>
    /// Update and OnGUI both read myMove.tween, so the move is started first to build it and then
    /// paused at once.
    /// </summary>
    void Start ()
    {
        // get move
        myMove = gameObject.GetComponent<splineMove>();

        // start move
        myMove.StartMove();

        // instantly pause it
        myMove.Pause();
    }

    /// <summary>
    /// The Up arrow is checked only while a tween exists and is stopped, so pressing it during
    /// playback does nothing.
    /// </summary>
    void Update ()
    {
        // nothing to do if there is no move or it is already playing
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;

        // resume (same as key "up arrow")
        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }

    /// <summary>
    /// The box also shows when no tween exists yet, since only a playing tween returns early.
    /// </summary>
    void OnGUI()
    {
        // this window is not interesting for this customized input demo
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        // key info box which appears when move paused
        GUI.Box(new Rect(Screen.width - 150, Screen.height/2, 150, 100), string.Empty);

        // key info text
        Rect infoWindow = new Rect(Screen.width - 130, Screen.height/2 + 10, 110, 90);
        GUI.Label(infoWindow, infoText);
    }

    /// <summary>
    /// Shows information text on info box.
    /// </summary>
    public void ShowInformation(string text)
    {
        // set information text
        infoText = text;
    }
}
