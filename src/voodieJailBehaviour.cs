/*
 * Makes the object wobble now and then. After a random wait of 3 to 20 seconds it punches its x
 * rotation and plays one of two jail sounds. The sounds alternate, and the shake repeats every 10
 * seconds plus that same wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class voodieJailBehaviour : MonoBehaviour
{
    private int rand;
    private bool sound;
    private void Start()
    {
        int manage = (int)Random.Range(0f, 4f);
        // Random.Range with floats can return 4, so truncation gives 0 to 4. That makes roughly
        // three objects in four start with the first sound.
        if(manage <= 2){
            sound = true;
        }else{
            sound = false;
        }
        StartCoroutine(startShakeCoroutine());
    }

    private IEnumerator startShakeCoroutine()
    {
        rand = (int)Random.Range(3f, 20f);
        yield return new WaitForSeconds (rand);
        StartCoroutine (shakeCoroutineX ());

    }

    private IEnumerator shakeCoroutineX ()
	{
        this.transform.DOPunchRotation(new Vector3(15,0,0),1f,5,.3f);
        if(sound){
            GameControll.instance.soundControll.execSound(GameControll.instance.soundControll.jailMove);
        }else{
            GameControll.instance.soundControll.execSound(GameControll.instance.soundControll.jailMove2);
        }

        sound = !sound;

        // For example, a wait of 7 gives the first shake at 7 s and the following shakes every 17
        // s.
        yield return new WaitForSeconds (10+rand);
        StartCoroutine (shakeCoroutineX ());

	}

}
