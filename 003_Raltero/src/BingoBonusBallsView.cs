/*
 * Shows the bonus balls a player earns in a bingo round, driven by events from the scene's
 * BingoEventManager. Bingo events trigger a recount of bingos across all cards, which raises one
 * bonus event per newly earned ball. Each bonus event adds to a queue that a single coroutine
 * drains, spawning one ball per step with a pause between them. Filling the last slot plays a
 * six-second max-out animation while the game is paused for fanfare. Calling a bonus ball swaps
 * the first live ball for its spent counterpart. Setup or reset events clear everything and also
 * allocate the ball array the other methods depend on.
 */
using UnityEngine;
using System.Collections;

public class BingoBonusBallsView : MonoBehaviour, IBingoEventListener
{
    public GameObject bonusBallPrefab;
    public GameObject maxBonusBallsAnimPrefab;
    /// <summary>
    /// Slot i holds live ball i, and spentBonusBalls[i] is its used-up counterpart; loops over both
    /// stop at the shorter array.
    /// </summary>
    public GameObject[] bonusBallSlots;
    public GameObject[] spentBonusBalls;
    /// <summary>
    /// Created by ClearBonusBalls with one entry per slot and null until then, so a setup or reset
    /// event must arrive before any ball is added or consumed.
    /// </summary>
    private GameObject[] bonusBalls;
    private GameObject maxBonusBallsAnim;
    /// <summary>
    /// Balls earned so far, capped at MAX_BONUS_BALLS; updated by CountCurrentBonusBalls, not by
    /// AddBonusBall.
    /// </summary>
    private int totalBonusBalls;
    private const int MAX_BONUS_BALLS = 10;
    /// <summary>
    /// Balls waiting to be spawned: incremented once per BingoGotBonusEvent and drained one at a
    /// time by BonusBallQueue.
    /// </summary>
    private int bonusBallsAnimQueue;
    /// <summary>
    /// True while a BonusBallQueue loop is draining, so later starts exit at once and leave their
    /// count to the running loop.
    /// </summary>
    private bool queueLoopInProgress = false;

