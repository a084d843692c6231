/*
 * An on-screen debug panel, drawn with Unity's immediate-mode GUI, that lets a tester force game
 * outcomes. Awake finds the scene's card manager and ball queue once. While cheatsDisplayed is
 * set, OnGUI then draws a ball group at the top-left and a bingo group below it. Button presses
 * either raise events through the scene's BingoEventManager or set flags on the ball queue for its
 * own later use.
 */
using UnityEngine;
public class BingoCheatControl : MonoBehaviour
{
    private bool cheatsDisplayed;
    private BingoCardManager cardManager;
    private BingoBallQueue ballQueue;
    /// <summary>
    /// The ball number that the next Call Ball press uses. It persists across GUI passes so that
    /// the slider and the text field both show and edit the same value.
    /// </summary>
    private int ballNumber = 1;
    
    private void Awake()
    {
        // Both lookups happen once here. The bingo buttons later index cardManager.cardList and
        // the force buttons write to ballQueue, so both objects must already be in the scene.
        cardManager = FindObjectOfType(typeof (BingoCardManager)) as BingoCardManager;
        ballQueue = FindObjectOfType(typeof (BingoBallQueue)) as BingoBallQueue;
        
    }
    
    /// <summary>
    /// OnGUI can run several times per frame. Each pass redraws both groups, and a button returns
    /// true only in the pass that handles its click.
    /// </summary>
    private void OnGUI()
    {
        if (!cheatsDisplayed)
            return;
        DrawBallCheats();
        DrawBingoCheats();
    }
    
    private void DrawBallCheats()
    {
        var boxWidth = 320;
        var boxHeight = 180;
        // The group's children use rects relative to this origin. A height of 180 lets the bingo
        // group start at y=180 without overlapping.
        GUI.BeginGroup(new Rect(0, 0, boxWidth, boxHeight));
        GUI.Box(new Rect(0,0, boxWidth, boxHeight), "Ball Force");
        // The slider's float result is rounded to a whole ball. For example, dragging to 42.6
        // gives 43.
        ballNumber = Mathf.RoundToInt(
                GUI.HorizontalSlider(new Rect(20, 30, 280, 20), (float) ballNumber,
                        1f, 85f));
        GUI.Label(new Rect(20, 70, 60, 30), "Ball #");
        int enteredNumber;
        // The text field is read after the slider, so a parsed entry overrides the slider's value
        // in the same pass. Text that does not parse leaves ballNumber unchanged.
        if (int.TryParse(
                GUI.TextField(new Rect(100, 60, 40, 30), ballNumber.ToString()), out enteredNumber))
        {
            ballNumber = enteredNumber;
        }
        if (GUI.Button(new Rect(200, 60, 100, 40), "Call Ball"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallPickEvent(new BingoBall(ballNumber), false, false, true));
        }

        if (GUI.Button(new Rect(20, 120, 130, 40), "Force Next Prize"))
        {
            // This only sets a flag; the ball queue decides when and how to act on it.
            ballQueue.forceNextPrize = true;
        }
        if (GUI.Button(new Rect(150, 120, 130, 40), "Force Next Bonus"))
        {
            ballQueue.forceNextBonus = true;
        }
        
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Draws three rows, one per card, each with single, double and triple buttons. The first
    /// argument of BingoGotBingoEvent is 1, 2 or 3 to match the button.
    /// </summary>
    private void DrawBingoCheats()
    {
        var posX = 0;
        var posY = 180;
        var boxWidth = 420;
        var boxHeight = 200;
        GUI.BeginGroup(new Rect(posX, posY, boxWidth, boxHeight));
        GUI.Box(new Rect(0,0, boxWidth, boxHeight), "Bingo Force");

        //First card
        GUI.Label(new Rect(10, 40, 70, 40), "Card 1:");
        if (GUI.Button(new Rect(90, 30, 70, 35), "Bingo"))
        {
            // The indexes 0, 1 and 2 used in this method assume cardList holds at least three
            // cards; a shorter list makes these presses throw.
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(1, cardManager.cardList[0]));
        }

        if (GUI.Button(new Rect(170, 30, 100, 35), "Double Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(2, cardManager.cardList[0]));
        }
        
        if (GUI.Button(new Rect(280, 30, 100, 35), "Triple Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(3, cardManager.cardList[0]));
        }
        
        //Second card
        GUI.Label(new Rect(10, 100, 70, 40), "Card 2:");
        if (GUI.Button(new Rect(90, 90, 70, 35), "Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(1, cardManager.cardList[1]));
        }

        if (GUI.Button(new Rect(170, 90, 100, 35), "Double Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(2, cardManager.cardList[1]));
        }
        
        if (GUI.Button(new Rect(280, 90, 100, 35), "Triple Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(3, cardManager.cardList[1]));
        }
        
        //Third card
        GUI.Label(new Rect(10, 160, 70, 40), "Card 3:");
        if (GUI.Button(new Rect(90, 150, 70, 35), "Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(1, cardManager.cardList[2]));
        }

        if (GUI.Button(new Rect(170, 150, 100, 35), "Double Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(2, cardManager.cardList[2]));
        }
        
        if (GUI.Button(new Rect(280, 150, 100, 35), "Triple Bingo"))
        {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(3, cardManager.cardList[2]));
        }

        GUI.EndGroup();
    }
}
