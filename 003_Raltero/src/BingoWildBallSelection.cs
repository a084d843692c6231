/*
 * Runs the player's choice of a number for a wild ball. StartSelection shows the panel with its
 * confirm button locked and puts the card manager in wild mode. PickNumber records a tapped card
 * number, unlocks confirm and sends a pick event for it. ConfirmSelection sends the final wild
 * pick and removes that number from the basket. It then ends the minigame pause and hides the
 * panel.
 */
using UnityEngine;

public class BingoWildBallSelection : MonoBehaviour {
    
    public GameObject buttonLocked;
    public GameObject buttonActive;

    private BingoCardNumber _picked;


    public void StartSelection() {
        // Clears any earlier choice so ConfirmSelection stays inert until a number is tapped.
        _picked = null;
        gameObject.SetActive(true);
        buttonLocked.SetActive(true);
        buttonActive.SetActive(false);
        BingoCardManager.Instance.WildMode = true;
    }

    public void PickNumber(BingoCardNumber num) {
        _picked = num;
        buttonLocked.SetActive(false);
        buttonActive.SetActive(true);

        int number = _picked.Number;
        BingoBall picked = new BingoBall(number);
        picked.ForceNumbered(number);
        // Sent with flags (false, true, true). It can be sent many times as the player changes the
        // choice, each time with a plain numbered ball.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallPickEvent(picked, false, true, true));
    }

    public void ConfirmSelection() {
        // Confirming before any number is picked does nothing and leaves wild mode on.
        if(_picked == null) {
            return;
        }
        int number = _picked.Number;
        BingoBall picked = new BingoBall(number);
        // The confirmed ball is tagged "Wild", unlike the ball sent from PickNumber.
        picked.IsSpecial = true;
        picked.SpecialType = "Wild";
        picked.ForceNumbered(number);
        BingoCardManager.Instance.WildMode = false;
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoBallPickEvent(picked, true, false, true));
        // Stops the basket from drawing this number later and swaps each copy in its draw list for
        // a purchased reserve ball.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoEliminateNumberEvent(number));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.MINIGAME, false));
        gameObject.SetActive(false);
    }

    void Awake() {
        // Hidden at load; it only appears when StartSelection is called, which BingoWildBallType
        // does by name after a delay.
        gameObject.SetActive(false);
    }

}
