using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows drawn balls as an animated column of at most maxQueueBalls, issues the ball pick once each
/// ball appears, and flags balls about to expire.
/// </summary>
public class BingoBallQueue : MonoBehaviour, IBingoEventListener
{
    public int maxQueueBalls = 6;

    public GameObject queueBallDisplayPrefab;

    public GameObject ballAppearanceAnimation1;
    public GameObject ballAppearanceAnimation2;

    /// <summary>
    /// Holds the displayed GameObjects, oldest first; index 0 is the next one pushed out.
    /// </summary>
    public System.Collections.ArrayList queueBalls = new System.Collections.ArrayList();
    /// <summary>
    /// Holds the pending BingoBall data, in the same order as AddBallDisplay calls; CallQueuedBall
    /// takes from the front.
    /// </summary>
    private List<BingoBall> ballsInQueue;

    public bool forceNextPrize;
    public bool forceNextBonus;

    public Vector3 ballShiftVector;
    public Vector3 ballInitialShiftVector;
    public float ballInitialScaleValue = 1.0f;

    public float ballScaleValue;
    public Vector3 ballScaleAdjustment = Vector3.zero;

    public bool ballsSpin = true;
    public bool scaleFromZero = true;

    public float addBallDelay = 0.6f;
    public float addBallSpeed = 3f;
    public float shiftBallSpeed = 1.5f;

    private Vector3 originalBallShiftVector;
    public bool bingomaticStyleBonusBalls = false;
    private BingoBall nextBallToDisplay;
    private bool continuePurchased = false;

    private GameObject currentDisplayedBall;

    void Start()
    {
        // Register the events we wish to listen to
        BingoEventManager.Instance.AddListener(this, typeof(BingoBallQueueEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoBoardResetEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoGameFinishedEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoGameResultsEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoContinueGameEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoHopperHideBallsEvent).Name);

        // Daub events are only needed to stop the expiry warning, so they are subscribed only when
        // balls can expire.
        if (BingoGameControl.Instance.ballsExpire)
        {
            BingoEventManager.Instance.AddListener(this, typeof(BingoDaubEvent).Name);
        }

        // Initialize ball lists
        ballsInQueue = new List<BingoBall>();

        // Kept so the shift can be restored after a purchased ball sets it to zero.
        originalBallShiftVector = ballShiftVector;
    }

    // This adds the display of a ball to the board and kicks off the addBallGraphic Coroutine
    void AddBallDisplay(BingoBall ball)
    {
        // Before a new ball is added make the sound
        BingoEventManager.Instance.TriggerEvent(new BingoPlayAudioEvent("NewBall"));

        // Send these balls upwards
        ShiftQueueBalls(ball);

        // Only the latest ball is kept; a second AddBallDisplay before the delay ends changes
        // which ball both waiting coroutines show.
        nextBallToDisplay = ball;

        // If the queue shows more than one ball, add ball after delay
        if (maxQueueBalls > 1)
        {
            StartCoroutine(AddNextBallGraphic(addBallDelay));
        }
        // Otherwise add ball immediately
        else
        {
            StartCoroutine(AddNextBallGraphic(0));
        }
    }

    IEnumerator AddNextBallGraphic(float delay = 0)
    {
        // If we have a ball to display
        if (nextBallToDisplay != null)
        {
            // Create the new ball and store its parent
            GameObject currentBall = Instantiate(queueBallDisplayPrefab, Vector3.zero, Quaternion.identity);
            // The prefab scale is saved before the ball is shrunk, so it can be restored after the
            // delay.
            Vector3 ballScale = currentBall.transform.localScale;

            // Set up the callBall's parent and initial local position
            currentBall.transform.parent = this.transform;
            currentBall.transform.localPosition = Vector3.zero;

            // Scale the ball to its appearing size
            currentBall.transform.localScale = new Vector3(.001f, .001f, 1);

            // Adjust the y position of the enterBall by its scale delta
            currentBall.transform.localPosition = currentBall.transform.localPosition + ballScaleAdjustment * (ballInitialScaleValue - ballScaleValue);

            // Ask the ball to display the data of the current ball
            currentBall.GetComponent<BingoBallDisplay>().SetCurrentBallDisplay(nextBallToDisplay);

            // Adds the ball to a list of existing balls that is tracked for clean up later
            queueBalls.Add(currentBall);

            // Wait for a given delay and show show the ball and shift the queue balls
            yield return new WaitForSeconds(delay);

            // A clear during the delay destroyed this ball and emptied the pending balls.
            if (currentBall == null)
                yield break;

            // Reset scale
            currentBall.transform.localScale = ballScale * ballInitialScaleValue;

            StartCoroutine(BallSpawnAnimation(currentBall));

            // If purchased do not move balls down
            if (bingomaticStyleBonusBalls == true && nextBallToDisplay.Purchased == true)
            {
                ballShiftVector = Vector3.zero;
                // Purchased balls stack in place: each sits 240 units lower per ball already
                // queued, e.g. a third queued ball drops by 480.
                ballInitialShiftVector = new Vector3(0, (queueBalls.Count - 1) * -240, 0);
            }
            else
            {
                ballShiftVector = originalBallShiftVector;
            }
            // The pick event is sent only after the ball graphic appears, so daubing matches what
            // is shown.
            CallQueuedBall();
        }
    }

