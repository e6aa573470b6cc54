/*
 * Base for main-menu buttons that can be locked. Setting ButtonState swaps the label for a lock
 * badge showing the level after unlockLvl. ShowWindow shines and shakes a locked button, or opens
 * its window when unlocked. Awake caches the child Button and the lock Text, Start fills the label
 * by key, and subclasses may override each step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    [SerializeField] protected GameObject lockObject;
    [SerializeField] protected Text buttonText;
    [SerializeField] protected string buttonTextKey;
    [SerializeField] protected WindowAnimation windowToManage;
    [SerializeField] protected UIUVShineController shineController;
    [SerializeField] protected UIObjectShaker shakerController;
    [Space]
    [SerializeField] protected ButtonStates buttonState;
    public enum ButtonStates
    {
        Locked,
        Spin,
        Video,
        active = Spin,
        inactive = Video
    }

    /// <summary>
    /// The property has only a setter, and that setter runs SetLocks, so assign it after Awake has
    /// cached lockText.
    /// </summary>
    public ButtonStates ButtonState
    {
        set
        {
            buttonState = value;
            // Only Locked counts as locked; Spin and Video both unlock the button.
            isLocked = buttonState == ButtonStates.Locked;
            SetLocks(isLocked);
        }
    }

    internal Text lockText;
    protected Button iconButton;

    protected bool isLocked;

    /// <summary>
    /// With the default of 10, the badge reads "LVL 11".
    /// </summary>
    internal int unlockLvl = 10;

    public bool IsLocked
    {
        get { return isLocked; }
    }

    protected virtual void Awake()
    {
        iconButton = GetComponentInChildren<Button>();
        // Passing true finds the Text even while lockObject is inactive.
        lockText = lockObject.GetComponentInChildren<Text>(true);
    }

    protected virtual void Start()
    {
        if (!string.IsNullOrEmpty(buttonTextKey))
            buttonText.text = GameControll.instance.dataBase.getInGameText(buttonTextKey);
    }

    public virtual void ShowWindow()
    {
        if (isLocked)
        {
            shineController.IsEffectActive = true;
            shakerController.Shake();
        }
        else
        {
            // An unlocked button with no window assigned does nothing.
            if (windowToManage != null)
                windowToManage.ShowWindow();
        }
    }

    protected virtual void SetLocks(bool isLocked)
    {
        buttonText.gameObject.SetActive(!isLocked);
        lockObject.SetActive(isLocked);

        if (isLocked)
            lockText.text = "LVL " + (unlockLvl + 1);
    }
}
