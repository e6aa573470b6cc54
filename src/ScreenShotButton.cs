/*
 * Map screenshot button that starts a postcard capture when shown unlocked, and writes a fixed
 * lock label when it was locked from the map.
 */
using UnityEngine;

public class ScreenShotButton : ButtonController {
    [SerializeField]
    private PostCardsController postCardController;

    [SerializeField]
    private bool afterLock;
    public override void ShowWindow () {
        base.ShowWindow ();
        // Runs after the base call, so the lock state it reads is the one the base leaves.
        if (!isLocked) {
            postCardController.TakeMapScreenshoot ();
        }
    }
    /// <summary>
    /// afterLock swaps in a fixed label after the base sets the lock text.
    /// </summary>
    protected override void SetLocks (bool isLocked) {
        base.SetLocks (isLocked);
        if (afterLock) {
            lockText.text = "LOCKED";
        }

    }

    [ContextMenu ("Unlock Button")]
    public void UnlockButton()
    {
        ButtonState = ButtonController.ButtonStates.Spin;
    }
    /// <summary>
    /// Differs from StartLockButton only in setting afterLock, which changes the lock label.
    /// </summary>
    [ContextMenu("Lock Button in map")]
    public void LockButton()
    {
        afterLock = true;
        ButtonState = ButtonController.ButtonStates.Locked;
    }

    [ContextMenu("Lock Button start")]
    public void StartLockButton() 
    {
        afterLock = false;
        ButtonState = ButtonController.ButtonStates.Locked;
    }
}
