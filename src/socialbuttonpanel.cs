/*
 * Thin wrapper over a WindowAnimation: both open entry points call ShowWindow, both close ones
 * call HideWindow, and Start fills the follow label with localized text.
 */
using UnityEngine;
using UnityEngine.UI;


public class socialbuttonpanel : MonoBehaviour
{
    public WindowAnimation follow;
    public Text followtxt;



    public void openclick()
    {
        follow.ShowWindow();
    }

    public void openWindow()
    {
        follow.ShowWindow();
    }


    public void closeclick()
    {
        follow.HideWindow();
    }


    public void hideBlackPanel()
    {
        follow.HideWindow();
    }

    void Start()
    {
      followtxt.text = GameControll.instance.dataBase.getInGameText("getFollow25");
    }
}
