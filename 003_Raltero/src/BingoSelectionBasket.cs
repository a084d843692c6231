/*
 * Builds and deals the bingo balls for one game and answers the event manager's requests for the
 * next ball. On game start, a shuffled list of numbers from `minBallNumber` to `maxBallNumber` is
 * made and tagged with special balls. The first `maxBalls` entries become the draw list; the rest
 * stay in reserve for bonus, purchased and replacement balls. GetNextBall manages
 * `remainingBalls`, `bonusBallsToCall` and `bonusCalling` together to decide when regular calling
 * ends, when bonus calling begins, and when the game finishes. Events from elsewhere append
 * reserve balls, remove an eliminated number, or record balls picked outside the draw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BingoSelectionBasket : MonoBehaviour, IBingoEventListener {

    public int minBallNumber = 1;
    public int maxBallNumber = 75;
    /// <summary>
    /// Sets both the starting remaining count and `maxBalls`, the size of the draw list dealt each
    /// game.
    /// </summary>
    public int startBalls = 32;
    /// <summary>
    /// Each entry has the form "&lt;count&gt;x &lt;type&gt;" with an optional ";
    /// &lt;i&gt;,&lt;i&gt;,..." list of index bounds; see ParseSpecialBall.
    /// </summary>
    public string[] specialBalls;
    public string[] optionalBalls;

    private int remainingBalls;
    private int maxBalls;
    private List<BingoBall> ballList;
    private List<BingoBall> ballsDrawn;
    /// <summary>
    /// After PopulateBallList, this holds only the reserve balls, in shuffled order.
    /// </summary>
    private List<BingoBall> randomizedBallList;
    /// <summary>
    /// True once regular balls have run out and bonus calls are being served; cleared when extra
    /// balls are bought.
    /// </summary>
    private bool bonusCalling;
    private int bonusBallsToCall;
    private int extraBallsPurchased;
    private bool hidePrizeBalls;


    public int RemainingBalls {
        get { return remainingBalls; }
    }
	public int MaxBalls {
		get { return maxBalls; }
	}
    public List<BingoBall> BallList {
        get { return ballList; }
    }
    public List<BingoBall> BallsDrawn {
        get { return ballsDrawn; }
    }
    public bool BonusCalling {
        get { return bonusCalling; }
    }
    public int ExtraBallsPurchased {
        get { return extraBallsPurchased; }
    }
    public bool HidePrizeBalls {
        get { return hidePrizeBalls; }
    }


    void Awake(){
        remainingBalls = startBalls;
        maxBalls = startBalls;

        // Register for events
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBallPickEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNewBallEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoQueueAdditionalBall");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoEliminateNumberEvent");
    }

    void PopulateBallList(){
        ballList = new List<BingoBall>();
        ballsDrawn = new List<BingoBall>();

        randomizedBallList = GenerateRandomBallList();

        // The first `maxBalls` shuffled entries, numberless specials included, make up the draw
        // list for this game.
        for(int i = 0; i < maxBalls; i++) {
            ballList.Add(randomizedBallList[i]);

        }
        // Clear out the balls in the selected balls (saving the rest for bonus calls)
        randomizedBallList.RemoveRange(0, maxBalls);

        // Resets the counters for a new game; `extraBallsPurchased` is not reset here.
        remainingBalls = maxBalls;
        bonusCalling = false;
        bonusBallsToCall = 0;
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallsPopulatedEvent());
    }

    List<BingoBall> GenerateRandomBallList(){
        hidePrizeBalls = false;
        List<BingoBall> ballList = new List<BingoBall>();
        // Inclusive range: with the defaults 1 and 75 this gives 75 numbers.
        int ballCount = maxBallNumber - minBallNumber + 1;
        int[] ballValues = new int[ballCount];
        // Generate In-Order Ball List
        int num = minBallNumber;
        for(int i = 0; i < ballCount; i++) {
            ballValues[i] = num;
            num++;
        }
        // Shuffle the List
        for(int i = 0; i < ballCount; i++) {
            // `Random.Range` with ints excludes the upper bound, so each slot swaps with a random
            // slot from i to the end, which is a Fisher–Yates shuffle.
            int rand = UnityEngine.Random.Range(i, ballCount);
            int swap = ballValues[i];
            ballValues[i] = ballValues[rand];
            ballValues[rand] = swap;
        }
        // Make the Ball List
        for(int i = 0; i < ballValues.Length; i++) {
            ballList.Add(new BingoBall(ballValues[i]));
        }

        // Set the special balls
        string type;
        int count;
        int[] specific;
        for(int i = 0; i < specialBalls.Length; i++) {
            if(ParseSpecialBall(specialBalls[i], out type, out count, out specific)) {
                // If a puzzle is in progress and it's a prize puzzle item, don't include this ball type
                if(BingoProgressionManager.Instance != null
                && BingoProgressionManager.Instance.IsPuzzleProgressionActive
                && type == "Prize") {
                    // The prize type is skipped, and the flag is exposed through HidePrizeBalls.
                    hidePrizeBalls = true;
                }
                else {
                    AddSpecialBallType(type, count, specific, ballList);
                }
            }
        }

        // Add any optional balls
        if(BingoScoreCalculator.Instance.OptionalBallsSelected) {
            for(int i = 0; i < optionalBalls.Length; i++) {
                if(ParseSpecialBall(optionalBalls[i], out type, out count, out specific)) {
                    AddSpecialBallType(type, count, specific, ballList);
                }
            }
        }

        return ballList;
    }
    /// <summary>
    /// Worked examples: "3x Prize" gives count 3, type "Prize" and no specifics. "2x Wild; 5,10,20"
    /// gives count 2, type "Wild" and specifics [5, 10, 20]. Returns false with empty outputs when
    /// "x " is missing, and int.Parse throws on a non-numeric count or index.
    /// </summary>
    bool ParseSpecialBall(string line, out string type, out int count, out int[] specific) {
        int first = line.IndexOf("x ");
        if(first == -1) { // No "count" found
            type = "";
            count = 0;
            specific = null;
            return false;
        }
        // Found a "count"
        count = int.Parse(line.Substring(0, first));
        int second = line.IndexOf("; ");
        if(second == -1) { // No "specifics"
            type = line.Substring(first + 2);
            specific = null;
        }
        else { // "specifics" exist so do all that
            type = line.Substring(first + 2, second - first - 2);
            string[] parts = line.Substring(second + 2).Split(',');
            specific = new int[parts.Length];
            for(int i = 0; i < specific.Length; i++) {
                specific[i] = int.Parse(parts[i]);
            }
        }
        return true;
    }
    void AddSpecialBallType(string type, int count, int[] specific, List<BingoBall> list) {
        // Looks up the registered special type, so every named type must have a live
        // BingoSpecialBallType in the scene.
        bool numberless = BingoSpecialBallType.GetType(type).numberless;
        int i = 0;
        // `i` only advances when a ball is placed or the range has no plain ball left, so a draw
        // that lands on an existing special is retried.
        while(i < count) {
            // Process the special ball's specifics
            int end = list.Count;
            int start = 0;
            if(specific != null) {
                // specific[0] is the lower bound, and ball i uses bound i+1, capped at the last
                // entry. With [5, 10, 20], ball 0 lands in 5–9 and ball 1 in 5–19.
                end = specific[Mathf.Min(i + 1, specific.Length - 1)];
                start = specific[0];
            }
            // Set which ball it will be injected at
            int injectPos = UnityEngine.Random.Range(start, end);
            if(numberless) {
                // A numberless speacial ball goes alone in the slot
                BingoBall special = new BingoBall(0);
                special.IsSpecial = true;
                special.SpecialType = type;
                list.Insert(injectPos, special);
                i++;
            }
            else if(!list[injectPos].IsSpecial) {
                // Don't permit doubling up on special balls
                list[injectPos].IsSpecial = true;
                list[injectPos].SpecialType = type;
                i++;
            }
            else if(!list.Skip(start).Take(Mathf.Max(end - start, 1)).Any(b => !b.IsSpecial)) {
                // No free ball is left in range, so this one is not placed
                i++;
            }
        }
    }



    BingoBall GetNextBall(bool preQueue){
        // On an empty count, a first return with bonus balls pending only raises
        // BingoBonusBallsStartingEvent. The next call then serves bonus balls. With no bonus balls
        // left, the game ends.
        if(remainingBalls == 0) {
            if(bonusBallsToCall > 0) {
                if(!bonusCalling) {
                    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBonusBallsStartingEvent());
                    bonusCalling = true;
                    return null; // Leave before the bonus ball count goes down below 0
                }
                // Otherwise, if bonusCalling is already true and there are no balls remaining
                // then proceed to let the bonus ball counter go to -1 in order to signal the end of the game
            }
            else {
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                        new BingoGameFinishedEvent(true));
                return null;
            }
        }
        if(!preQueue) {
            // Pre-queued balls leave the remaining count alone; only real draws use it up.
            remainingBalls--;
        }
        if(bonusBallsToCall > 0 && bonusCalling) {
            // This is a bonus ball call
            bonusBallsToCall--;
            // While bonus calling, the remaining count shows the bonus balls still to come. With
            // two pending, successive calls leave it at 1, then 0, and the call after that
            // finishes the game.
            remainingBalls = bonusBallsToCall;
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoCallBonusBallEvent());
        }
        if(ballList.Count == 0) {
            return null;
        }
        // Balls are always drawn from the front; bonus and purchased balls were appended to the
        // back.
        BingoBall ball = ballList[0];
        ballList.Remove(ball);
        ballsDrawn.Add(ball);
        return ball;
    }

    IEnumerator RequestNewBall(bool preQueue, float delay=0.0f) {
        yield return new WaitForSeconds(delay);
        BingoBall ball = GetNextBall(preQueue);
        if(ball != null) {
            // The third argument tells listeners this is a bonus call, which the remaining-balls
            // display uses to skip its refresh.
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallQueueEvent(
                    ball, preQueue, bonusCalling));
        }
    }

    void QueueAdditionalBall(){
        // An empty reserve means the request is silently dropped.
        if(randomizedBallList.Count < 1){
            return;
        }
        ballList.Add(randomizedBallList[0]);
        randomizedBallList.RemoveAt(0);
        // Bonus balls add to the bonus counter rather than `remainingBalls`, so they are only
        // served after regular balls run out.
        bonusBallsToCall++;
    }

    void QueueAdditionalBallPurchased(){
        if (randomizedBallList.Count < 1) {
            return;
        }
        randomizedBallList[0].Purchased = true;
        ballList.Add(randomizedBallList[0]);
        randomizedBallList.RemoveAt(0);
        // Purchased balls count as regular remaining balls, unlike the bonus balls added in
        // QueueAdditionalBall.
        remainingBalls++;
    }

    void EliminateNumber(int num) {
        // Delete the remaining instances of this ball number from the ball list
        for(int i = ballList.Count - 1; i >= 0; i--) {
            if(ballList[i].Number == num) {
                ballList.RemoveAt(i);
                remainingBalls--;
                QueueAdditionalBallPurchased();
            }
        }
        // Also purges the number from the reserve so later bonus or purchased balls cannot bring
        // it back.
        for(int i = randomizedBallList.Count - 1; i >= 0; i--) {
            if(randomizedBallList[i].Number == num) {
                randomizedBallList.RemoveAt(i);
            }
        }
    }

    void OnDestroy() {
    }

    #region IBingoEventListener implementation

    public bool HandleEvent (IBingoEvent evt)
    {
        // Events Specific Responses
        if (evt.GetType() == typeof (BingoNewBallEvent)) {
            float delay = ((BingoNewBallEvent)evt).Delay;
            StartCoroutine(RequestNewBall(false, delay));
        }
        if (evt.GetType() == typeof(BingoGameStartEvent)) {
            PopulateBallList();
        }
        if(evt.GetType() == typeof(BingoQueueAdditionalBall)){
            QueueAdditionalBall();
        }
        if(evt.GetType() == typeof(BingoPurchaseExtraBallsResponse) 
           && ((BingoPurchaseExtraBallsResponse)evt).Response_Success){
            QueueAdditionalBallPurchased();
            QueueAdditionalBallPurchased();
            QueueAdditionalBallPurchased();
            // Buying balls returns to regular calling; any bonus balls still pending are served
            // once these run out.
            bonusCalling = false;
            // One purchase always adds three, matching the three queue calls above.
            extraBallsPurchased += 3;
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(
                new BingoContinueGameEvent(remainingBalls));
        }
        if (evt.GetType() == typeof(BingoEliminateNumberEvent)) {
            EliminateNumber(((BingoEliminateNumberEvent)evt).Number);
        }
        if (evt.GetType () == typeof(BingoBallPickEvent)) {
            if (((BingoBallPickEvent)evt).Preview) {
                return false;
            }
            // Picks made outside the draw (such as a confirmed wild number) are recorded here.
            // Balls already in `ballsDrawn`, compared with `==`, are not added twice.
            foreach(BingoBall ball in ballsDrawn) {
                if (ball == ((BingoBallPickEvent)evt).BallPicked) {
                    return false;
                }
            }
            ballsDrawn.Add(((BingoBallPickEvent)evt).BallPicked);
        }
        return false;
    }

	public bool CleanupListeners() {
        if (SceneSingleton<BingoEventManager>.Exists) {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBallPickEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoNewBallEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoQueueAdditionalBall");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoEliminateNumberEvent");
        }
        return true;
	}

    #endregion
}
