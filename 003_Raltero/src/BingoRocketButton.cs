/*
 * Offers a rocket purchase once a game finishes and then plays the rocket sequence. A click sends
 * a purchase request, guarded by the finish button's WaitingOnBallPurchase flag. A successful
 * response sets a flag that Update polls until no GameDialoguePanel object is found. It then
 * rearranges the layout and starts BeginRocketAnim. That coroutine launches BeginRocketDaubs,
 * which picks undrawn numbers on each card, animates daubs onto them, fires ball pick events,
 * restores the layout and finally raises BingoGameFinishedEvent. fireworkAlreadyPlayed and
 * timesExtraPurchased decide whether the button reappears and are reset only by
 * BingoBoardResetEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BingoRocketButton : MonoBehaviour, IBingoEventListener
{
    public TweenScale reviewBoardTweenScale;

    public BingoReviewToggleButton reviewBoardToggleScript;

    public UILabel rocketMessageLabel;

    public GameObject rocketPrefab;

    public GameObject rocketDaubPrefab;

    public GameObject[] phoneUIObjectsToHide;

    public GameObject cardContainer;

    public Transform centerAnchorTransform;

    public BingoFinishButton bingoFinishButtonScript;

    /// <summary>
    /// Awake applies this position and scale only when the screen dpi is at least 177 and the scale
    /// is nonzero.
    /// </summary>
    public Vector3 iPhone5ButtonPosition;

    public float iPhone5ButtonScale;

    /// <summary>
    /// The card container's parent and position, and the three card positions, are saved in
    /// AdjustScreenLayout and put back in RestoreScreenLayout.
    /// </summary>
    private Transform cardContainerOriginalParent;

    private Vector3 cardContainerOriginalPosition;

    private Vector3 card1OriginalPosition;

    private Vector3 card2OriginalPosition;

    private Vector3 card3OriginalPosition;

    /// <summary>
    /// Once the rockets have fired, this stops the button from reappearing on later finished events
    /// until the board is reset.
    /// </summary>
    private bool fireworkAlreadyPlayed;

    /// <summary>
    /// Counts successful extra-ball purchases plus the rocket run. When it equals 3 the button is
    /// not shown on finish.
    /// </summary>
    private int timesExtraPurchased;

    /// <summary>
    /// Set by a successful rocket response and polled every frame in Update, so the sequence waits
    /// until the purchase dialogue has closed.
    /// </summary>
    private bool lookingForOpenDialogues;

    private void Awake()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseExtraBallsResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPurchaseRocketResponse");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        // A scale of 0 counts as unset, so the position override is skipped as well.
        if (Screen.dpi >= 177f && iPhone5ButtonScale != 0f)
        {
            base.gameObject.transform.localPosition = iPhone5ButtonPosition;
            base.gameObject.GetComponent<TweenScale>().to = new Vector3(iPhone5ButtonScale, iPhone5ButtonScale, 1f);
        }
    }

    private void Update()
    {
        // GameObject.Find only returns active objects, so the sequence starts on the first frame
        // with no active GameDialoguePanel. Clearing the flag first makes it run once per
        // successful response.
        if (lookingForOpenDialogues && !GameObject.Find("GameDialoguePanel"))
        {
            lookingForOpenDialogues = false;
            // The rocket counts toward the same limit of 3 as extra-ball purchases.
            timesExtraPurchased++;
            fireworkAlreadyPlayed = true;
            AdjustScreenLayout();
            HideButton();
            // Swiping stays off until RestoreScreenLayout turns it back on at the end of
            // BeginRocketDaubs.
            BingoCardManager.Instance.AllowSwipe = false;
            StartCoroutine(BeginRocketAnim());
        }
    }

    private void OnClicked()
    {
        // WaitingOnBallPurchase is shared with BingoFinishButton and blocks a second request while
        // one is pending. Here it is cleared only by a failed rocket response.
        if (!bingoFinishButtonScript.WaitingOnBallPurchase)
        {
            bingoFinishButtonScript.WaitingOnBallPurchase = true;
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPurchaseRocketRequest());
        }
    }

    private void ShowButton()
    {
        // ShowButton restarts the scale tween from its start. HideButton stops the tween and sets
        // the scale to 0.001, so the object stays active and the scale.x below 1 check in
        // HandleEvent treats it as hidden.
        base.gameObject.GetComponent<TweenScale>().Reset();
        base.gameObject.GetComponent<TweenScale>().enabled = true;
    }

    private void HideButton()
    {
        base.gameObject.GetComponent<TweenScale>().Reset();
        base.gameObject.GetComponent<TweenScale>().enabled = false;
        base.gameObject.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
    }

    private void AdjustReviewBoard()
    {
        // There are two layouts: one with a review toggle script and one with only a tween. In the
        // toggle layout the board is hidden and then unlocked right away, so the player can still
        // bring it back.
        if ((bool)reviewBoardToggleScript)
        {
            reviewBoardToggleScript.Hide();
            reviewBoardToggleScript.Unlock();
        }
        else
        {
            reviewBoardTweenScale.Reset();
            reviewBoardTweenScale.enabled = true;
        }
    }

    private void AdjustScreenLayout()
    {
        if ((bool)reviewBoardToggleScript)
        {
            // The container is moved under the center anchor, centred on x and y with its z kept,
            // and shrunk to 0.9. Its old parent and position are saved first so
            // RestoreScreenLayout can undo this.
            cardContainerOriginalParent = cardContainer.transform.parent;
            cardContainerOriginalPosition = cardContainer.transform.localPosition;
            cardContainer.transform.parent = centerAnchorTransform;
            cardContainer.transform.localPosition = new Vector3(0f, 0f, cardContainer.transform.localPosition.z);
            cardContainer.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            GameObject[] array = phoneUIObjectsToHide;
            foreach (GameObject gameObject in array)
            {
                // An offset of 10000 pushes each anchored object far off to the side.
                // RestoreScreenLayout sets the offset back to zero.
                gameObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(10000f, 0f);
            }

            // Cards are found by name, and only the ones found have their positions saved.
            GameObject card1 = GameObject.Find("Bingo Card #1");
            GameObject card2 = GameObject.Find("Bingo Card #2");
            GameObject card3 = GameObject.Find("Bingo Card #3");
            if ((bool)card1)
            {
                card1OriginalPosition = card1.transform.localPosition;
            }
            if ((bool)card2)
            {
                card2OriginalPosition = card2.transform.localPosition;
            }
            if ((bool)card3)
            {
                card3OriginalPosition = card3.transform.localPosition;
            }
            // Spreads the selected cards across the centre. With three cards they sit 800 units
            // apart (-800, 0, 800), with two at -400 and 400, and a single card sits at 0.
            if (BingoScoreCalculator.Instance.SelectedCards == 3)
            {
                card1.transform.localPosition = new Vector3(-800f, 0f, 0f);
                card2.transform.localPosition = Vector3.zero;
                card3.transform.localPosition = new Vector3(800f, 0f, 0f);
            }
            else if (BingoScoreCalculator.Instance.SelectedCards == 2)
            {
                card1.transform.localPosition = new Vector3(-400f, 0f, 0f);
                card2.transform.localPosition = new Vector3(400f, 0f, 0f);
            }
            else if (BingoScoreCalculator.Instance.SelectedCards == 1)
            {
                card1.transform.localPosition = Vector3.zero;
            }
        }
        // The message is shown in both layouts. RestoreScreenLayout clears it and hides it again.
        rocketMessageLabel.gameObject.SetActive(true);
        rocketMessageLabel.text = "Watch the fireworks!";
    }

    private void RestoreScreenLayout()
    {
        if ((bool)reviewBoardToggleScript)
        {
            GameObject[] array = phoneUIObjectsToHide;
            foreach (GameObject gameObject in array)
            {
                gameObject.GetComponent<UIAnchor>().relativeOffset = Vector2.zero;
            }
            // This toggles the board through OnPress, which does nothing while it is locked or the
            // help panel is open.
            reviewBoardToggleScript.OnPress(isPressed: false);
            cardContainer.transform.parent = cardContainerOriginalParent;
            cardContainer.transform.localPosition = cardContainerOriginalPosition;
            cardContainer.transform.localScale = Vector3.one;
            GameObject card1 = GameObject.Find("Bingo Card #1");
            GameObject card2 = GameObject.Find("Bingo Card #2");
            GameObject card3 = GameObject.Find("Bingo Card #3");
            if ((bool)card1)
            {
                card1.transform.localPosition = card1OriginalPosition;
            }
            if ((bool)card2)
            {
                card2.transform.localPosition = card2OriginalPosition;
            }
            if ((bool)card3)
            {
                card3.transform.localPosition = card3OriginalPosition;
            }
            reviewBoardToggleScript.Unlock();
        }
        else
        {
            // The tween layout only resets the board's scale. The tween itself was started in
            // AdjustReviewBoard.
            reviewBoardTweenScale.gameObject.transform.localScale = Vector3.one;
        }
        rocketMessageLabel.text = "";
        rocketMessageLabel.gameObject.SetActive(false);
        BingoCardManager.Instance.AllowSwipe = true;
    }

    private IEnumerator BeginRocketAnim()
    {
        // The rocket is parented beside the button. In the toggle layout it sits 120 units higher
        // than in the tween layout.
        GameObject rocket = Object.Instantiate(rocketPrefab, base.gameObject.transform.position, Quaternion.identity);
        rocket.transform.parent = base.gameObject.transform.parent;
        rocket.transform.localScale = Vector3.one;
        if ((bool)reviewBoardToggleScript)
        {
            rocket.transform.localPosition = new Vector3(-245f, 400f, -60f);
        }
        else
        {
            rocket.transform.localPosition = new Vector3(-245f, 280f, -60f);
        }
        // Timeline: the daubs start 2.5 s in, and the rocket is destroyed 2.5 s after that.
        // BeginRocketDaubs runs on its own for about 4 s more, so the layout is restored after the
        // rocket is gone.
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(BeginRocketDaubs());
        yield return new WaitForSeconds(2.5f);
        Object.Destroy(rocket);
    }

    private IEnumerator BeginRocketDaubs()
    {
        BingoSelectionBasket selectionBasket = GameObject.Find("Ball Selection Basket").GetComponent<BingoSelectionBasket>();
        // Each card gets at most two fireworks, and spots already covered by an earlier card's
        // picks count toward that limit.
        int maxNumberOfFireworks = 2;
        // These per-card arrays and lists are sized for three cards and indexed by count.
        int[] cardCoveredSpots = new int[3];
        List<List<BingoCardNumber>> cardLocations = new List<List<BingoCardNumber>>();
        cardLocations.Add(new List<BingoCardNumber>());
        cardLocations.Add(new List<BingoCardNumber>());
        cardLocations.Add(new List<BingoCardNumber>());
        List<BingoCardNumber> allFireworkLocations = new List<BingoCardNumber>();
        List<BingoCardNumber> ballNumbers = new List<BingoCardNumber>();
        int count = 0;
        // A null entry stops the scan, so any cards after it get no fireworks.
        foreach (BingoCard card in BingoCardManager.Instance.cardList)
        {
            if (card == null)
            {
                break;
            }
            foreach (BingoCardNumber cardNumber in BingoCardManager.Instance.cardList[count].CardNumbers)
            {
                BingoCardNumber cardCoveredSpot = null;
                // If an earlier card's pick already has this number, this card's spot is counted
                // as covered and gets a daub too. For example, if card 0 picks 17 and card 1 also
                // has 17, cardCoveredSpots[1] becomes 1 and card 1 gets only one random pick.
                foreach (BingoCardNumber covered in allFireworkLocations)
                {
                    if (covered.Number == cardNumber.Number)
                    {
                        cardCoveredSpot = cardNumber;
                        cardCoveredSpots[count]++;
                        break;
                    }
                }
                if ((bool)cardCoveredSpot)
                {
                    allFireworkLocations.Add(cardCoveredSpot);
                }
                else if (cardNumber.Number > 0 && !NumberAlreadyDrawn(cardNumber.Number, selectionBasket))
                {
                    // Card 1 skips numbers still in card 0's candidate list, and card 2 skips
                    // numbers in both. Numbers already picked were removed from those lists, but
                    // the covered check above catches them.
                    if (count == 1)
                    {
                        if (!NumberIsOnCard(cardNumber, cardLocations[0]))
                        {
                            cardLocations[count].Add(cardNumber);
                        }
                    }
                    else if (count == 2)
                    {
                        if (!NumberIsOnCard(cardNumber, cardLocations[0]) && !NumberIsOnCard(cardNumber, cardLocations[1]))
                        {
                            cardLocations[count].Add(cardNumber);
                        }
                    }
                    else if (count == 0)
                    {
                        cardLocations[count].Add(cardNumber);
                    }
                }
            }
            // The loop starts at the covered count. With 0 covered it picks two, with 1 it picks
            // one, and with 2 it picks none.
            for (int i = cardCoveredSpots[count]; i < maxNumberOfFireworks && cardLocations[count].Count > 0; i++)
            {
                // The loop stops at an empty candidate list, where Random.Range(0, 0) would return 0
                // and the indexer would throw.
                int randomIndex = Random.Range(0, cardLocations[count].Count);
                if (cardLocations[count][randomIndex] != null)
                {
                    BingoCardNumber cardNumber = cardLocations[count][randomIndex];
                    cardLocations[count].RemoveAt(randomIndex);
                    allFireworkLocations.Add(cardNumber);
                    // Only random picks go into ballNumbers. Covered duplicates get a daub but no
                    // extra pick event, since the ball is already sent for the first card.
                    ballNumbers.Add(cardNumber);
                }
            }
            count++;
        }
        List<GameObject> fireworkDaubs = new List<GameObject>();
        foreach (BingoCardNumber firework in allFireworkLocations)
        {
            // Each daub is placed at local zero under the number's parent and animated over 2 s
            // from (220, 200) to that number's local position. The prefab needs an Animation
            // component for this to work.
            fireworkDaubs.Add(Object.Instantiate(rocketDaubPrefab, Vector3.zero, Quaternion.identity));
            fireworkDaubs[fireworkDaubs.Count - 1].transform.parent = firework.gameObject.transform.parent;
            fireworkDaubs[fireworkDaubs.Count - 1].transform.localPosition = Vector3.zero;
            fireworkDaubs[fireworkDaubs.Count - 1].transform.localScale = Vector3.one;
            AnimationCurve curveX = AnimationCurve.EaseInOut(0f, 220f, 2f, firework.gameObject.transform.localPosition.x);
            AnimationCurve curveY = AnimationCurve.EaseInOut(0f, 200f, 2f, firework.gameObject.transform.localPosition.y);
            Keyframe firstKeyframeY = curveY.keys[0];
            Keyframe lastKeyframeY = curveY.keys[1];
            // An out-tangent of 360 at the start and an in-tangent of 0 at the end make the daub
            // climb steeply and then land level.
            firstKeyframeY.outTangent = 360f;
            lastKeyframeY.inTangent = 0f;
            curveY.MoveKey(0, firstKeyframeY);
            curveY.MoveKey(1, lastKeyframeY);
            AnimationClip daubDropClip = new AnimationClip();
            daubDropClip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
            daubDropClip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
            fireworkDaubs[fireworkDaubs.Count - 1].GetComponent<Animation>().AddClip(daubDropClip, "DaubDrop");
            fireworkDaubs[fireworkDaubs.Count - 1].GetComponent<Animation>().Play("DaubDrop");
        }
        // Waits for the 2 s daub flight, so the balls are picked as the daubs land.
        yield return new WaitForSeconds(2f);
        foreach (BingoCardNumber ballNumber in ballNumbers)
        {
            BingoBall transmitTo = new BingoBall(ballNumber.Number);
            // Each pick is marked PLAYED and followed by an elimination event for the same number.
            transmitTo.BallType = BINGO_BALL_SCORE_STATE.PLAYED;
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallPickEvent(transmitTo, true, Overline: false, OverrideTiles: false));
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoEliminateNumberEvent(ballNumber.Number));
        }
        yield return new WaitForSeconds(2f);
        foreach (GameObject fireworkDaub in fireworkDaubs)
        {
            Object.Destroy(fireworkDaub);
        }
        // The layout is restored before the finished event fires. Because fireworkAlreadyPlayed is
        // already true, that event does not bring the button back.
        RestoreScreenLayout();
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameFinishedEvent(false));
    }

    /// <summary>
    /// Linear scans that compare by Number only; the card overload ignores which card the number
    /// came from.
    /// </summary>
    private bool NumberAlreadyDrawn(int number, BingoSelectionBasket selectionBasket)
    {
        foreach (BingoBall ball in selectionBasket.BallsDrawn)
        {
            if (number == ball.Number)
            {
                return true;
            }
        }
        return false;
    }

    private bool NumberIsOnCard(BingoCardNumber number, List<BingoCardNumber> previousCardNumbers)
    {
        foreach (BingoCardNumber previousNumber in previousCardNumbers)
        {
            if (number.Number == previousNumber.Number)
            {
                return true;
            }
        }
        return false;
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoPurchaseRocketResponse))
        {
            if (((BingoPurchaseRocketResponse)evt).Response_Success)
            {
                lookingForOpenDialogues = true;
            }
            else
            {
                bingoFinishButtonScript.WaitingOnBallPurchase = false;
            }
        }
        else if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            // The button appears on finish only when the rockets have not run, it is currently
            // shrunk below scale 1, and the purchase count is not 3.
            if (!fireworkAlreadyPlayed && base.gameObject.transform.localScale.x < 1f && timesExtraPurchased != 3)
            {
                ShowButton();
                AdjustReviewBoard();
            }
        }
        else if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            // A board reset clears both counters and hides the button. It restores the tween board
            // first if one is set, and otherwise unlocks the toggle.
            fireworkAlreadyPlayed = false;
            timesExtraPurchased = 0;
            HideButton();
            if ((bool)reviewBoardTweenScale)
            {
                reviewBoardTweenScale.Reset();
                reviewBoardTweenScale.enabled = false;
                reviewBoardTweenScale.gameObject.transform.localScale = Vector3.one;
            }
            else if ((bool)reviewBoardToggleScript)
            {
                reviewBoardToggleScript.Unlock();
            }
        }
        // This is a separate check rather than an else branch. A successful extra-ball purchase
        // counts toward the limit of 3, hides the button and puts the tween board back to full
        // scale.
        if (evt.GetType() == typeof(BingoPurchaseExtraBallsResponse) && ((BingoPurchaseExtraBallsResponse)evt).Response_Success)
        {
            timesExtraPurchased++;
            HideButton();
            if ((bool)reviewBoardTweenScale)
            {
                reviewBoardTweenScale.gameObject.transform.localScale = Vector3.one;
            }
        }
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseExtraBallsResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoPurchaseRocketResponse");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
        }
        return true;
    }
}
