/*
 * Shows a gift box opening. Open swaps the single closed gift for the separate top, bottom and
 * inside parts and fires the Animator's Open trigger. showGift, hideGift and StartFlaresAnimations
 * let other code switch the parts and start every child flare.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class GiftBoxController : MonoBehaviour
{
    [SerializeField] private GameObject top;
	[SerializeField] private GameObject buttom;
	[SerializeField] private GameObject inside;
    [SerializeField] private GameObject singleGift;
    private Animator animator;
    private FlareRotationController[] flares;

    private void Awake()
    {
        animator      = GetComponent<Animator>();
        // Passing true also collects flares on children that are inactive now, so those flares
        // still get StartAnimations.
        flares        = GetComponentsInChildren<FlareRotationController>(true);
    }

    [ContextMenu("Open Gift")]
    public void Open()
    {
        singleGift.SetActive(false);
		top.SetActive(true);
		buttom.SetActive(true);
		inside.SetActive(true);
		animator.SetTrigger("Open");
    }

    [ContextMenu("Close Gift")]
    public void Close()
    {
        animator.SetTrigger("Close");
    }
    public void showGift()
    {
        singleGift.SetActive(true);
    }
    public void hideGift()
    {
        top.SetActive(false);
        buttom.SetActive(false);
        inside.SetActive(false);
        singleGift.SetActive(false);
    }

    public void StartFlaresAnimations()
    {
        foreach (FlareRotationController flareRotationController in flares)
        {
            flareRotationController.StartAnimations();
        }
    }

}
