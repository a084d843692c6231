/*
 * Switches the review board between the position captured in Awake and a point 5000 units to the
 * right, and changes its own label to HIDE or BOARD to match. Presses are ignored while the button
 * is locked or while the help panel is active. Hide collapses the board and locks it until Unlock.
 * A BingoBoardResetEvent shows the board again.
 */
using UnityEngine;

public class BingoReviewToggleButton : UIButton, IBingoEventListener
{
    public GameObject ReviewParent;

    public UILabel ToggleLabel;

    private Vector3 originalPosition;

    private bool isLocked;

    private bool isShown = true;

    private void Awake()
    {
        // The starting position is captured before any toggle moves the board, and
        // ToggleShown(true) always returns it here.
        originalPosition = ReviewParent.transform.localPosition;
        ToggleShown(onOff: true);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
    }

    private void ToggleShown(bool onOff)
    {
        if (onOff)
        {
            ToggleLabel.text = "HIDE";
            ReviewParent.transform.localPosition = originalPosition;
        }
        else
        {
            ToggleLabel.text = "BOARD";
            ReviewParent.transform.localPosition = Vector3.right * 5000f;
        }
    }

    public override void OnPress(bool isPressed)
    {
        // The toggle acts on release, and isShown is flipped before ToggleShown so the flag and
        // the board stay in step.
        if (!isLocked && !isPressed && !BingoGameControl.Instance.helpPanel.activeInHierarchy)
        {
            isShown = !isShown;
            ToggleShown(isShown);
        }
    }

    public void Hide()
    {
        if (isShown)
        {
            // Hide goes through OnPress. If the button is already locked or the help panel is
            // open, the board does not move, but the lock is still set.
            OnPress(isPressed: false);
        }
        isLocked = true;
    }

    public void Unlock()
    {
        isLocked = false;
    }

    private void OnDestroy()
    {
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            // A reset shows the board without touching isLocked, so a locked button stays locked
            // until Unlock.
            isShown = true;
            ToggleShown(true);
        }
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
        }
        return true;
    }
}
