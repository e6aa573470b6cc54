/*
 * Opens a gift when clicked. It starts the gift animator and hides the button, and 0.7 seconds
 * later shows the gift, enables its audio and hides the animation object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenGift : MonoBehaviour
{

    public GameObject AnimationGift, gift;
    public Button btn;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void click()
    {
        AnimationGift.GetComponent<Animator>().enabled = true;
        btn.gameObject.SetActive(false);
        // The 0.7-second wait lets the opening animation play before the swap.
        StartCoroutine(espera());

    }
    IEnumerator espera()
    {
        yield return new WaitForSeconds(.7f);
        // The gift object needs ShowGift and AudioSource components, or these lines throw.
        gift.GetComponent<ShowGift>().show();
        gift.GetComponent<AudioSource>().enabled = true;
        AnimationGift.SetActive(false);
    }
}