    void Awake()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoGameSetupEvent).Name);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoGotBonusEvent).Name);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoBoardResetEvent).Name);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoCallBonusBallEvent).Name);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoGotBingoEvent).Name);
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoGotBonusBingoEvent).Name);
    }

    // This loop prevents Mean Reds and makes the aniamtions space themselves out
    IEnumerator BonusBallQueue()
    {
        if( queueLoopInProgress )
        {
            yield break;
        }
        queueLoopInProgress = true;
        while( bonusBallsAnimQueue > 0 )
        {
            AddBonusBall();
            --bonusBallsAnimQueue;
            // Pauses between spawns for at most 3 seconds, but only while fewer than
            // MAX_BONUS_BALLS are earned; once the cap is reached, the rest of the queue spawns
            // without waiting.
            if( totalBonusBalls < MAX_BONUS_BALLS )
            {
                yield return new WaitForSeconds(Mathf.Min(3f, BingoGameControl.Instance.GameSpeed));
            }
        }

        queueLoopInProgress = false;
        yield break;
    }

    void AddBonusBall()
    {
        // Fills the first slot that has neither a live ball nor a visible spent ball, so consumed
        // slots stay used until a clear.
        for (int i = 0; i < bonusBallSlots.Length && i < spentBonusBalls.Length; i++)
        {
            if (!bonusBalls[i] && !spentBonusBalls[i].activeSelf)
            {
                bonusBalls[i] = GameObject.Instantiate(bonusBallPrefab, Vector3.zero, Quaternion.identity);
                // The prefab's scale is saved and restored because assigning transform.parent
                // keeps world scale, which would change localScale under the slot.
                Vector3 objectScale = bonusBalls[i].transform.localScale;
                bonusBalls[i].transform.parent = bonusBallSlots[i].transform;
                bonusBalls[i].transform.localPosition = Vector3.zero;
                bonusBalls[i].transform.localScale = objectScale;

                // Filling the last slot plays the max-out animation and its two audio cues instead
                // of the normal bonus-ball sound.
                if (i >= bonusBalls.Length - 1)
                {
                    ShowMaxBonusBallsAnimation();
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BonusBallMax", .5f));
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("MaxedOut", 2f));
                }
                else
                {
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BonusBall", .5f));
                }

                break;
            }
        }
    }

    void ConsumeBonusBall()
    {
        StartCoroutine("AnimateBonusBallOut");
    }

    IEnumerator AnimateBonusBallOut()
    {
        yield return new WaitForSeconds(Time.deltaTime);

        // Consumes the lowest-index active ball, showing the spent ball in its place.
        for (int i = 0; i < bonusBalls.Length && i < spentBonusBalls.Length; i++)
        {
            if (bonusBalls[i] != null && bonusBalls[i].activeSelf)
            {
                spentBonusBalls[i].SetActive(true);
                bonusBalls[i].SetActive(false);
                break;
            }
        }
    }

    void ShowMaxBonusBallsAnimation()
    {
        // Hides every slot except the last during the animation; KillMaxBonusBallsAnimation
        // reactivates the same range.
        for( int i = 0; i < bonusBallSlots.Length - 1; ++i )
        { 
            bonusBallSlots[i].SetActive(false);
        }
        
        // Spawned under this view but keeps the prefab's own local position and scale across the
        // reparent.
        maxBonusBallsAnim = Instantiate(maxBonusBallsAnimPrefab, Vector3.zero, Quaternion.identity);
        Vector3 objectScale = maxBonusBallsAnim.transform.localScale;
        Vector3 objectPos = maxBonusBallsAnim.transform.localPosition;
        maxBonusBallsAnim.transform.parent = transform;
        maxBonusBallsAnim.transform.localPosition = objectPos;
        maxBonusBallsAnim.transform.localScale = objectScale;
		// Pauses play for the fanfare; the matching unpause is sent six seconds later from
		// KillMaxBonusBallsAnimation.
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, true));

        Invoke("KillMaxBonusBallsAnimation", 6f);
    }

    void KillMaxBonusBallsAnimation()
    {
        for (int i = 0; i < bonusBallSlots.Length - 1; ++i)
        {
            bonusBallSlots[i].SetActive(true);
        }
        if (maxBonusBallsAnim != null)
        {
            maxBonusBallsAnim.transform.parent = null;
            Destroy(maxBonusBallsAnim);
        }
		SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, false));
    }

    void ClearBonusBalls()
    {
        if (bonusBalls == null) 
        {
            bonusBalls = new GameObject[bonusBallSlots.Length];
        }
        foreach( GameObject b in bonusBalls )
        {
            if (b != null)
            {
                // Detached first because Destroy only takes effect at frame end, so the ball
                // leaves the slot hierarchy immediately.
                b.transform.parent = null;
                Destroy(b);
            }
        }
        foreach (GameObject g in spentBonusBalls)
        {
            g.SetActive(false);
        }

        // Clearing the queue and flag lets the next bonus start a fresh loop.
        bonusBallsAnimQueue = 0;
        queueLoopInProgress = false;

        totalBonusBalls = 0;
    }

    void OnDestroy()
    {
        CleanupListeners();
    }

    void CountCurrentBonusBalls()
    {
        // Count most recent bonus balls
        int newBonusBalls = 0;
        // Sums bingos over all cards. Example: totalBonusBalls is 2 and the cards hold 1, 2 and 2,
        // giving 5, so three bonus events are raised and the total becomes 5. A sum of 12 would be
        // capped at 10.
        for (int i = 0; i < BingoScoreCalculator.Instance.cardScores.Length; ++i)
        {
            newBonusBalls += BingoScoreCalculator.Instance.cardScores[i].bingosReceived;
        }
        newBonusBalls = Mathf.Min(newBonusBalls, MAX_BONUS_BALLS);

        // Add proper amount of bonus ball animations
        if (newBonusBalls > totalBonusBalls)
        {
            int queueIters = newBonusBalls - totalBonusBalls;
            for (int i = 0; i < queueIters; ++i)
            {
                // This view listens for BingoGotBonusEvent, so each raised event reaches
                // HandleEvent and queues one ball.
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBonusEvent(1));
            }

            totalBonusBalls = newBonusBalls;
        }
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        // Ignores events while the view is inactive in the hierarchy; the return value is always
        // false.
        if (!gameObject.activeInHierarchy) return false;

        if( evt.GetType() == typeof (BingoGotBingoEvent) || evt.GetType() == typeof (BingoGotBonusBingoEvent) )
        {
            CountCurrentBonusBalls();
        }

        if (evt.GetType() == typeof(BingoGotBonusEvent)) 
        {
            ++bonusBallsAnimQueue;
            // Each event starts a coroutine, but only the first loops; the others see
            // queueLoopInProgress and exit.
            StartCoroutine(BonusBallQueue());
        }

        if (evt.GetType() == typeof(BingoCallBonusBallEvent))
        {
            ConsumeBonusBall();
        }

        if (evt.GetType() == typeof (BingoBoardResetEvent) || evt.GetType() == typeof(BingoGameSetupEvent))
        {
            ClearBonusBalls();
        }
        return false;
    }

    public bool CleanupListeners()
    {
        // Detaches the six types registered in Awake, but only while the manager still exists.
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoGameSetupEvent).Name);
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoGotBonusEvent).Name);
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoBoardResetEvent).Name);
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoCallBonusBallEvent).Name);
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoGotBingoEvent).Name);
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoGotBonusBingoEvent).Name);
        }
        return true;
    }
}
