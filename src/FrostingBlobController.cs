/*
 * Runs one frosting blob. Start waits the bezier curve's duration, then reveals and plays the
 * particle system and fires the animator's drop trigger. It destroys the object two seconds later.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FrostingBlobController : MonoBehaviour
{
    [SerializeField] ParticleSystem partSystem;
    internal BezierCurvesBehaviour bezierCurve;
    private float duration;
    Color effectColor;

    private Animator animator;

    private MaterialPropertyChanger changer;
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Pushes the colour to the sprite and to the particle materials.
    /// </summary>
    public Color EffectColor
    {
        set {
            effectColor = value;

            spriteRenderer.color = effectColor;

            changer.NewColor = effectColor;
        }
    }

    private void Awake()
    {
        bezierCurve = GetComponent<BezierCurvesBehaviour>();
        animator = GetComponent<Animator>();
        
        // Passing true also finds the changer on an inactive child, before that child's own Awake
        // has run.
        changer = GetComponentInChildren<MaterialPropertyChanger>(true);

        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        duration = bezierCurve.bezierDuration;

        Invoke("PlayParticle", duration);
    }

    void PlayParticle()
    {
        partSystem.gameObject.SetActive(true);

        partSystem.Play();

        animator.SetTrigger("drop");

        // Method names are looked up by string, so renaming Destroy breaks this call.
        Invoke("Destroy", 2f);
    }

    void Destroy()
    {
        Destroy(gameObject);
    }
}
