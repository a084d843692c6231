/*
 * Shows a button that ends the game at once, offered while a finished game's end panel is up. It
 * appears on BingoGameFinishedEvent and hides on continue or on the end animation, which includes
 * the one it sends itself.
 */
using UnityEngine;

public class BingoForceFinishButton : UIButton, IBingoEventListener
{
    public string soundClip;

    /// <summary>
    /// Registers before hiding itself, so events can still show the button again later.
    /// </summary>
    void Awake()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameEndAnimationEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
        HideButton();
    }

    /// <summary>
    /// On release, sends the end animation and then plays the sound, if a clip name is set.
    /// </summary>
    public override void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameEndAnimationEvent());
            if (soundClip != "")
            {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(soundClip));
            }
        }
    }

    void HideButton()
    {
        gameObject.SetActive(false);
    }

    void ShowButton()
    {
        gameObject.SetActive(true);
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// The result is always false, so other listeners still receive the event.
    /// </summary>
    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            ShowButton();
        }

        if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            HideButton();
        }

        if (evt.GetType() == typeof(BingoGameEndAnimationEvent))
        {
            HideButton();
        }

        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameEndAnimationEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
        }
        return true;
    }
}
