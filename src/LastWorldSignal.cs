/*
 * Switches between two signs every five seconds while the object lives. Start hides both signs,
 * then runs ChangeSign. ChangeSign flips isDlcActive on each pass, so the DLC sign appears first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LastWorldSignal : MonoBehaviour {
    [SerializeField]
    private GameObject EndlessSign;
    [SerializeField]
    private GameObject DlcSign;
    public bool isDlcActive;

    // Use this for initialization
    void Start () {
        isDlcActive = false;
        EndlessSign.SetActive(false);
        DlcSign.SetActive(false);
        StartCoroutine(ChangeSign());
    }
    private void OnDestroy()
    {
        StopCoroutine(ChangeSign());
    }
    IEnumerator ChangeSign()
    {
        while (true)
        {
            if (!isDlcActive)
            {
                EndlessSign.SetActive(false);
                DlcSign.SetActive(true);
                isDlcActive = true;
            }
            else
            {
                DlcSign.SetActive(false);
                EndlessSign.SetActive(true);
                isDlcActive = false ;
            }
            // The wait comes after the switch, so the first sign appears at once.
            yield return new WaitForSeconds(5f);
        }
    }
}
