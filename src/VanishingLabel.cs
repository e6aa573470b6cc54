/*
 * Shows an "X n" count at a world position and then makes it vanish. playVanishingLabel resets the
 * container and both TextMesh labels, then uses iTween to move the container from originPos to
 * finalPos, grow it to 1.5 times its size and fade the text and shadow to transparent, all over
 * one second. A coroutine then forces both alphas to 0 after 1.1 seconds. A value of zero or less
 * shows nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VanishingLabel : MonoBehaviour
{

    public Transform textLabel;
    public Transform shadowLabel;
    public Transform textContainer;
    public Transform originPos;
    public Transform finalPos;
    private void Start()
    {
    }

    private void Update()
    {

    }

    public void playVanishingLabel( Vector3 showPosition, int labelValue )
    {
        if ( labelValue>0 )
        {
            // Cancels the tweens from an earlier call so that a new value restarts the animation
            // from the beginning instead of fighting the old tweens.
            iTween.Stop(textContainer.gameObject);
            iTween.Stop(textLabel.gameObject);
            iTween.Stop(shadowLabel.gameObject);

            this.transform.position = showPosition;
            textContainer.position = originPos.position;
            // Scale is reset to 1 here because the previous run left it at 1.5.
            textContainer.localScale = new Vector3(1,1,1);

            textLabel.GetComponent<TextMesh>().text = "X "+ labelValue;
            shadowLabel.GetComponent<TextMesh>().text = "X "+ labelValue;
            
            // Only alpha changes; red, green and blue are read back from the current material
            // colour. Reading Renderer.material gives each label its own material instance, so
            // other objects that share the material are unaffected.
            textLabel.GetComponent<Renderer>().material.color =
                    new Color(textLabel.GetComponent<Renderer>().material.color.r,
                    textLabel.GetComponent<Renderer>().material.color.g,
                    textLabel.GetComponent<Renderer>().material.color.b,
                    1);

            shadowLabel.GetComponent<Renderer>().material.color =
                    new Color(shadowLabel.GetComponent<Renderer>().material.color.r,
                    shadowLabel.GetComponent<Renderer>().material.color.g,
                    shadowLabel.GetComponent<Renderer>().material.color.b,
                    1);


			Hashtable parametros = new	Hashtable();
			parametros.Add("easetype", iTween.EaseType.linear);
			parametros.Add("time",1f);
			parametros.Add("position", finalPos.position);

			iTween.MoveTo(textContainer.gameObject, parametros);

			Hashtable parametros2 = new Hashtable();
			parametros2.Add("easetype", iTween.EaseType.linear);
			parametros2.Add("time",1f);
			parametros2.Add("scale", new Vector3(1.5f,1.5f,1.5f));

			// Move, scale and both fades all last 1 second, so they finish together.
			iTween.ScaleTo(textContainer.gameObject, parametros2);


            iTween.ColorTo(textLabel.gameObject,
                new Color(textLabel.GetComponent<Renderer>().material.color.r,
                        textLabel.GetComponent<Renderer>().material.color.g,
                        textLabel.GetComponent<Renderer>().material.color.b,
                        0), 
                        1);

            iTween.ColorTo(shadowLabel.gameObject,
                         new Color(shadowLabel.GetComponent<Renderer>().material.color.r,
                         shadowLabel.GetComponent<Renderer>().material.color.g,
                         shadowLabel.GetComponent<Renderer>().material.color.b,
                         0),
                         1);
            StartCoroutine(resetCoroutine());
        }
    }

    IEnumerator resetCoroutine()
    {
        // Waits slightly longer than the 1-second tweens, then sets alpha to 0 directly so that
        // both labels end fully hidden.
        yield return new WaitForSeconds(1.1f);
        textLabel.GetComponent<Renderer>().material.color =
                new Color(textLabel.GetComponent<Renderer>().material.color.r,
                textLabel.GetComponent<Renderer>().material.color.g,
                textLabel.GetComponent<Renderer>().material.color.b,
                0);

        shadowLabel.GetComponent<Renderer>().material.color =
                new Color(shadowLabel.GetComponent<Renderer>().material.color.r,
                shadowLabel.GetComponent<Renderer>().material.color.g,
                shadowLabel.GetComponent<Renderer>().material.color.b,
                0);
    }
}
