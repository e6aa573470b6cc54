/*
 * Groups one roulette variant's scene objects so RouletteController can pull its wheel, lights,
 * texts, timer and panels from a single component.
 */
using UnityEngine;

public class RouletteReferenceHolder : MonoBehaviour
{
    public WheelController wheelController;
    public Transform rouletteObject;
    public GameObject rouletteTitle;
    public LightsController lightsController;
    public GameObject TryTomorrowObject;
    public UnityEngine.UI.Text messageText;
    public GameObject timerBar;
    public UnityEngine.UI.Text timerText;
    public GameObject changingObject;
    public WindowAnimation infoPanel;
}
