/*
 * Extends ButtonController for a roulette button. The IsPremium setter toggles the light bulbs and
 * swaps the roulette images for premium sprites, and locking the button freezes its icon
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;


public class RouletteButtonController : ButtonController {

     [Header("Roulette Graphics")]
    [SerializeField]
    private bool isPremium;

    [SerializeField]
    private Image[] rouletteImages;
    [SerializeField]
    private Sprite[] premiumSprites;
    [SerializeField]
    private GameObject lightBulbs;

    private Animator iconAnimator;

    public bool IsPremium {
        set {
        
            isPremium = value;
            lightBulbs.SetActive(isPremium);
            // Needs a premium sprite for each roulette image; the sprites are swapped even when
            // the value is false.
            for (int i = 0; i < rouletteImages.Length; i++)
                rouletteImages[i].sprite = premiumSprites[i];
        }
    }

    protected override void Awake()
    {
        base.Awake();
        iconAnimator = GetComponentInChildren<Animator>();
    }

    protected override void Start()
    {
        base.Start();
        IsPremium = true;
    }

    protected override void SetLocks(bool isLocked)
    {
        base.SetLocks(isLocked);

        iconAnimator.enabled = !isLocked;
        if (!isLocked)
            iconAnimator.SetBool("Spin", buttonState == ButtonStates.Spin);
    }
}