    IEnumerator BallSpawnAnimation(GameObject ball)
    {
        Transform tr = ball.transform;
        Vector3 startScale = tr.localScale;

        Vector3 startPosition = tr.localPosition;

        Quaternion q180 = Quaternion.Euler(new Vector3(0, 0, 180));
        Quaternion q360 = Quaternion.Euler(new Vector3(0, 0, 360));

        // Step size depends on frame time, so the animation length is about 1/addBallSpeed seconds
        // whatever the frame rate.
        for (float c = 0; c < 1; c += Time.deltaTime * addBallSpeed)
        {
            // Scale from the size of the un-revealed ball until it reaches the current ball size...
            if (scaleFromZero == true)
                tr.localScale = Vector3.Lerp(Vector3.one * 0.05f, startScale, c);

            // Move the ball from its default position to its current position
            tr.localPosition = Vector3.Lerp(startPosition, startPosition + ballInitialShiftVector, c);

            if (ballsSpin)
            {
                // Initial spin so turn the ball 180 degrees
                if (c < .5f)
                {
                    // The spin runs in two halves through 180°, since one lerp from 0° to 360° is
                    // no rotation.
                    tr.localRotation = Quaternion.Lerp(Quaternion.identity, q180, c * 2.0f);
                }
                else
                {
                    tr.localRotation = Quaternion.Lerp(q180, q360, (c - .5f) * 2.0f);
                }
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }

        // The final values are set after the loop, because c usually stops short of exactly 1.
        tr.localScale = startScale;
        tr.localRotation = Quaternion.identity;
        tr.localPosition = startPosition + ballInitialShiftVector;
    }

    void BallSpawnEffects(GameObject prefab)
    {
        // Create the new ball and store its parent
        GameObject enterAnimation = Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Vector3 animationScale = enterAnimation.transform.localScale;

        // Set up the callBall's parent and initial local position
        enterAnimation.transform.parent = this.transform;
        // Raised slightly along Y in local space above the queue origin.
        enterAnimation.transform.localPosition = Vector3.zero + Vector3.up * 0.02f;
        enterAnimation.transform.localScale = animationScale;
    }

    // Shift the balls that are already displayed in the queue
    void ShiftQueueBalls(BingoBall ball)
    {
        // Add new ball to the queue last, after the queue is popped
        if (ball != null)
            ballsInQueue.Add(ball);

        // After a continue purchase, the next shift is skipped once; the ball is still queued.
        if (continuePurchased == true)
        {
            continuePurchased = false;
            return;
        }

        // If the queue shows more than one ball, animate the shift
        if (maxQueueBalls > 1)
        {
            StartCoroutine("ShiftQueueBallsAnimation");
        }
        else
        {
            // With a single slot there is no animation, and the old ball is just removed.
            DestroyTailBall();
        }
    }

    // Smoothly shifts the balls upwards
    IEnumerator ShiftQueueBallsAnimation()
    {
        // Runs before the count is taken, so a ball that is dropped is not animated.
        DestroyTailBall();

        int ballCount = queueBalls.Count;

        // Get the current position and next position to shift to
        Vector3[] targetPositions = new Vector3[ballCount];
        Vector3[] targetScales = new Vector3[ballCount];
        Vector3[] startPositions = new Vector3[ballCount];
        Vector3[] startScales = new Vector3[ballCount];

        // Save the initial position and set the next position we are going to shift to
        for (int i = 0; i < ballCount; i++)
        {
            startPositions[i] = (queueBalls[i] as GameObject).transform.localPosition;
            startScales[i] = (queueBalls[i] as GameObject).transform.localScale;
            targetPositions[i] = (queueBalls[i] as GameObject).transform.localPosition + ballShiftVector;
            targetScales[i] = (queueBalls[i] as GameObject).transform.localScale * ballScaleValue;
        }

        // If there are balls to move...
        if (ballCount > 0)
        {
            // The newest ball's target drops by the same offset its spawn added, so it lines up
            // with the others.
            targetPositions[ballCount - 1] -= ballScaleAdjustment * (ballInitialScaleValue - ballScaleValue);

            if (BingoGameControl.Instance.ballsExpire == true)
            {
                // With maxQueueBalls 6 this warns once 5 or more balls are shown; the front ball
                // is the next to leave.
                if (queueBalls.Count >= ((maxQueueBalls - 1)))
                {
                    BingoBallDisplay playedBall = (queueBalls[0] as GameObject).GetComponent<BingoBallDisplay>();

                    if (WillBallExpire(playedBall.Number))
                    {
                        BingoEventManager.Instance.TriggerEvent(new BingoNumberWillExpireEvent(playedBall.Number));
                        playedBall.TweenToColor(Color.red, 0.6f, UITweener.Style.PingPong);
                    }
                }
            }
        }

        // Grab the two rotation endpoints we need
        Quaternion q180 = Quaternion.Euler(new Vector3(0, 0, 180));
        Quaternion q360 = Quaternion.Euler(new Vector3(0, 0, 360));
        // Only the newest ball is rescaled; older balls keep their current scale as they move.
        for (float c = 0; c < 1; c += Time.deltaTime * shiftBallSpeed)
        {
            // Iterate through all Queued Balls and apply movements, rotation, scale, etc.
            for (int index = 0; index < ballCount; index++)
            {
                // Get the transform of the current ball
                Transform ballTransform = (queueBalls[index] as GameObject).transform;

                // Move this ball upwards
                ballTransform.localPosition = Vector3.Lerp(startPositions[index], targetPositions[index], c);

                // Scale down the newest ball to hide it
                if (index == ballCount - 1)
                {
                    ballTransform.localScale = Vector3.Lerp(startScales[index], targetScales[index], c);
                }

                if (ballsSpin)
                {
                    // Ball is only spun on its z-axis
                    if (c < .5f)
                    {
                        ballTransform.localRotation = Quaternion.Lerp(Quaternion.identity, q180, c * 2.0f);
                    }
                    else
                    {
                        ballTransform.localRotation = Quaternion.Lerp(q180, q360, (c - .5f) * 2.0f);
                    }
                }
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }

        for (int index = 0; index < ballCount; index++)
        {
            Transform ballTransform = (queueBalls[index] as GameObject).transform;

            ballTransform.localPosition = targetPositions[index];

            if (index == ballCount - 1)
            {
                ballTransform.localScale = targetScales[index];
            }

            ballTransform.localRotation = Quaternion.identity;

        }
    }

    private bool WillBallExpire(int num)
    {
        // Finds the first card square matching the number; PLAYED there gives true, and any other
        // state stops that card's search.
        foreach (var card in BingoCardManager.Instance.cardList)
        {
            foreach (var cardNumber in card.CardNumbers)
            {
                if (cardNumber.Number == num)
                {
                    if (cardNumber.ScoreState == BINGO_BALL_SCORE_STATE.PLAYED)
                        return true;
                    else
                        break;
                }
            }
        }

        return false;
    }

    void DestroyTailBall()
    {
        // Destroy the previously displayed ball if it exists...
        if (currentDisplayedBall != null)
        {
            // The previously shrunk ball is destroyed one shift later, giving ShrinkOut time to
            // play.
            Destroy(currentDisplayedBall);
        }

        // Get rid of the oldest ball if all queue slots are in use...
        if (queueBalls.Count >= maxQueueBalls)
        {
            // Kept in currentDisplayedBall so the next shift or a clear can destroy it after it
            // shrinks out.
            currentDisplayedBall = queueBalls[0] as GameObject;
            queueBalls.RemoveAt(0);

            // Shrink out this ball
            currentDisplayedBall.GetComponent<BingoBallDisplay>().ShrinkOut(.5f);
        }
    }

    void CallQueuedBall()
    {
        // Grab the next ball from the ball queue and remove it...
        BingoBall ball = ballsInQueue[0];
        ballsInQueue.RemoveAt(0);

        if (forceNextPrize == true)
        {
            ball.IsSpecial = true;
            ball.SpecialType = "Prize";
        }

        // forceNextBonus is cleared here but has no effect on the ball.
        forceNextBonus = false;
        forceNextPrize = false;

        // Alert all that a new ball has been selected
        if (ball.IsSpecial)
        {
            // The announcement comes before the pick event, and BallPicked after it.
            BingoSpecialBallType.GetType(ball.SpecialType).PlayAnnouncement();
        }

        if (BingoGameControl.Instance.autoDaubCards == true)
        {
            // With the second argument true, cards auto-daub; the last argument is always true, so
            // the vocal caller voices every picked ball.
            BingoEventManager.Instance.TriggerEvent(new BingoBallPickEvent(ball, true, false, true));
        }
        else
        {
            BingoEventManager.Instance.TriggerEvent(new BingoBallPickEvent(ball, false, false, true));
        }

        if (ball.IsSpecial)
        {
            BingoSpecialBallType.GetType(ball.SpecialType).BallPicked();
        }

        BingoEventManager.Instance.TriggerEvent(new BingoPlayAudioEvent("BallSpawn"));
    }

    public void ClearBallDisplay()
    {
        StopCoroutine("ShiftQueueBallsAnimation");
        while (queueBalls.Count > 0)
        {
            Destroy(queueBalls[0] as GameObject);
            queueBalls.RemoveAt(0);
        }

        ballsInQueue.Clear();

        if (currentDisplayedBall != null)
        {
            Destroy(currentDisplayedBall);
        }

        // Stops a pending AddNextBallGraphic from showing a ball after the clear.
        nextBallToDisplay = null;
    }

    void HideBallDisplay(bool toggle)
    {
        for (int i = 0; i < queueBalls.Count; i++)
        {
            // Get the transform of the current ball
            GameObject ballCollection = queueBalls[i] as GameObject;
            // A true toggle hides the balls, false shows them; the shrinking tail ball is not in
            // queueBalls and is left alone.
            ballCollection.SetActive(!toggle);
        }
    }

    public void ToggleBalls(bool onOff)
    {
        // Affects every child, including spawn effects and the shrinking tail ball.
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetActive(onOff);
        }
    }

    void OnDestroy()
    {
    }


    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBallQueueEvent))
        {
            BingoBallQueueEvent bpe = (BingoBallQueueEvent)evt;
            AddBallDisplay(bpe.BallQueued);
        }
        else if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            // Clear out the ball display
            ClearBallDisplay();
        }
        else if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            BingoGameFinishedEvent gfinEvt = evt as BingoGameFinishedEvent;
            if (gfinEvt.ShiftBalls)
            {
                ShiftQueueBalls(null);
            }
        }
        else if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            continuePurchased = true;
            ToggleBalls(true);
        }
        else if (evt.GetType() == typeof(BingoHopperHideBallsEvent))
        {
            BingoHopperHideBallsEvent gfinEvt = evt as BingoHopperHideBallsEvent;
            HideBallDisplay(gfinEvt.HideBalls);
        }
        else if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            ClearBallDisplay();
        }
        else if (evt.GetType() == typeof(BingoDaubEvent))
        {
            // Expects at least one ball in the queue; the front ball is the only one that gets an
            // expiry tween.
            BingoBallDisplay ballDisplay = (queueBalls[0] as GameObject).GetComponent<BingoBallDisplay>();
            if (ballDisplay.hasColorTween && !WillBallExpire(ballDisplay.Number))
            {
                ballDisplay.KillColorTween();
            }
        }

        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            BingoEventManager.Instance.DetachListener(this, typeof(BingoBallQueueEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoBoardResetEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoGameFinishedEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoGameResultsEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoContinueGameEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoHopperHideBallsEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoDaubEvent).Name);
        }

        return true;
    }
}
