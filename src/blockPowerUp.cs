/*
 * Animates a power-up block with an endless pulse chosen by powerUpType and switches which child
 * meshes are shown. Start records the x scale as originalScale and starts the pulse.
 * setIndividual, setCombo and setMeshByTarget are called from outside to pick the visible parts.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class blockPowerUp : MonoBehaviour {

    public int powerUpType;
    [HideInInspector]public int colorTarget;

    [HideInInspector] public float originalScale = 1f;

    public Transform[] meshByTarget;
    public Transform individualPart,comboPart;

    void Start () {
        originalScale = transform.localScale.x;
        beatPowerUp();
    }

    public void setIndividual()
    {
       individualPart.gameObject.SetActive(true);
       comboPart.gameObject.SetActive(false);
    }

    public void setCombo()
    {
        individualPart.gameObject.SetActive(false);
        comboPart.gameObject.SetActive(true);
    }

    public void setMeshByTarget()
    {
        if (meshByTarget != null)
        {
            for (int i = 0; i < meshByTarget.Length; i++)
            {
                // Only the mesh whose index equals colorTarget stays active; an out-of-range
                // colorTarget hides every entry.
                if (i == colorTarget) meshByTarget[i].gameObject.SetActive(true);
                else meshByTarget[i].gameObject.SetActive(false);
            }
        }
    }

    public void beatPowerUp()
    {
        // Types 1 to 4 pick a horizontal, vertical or two-axis beat, or a y-axis shake; any other
        // value falls back to the horizontal beat.
        switch (powerUpType){
            case 1:
                StartCoroutine(horizontalBeatCoroutine());
                break;
            case 2:
                StartCoroutine(verticalBeatCoroutine());
                break;
            case 3:
                StartCoroutine(beatCoroutine());
                break;
            case 4:
                StartCoroutine(shakeCoroutine());
                break;
            default:
                StartCoroutine(horizontalBeatCoroutine());
                break;
        }
    }

    IEnumerator horizontalBeatCoroutine()
    {
        // With an originalScale of 0.9 the x punch is -0.3. The punch lasts 1 second and the wait
        // 2, so each cycle pulses, rests 1 second, then starts a fresh copy of itself. This
        // repeats until the object is disabled or destroyed.
        transform.DOPunchScale(new Vector3((-1*originalScale)/3f,-0.1f,-0.1f), 1f, 5, 0.3f);
        yield return new WaitForSeconds(2f);
        StartCoroutine(horizontalBeatCoroutine());
    }

    IEnumerator verticalBeatCoroutine()
    {
        transform.DOPunchScale(new Vector3(-0.1f, -0.1f, -1f * originalScale/3f), 1f, 5, 0.3f);
        yield return new WaitForSeconds(2f);
        StartCoroutine(verticalBeatCoroutine());
    }

    IEnumerator beatCoroutine()
    {
        transform.DOPunchScale(new Vector3(-1 * originalScale / 3f, -0.1f, -1f * originalScale / 3f), 1f, 5, 0.3f);
        yield return new WaitForSeconds(2f);
        StartCoroutine(beatCoroutine());
    }

    IEnumerator shakeCoroutine()
    {
        transform.DOPunchRotation(new Vector3(0f, 30f, 0f), 1f, 5, 0.3f);
        yield return new WaitForSeconds(2f);
        StartCoroutine(shakeCoroutine());
    }
}
