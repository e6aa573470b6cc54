/*
 * Spins this object about z every frame at 100 plus speedUp degrees per second. speedUPFan turns
 * on the wind object and starts a chain of coroutines. Every 0.1 s the chain raises speedUp by 100
 * until it reaches maxSpeed, then lowers it the same way to zero and turns wind off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fan : MonoBehaviour
{
    private Vector3 angle;                      // initial rotation
    public float speedUp;                       // rotation speed
    public Transform wind;                      // PS and collider

    // Start is called before the first frame update
    void Start()
    {
        angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        angle.z += Time.deltaTime * (100 + speedUp);
        transform.eulerAngles = angle;
    }

    public void speedUPFan(float maxSpeed)
    {
        // From 0 with maxSpeed 300, speedUp goes 100, 200, 300, then 200, 100, 0, and wind turns
        // off at about 0.8 s. A maxSpeed of 250 overshoots to 300, and a second call runs a
        // parallel chain.
        StartCoroutine(speedUpCoroutine(maxSpeed));
        wind.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Coroutine for smoth speed incrementation
    /// </summary>
    /// <param name="maxSpeed"></param>
    /// <returns></returns>
    IEnumerator speedUpCoroutine(float maxSpeed)
    {
        yield return new WaitForSeconds(0.1f);

        // check if the speed has reached max speed
        if (speedUp < maxSpeed)
        {
            speedUp += 100;
            StartCoroutine(speedUpCoroutine(maxSpeed));
        }
        else
        {
            StartCoroutine(speedDownCoroutine());
        }
    }

    /// <summary>
    /// Coroutine for smoth speed decrease
    /// </summary>
    /// <returns></returns>
    IEnumerator speedDownCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        // check if the speed is 0
        if(speedUp > 0)
        {
            speedUp -= 100;
            StartCoroutine(speedDownCoroutine());
        }
        else
        {
            wind.gameObject.SetActive(false);
        }
    }
}
