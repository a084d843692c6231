/*
 * Steps the shared game speed index up or down, depending on this button's direction, and shows
 * the index as lit pips. Pips are redrawn on startup and on every speed-change or start-animation
 * event, so paired buttons stay in sync.
 */
using UnityEngine;

public class BingoGameSpeedButton : UIButton, IBingoEventListener
{
    public GameObject[] speedPips;
    public int speedDirection;

    void Awake()
    {
        UpdatePips();

        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoChangeGameSpeedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartAnimationFinishedEvent");
    }

    /// <summary>
    /// Presses are ignored during a minigame. A direction of zero leaves the index unchanged but
    /// still plays the decrement sound.
    /// </summary>
    public override void OnPress(bool isPressed)
    {
        if (BingoGameControl.Instance.IsMinigame)
        {
            return;
        }

        if (!isPressed)
        {
            CycleSpeed();

            if (speedDirection > 0)
            {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BetIncrement"));
            }
            else
            {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BetDecrement"));
            }
        }
    }

    /// <summary>
    /// Lights pips 0 through the index and turns off the rest; with index 2 and five pips, pips 0–2
    /// are on and 3–4 are off. The index must be below the pip count.
    /// </summary>
    void UpdatePips()
    {
        int i;
        int speedIndex = BingoGameControl.Instance.GameSpeedIndex;
        for (i = 0; i <= speedIndex; ++i)
        {
            speedPips[i].SetActive(true);
        }
        for (; i < speedPips.Length; ++i)
        {
            speedPips[i].SetActive(false);
        }
    }

    /// <summary>
    /// No bound is applied here; the value goes straight to GameSpeedIndex.
    /// </summary>
    void CycleSpeed()
    {
        int index = BingoGameControl.Instance.GameSpeedIndex;
        if (speedDirection > 0)
        {
            index++;
        }
        if (speedDirection < 0)
        {
            index--;
        }
        BingoGameControl.Instance.GameSpeedIndex = index;
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Every registered event only needs a redraw.
    /// </summary>
    public bool HandleEvent(IBingoEvent evt)
    {
        UpdatePips();
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartAnimationFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoChangeGameSpeedEvent");
        }
        return true;
    }
}
