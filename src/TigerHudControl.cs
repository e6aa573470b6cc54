/*
 * Moves a second tiger figure between a hidden spot and two show spots. The megaphone path slides
 * in, roars, then slides back a second later. The celebration path rises to winPosition, loops a
 * random cheer, and snaps back to hidePosition after 4.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class TigerHudControl : MonoBehaviour
{
    public SkeletonGraphic spineTiger;

    public Transform hidePosition;
    public Transform megaphonePosition;
    public Transform winPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void playTigerMegaphone() {
        // roarTiger runs only when the 0.33-second slide-in completes.
        transform.DOMove(megaphonePosition.position, 0.33f).OnComplete(roarTiger).SetEase(Ease.InQuart, 1, -1);
    }

    public void roarTiger() {

        spineTiger.AnimationState.SetAnimation(0, "Megafono", false);

        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.megaphonePU, GameControll.instance.soundControll.transform.position);

        // Starts the one-second wait that sends the figure back to hidePosition.
        StartCoroutine(hideTigerCoroutine());
    }

    IEnumerator hideTigerCoroutine()
    {
        yield return new WaitForSeconds(1f);

        transform.DOMove(hidePosition.position, 0.33f).SetEase(Ease.InQuart, 1, -1);
    }

    public void playTigerCelebration() {

        // Integer Random.Range excludes 3, so each of the three cheers is equally likely.
        int idCel = Random.Range(0, 3);

        if (idCel == 0)
        {
            spineTiger.AnimationState.SetAnimation(0, "Cheer", true);
        }
        else if (idCel == 1)
        {
            spineTiger.AnimationState.SetAnimation(0, "Cheer_v2", true);
        }
        else if (idCel == 2)
        {
            spineTiger.AnimationState.SetAnimation(0, "Cheer_v3", true);
        }
 
 
        // Only y is tweened, so the figure keeps its current x.
        transform.DOMoveY(winPosition.position.y, 0.5f).SetEase(Ease.OutCirc, 1, -1);

        StartCoroutine(hide2TigerCoroutine());
    }

    IEnumerator hide2TigerCoroutine()
    {
        yield return new WaitForSeconds(4.5f);

        // Snaps back without a tween. The looping cheer keeps playing on the skeleton.
        transform.position = hidePosition.position;
    }
}
