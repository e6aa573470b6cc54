/*
 * Cycles a shine image: for pulseDuration seconds its alpha follows pulseCurve while it spins
 * about z at rotateSpeed degrees per second, then it rests for waitingTime seconds and repeats.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shine_RotateScale : MonoBehaviour
{
    Image shineColor;

    public AnimationCurve pulseCurve;
    public float pulseDuration;

    public float rotateSpeed = 5f;
    public float waitingTime = 3f;

    float alphaSpeed;
    float t;

    bool wait;
    float time;
    
    void Start()
    {
        shineColor = gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;

        if (t < pulseDuration)
        {
            alphaSpeed = pulseCurve.Evaluate(t / pulseDuration);
            Color newColor = shineColor.color;
            newColor.a = alphaSpeed;
            shineColor.color = newColor;

            transform.Rotate(Vector3.forward * (rotateSpeed * Time.deltaTime));
        }
        else
        {
            
                time += Time.deltaTime;
            // E.g. pulseDuration 2 and waitingTime 3 give two seconds of pulse and spin, then
            // about three of rest during which the alpha keeps its last value.
            if(time > waitingTime)
            {
                 t = 0f;
             time = 0f;
            }
            
        }
    }
}
