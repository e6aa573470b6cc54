/*
 * Slides a level sign in and out with Animator triggers and picks the banner picture by shifting
 * its material's texture offset. Only one SendIn can play until checkInAnim marks the sign ready
 * again.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MapSignController : MonoBehaviour
{
    [SerializeField] private Material banerMaterial;
    [SerializeField] private int currentLevel;

    private Animator animator;

    public bool canPlayIn = true;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        animator.enabled = false;
        canPlayIn = true;
    }

    [ContextMenu("Play In")]
    private void PlayIn()
    {
        PlayIn(currentLevel);
    }

    public void PlayIn(int level)
    {
        // Clears any pending SendOut first so that a leftover trigger does not send the sign
        // straight back out.
        animator.ResetTrigger("SendOut");
        if (canPlayIn)
        {
            canPlayIn = false;
            currentLevel=level;
            SetBaner(level);
            animator.enabled = true;
            animator.SetTrigger("SendIn");
        }
    }

    [ContextMenu("Play Out")]
    public void PlayOut()
    {
            animator.SetTrigger("SendOut");
    }

    public void checkInAnim()
    {
        canPlayIn = true;
    }

    private void SetBaner(int level)
	{
        // Two levels share each column step of 0.125. Level 5 gives x = -0.125*2 = -0.25 and y =
        // -0.5, and level 4 gives x = -0.25 and y = 0.
        Vector2 vector = new Vector2(
            -0.125f * Mathf.Floor(level / 2f),
            ( level % 2 == 0 ? 0 : -0.5f));
        banerMaterial.SetTextureOffset("_MainTex", vector);
    }

    
}
