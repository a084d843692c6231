/*
 * Controls one card slot on the table: its face, its hold and highlight overlays, and a bonus
 * badge. ReflectSimCard stores the card and mode flags. PlayFlipAnimation or FlipCardBack then
 * either plays CardFlipIn or, for a held card, goes straight to FlipComplete. FlipCardUp uses the
 * stored flags to show or clear the face, and FlipComplete broadcasts FlipNextCard or
 * FlipBackComplete so the sequence can continue elsewhere. Highlight state is reapplied whenever
 * an OnShowPopup message arrives outside a double game.
 */
using System.Globalization;
using UnityEngine;
using Raltero.Cards;
using Raltero.Common.Messenger;

public class OvpPlayingCard : MonoBehaviour {
  
	public GameObject CardOverlay;
    public GameObject HoldOverlay;
    public GameObject CardSprite;
    public GameObject BonusOverlay;
    public PokerCardUi pokerCard;
    public OutlawVideoPoker outlawVideoPoker;

    Card card;
    bool isOpeningDeal;
    bool isFlipBack;
    bool isDoubleGame;
    bool isHeld;
    public bool interactable;

    void OnEnable(){
        Messenger<string>.AddListener("OnShowPopup", OnShowPopup);
    }

    void OnDisable(){
        Messenger<string>.RemoveListener("OnShowPopup", OnShowPopup);
    }

    // Use this for initialization
    void Start () {
        CardOverlay.SetActive(false);
        HoldOverlay.SetActive(false);
        BonusOverlay.SetActive(false);
    }

	/// <summary>
	/// Only stores the card and flags; nothing is shown until FlipCardUp runs.
	/// </summary>
	public void ReflectSimCard(Card simCard, bool doubleGame = false, bool firstDeal = false, bool openingDeal = false)
    {
        card = simCard;
        isOpeningDeal = openingDeal;
        isDoubleGame = doubleGame;
    }

    private void EnableCardOverlay(bool val)
    {
        CardOverlay.SetActive(val);
    }

    public void DoubleGameSelection(Card card)
    {
       FlipCardUp();
    }

    public void PlayFlipAnimation(){
        interactable = false;
        GetComponent<Animation>().Stop();
        // Held cards keep their face, so they skip the animation and report completion at once.
        if (!isHeld){
            GetComponent<Animation>().Play("CardFlipIn");
            outlawVideoPoker.PlayFlip();
        }
        else FlipComplete();
    }

    public void FlipCardBack(){
        interactable = false;
        // Set before the flip so that FlipCardUp clears the face and FlipComplete broadcasts
        // FlipBackComplete; FlipComplete clears it again.
        isFlipBack = true;
        if (!isHeld) GetComponent<Animation>().Play("CardFlipIn");
        else FlipComplete();
       
    }

    public void FlipCardUp()
    {
        // Opening-deal cards show their face without touching the bonus badge, and double-game
        // cards skip the badge as well.
        if (isOpeningDeal)
        {
            CardSprite.SetActive(false);
            pokerCard.SetCard(card);
        }
        else
        {
            if (!isFlipBack)
            {
                if (!isDoubleGame) ToggleBonus(card.Bonus);
                CardSprite.SetActive(false);
                pokerCard.SetCard(card);
            }
            else
            {
                ToggleBonus(0);
                pokerCard.Card = -1;
            }
        }
    }

    public void ShrinkCard(){
        GetComponent<Animation>().Play("CardShrink");
    }

    public void ShrinkComplete(){
        ExpandCard();
        Messenger.Broadcast("ShrinkComplete", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public void ExpandCard(){
        GetComponent<Animation>().Play("CardScaleUp");
    }

    public void FlipComplete()
    {
        // Flip-backs and double-game flips end the sequence with FlipBackComplete, while a normal
        // deal asks for the next card with FlipNextCard; held cards keep their bonus badge.
        if (isFlipBack || isDoubleGame)
        {
            if (!isHeld)
            {
                BonusOverlay.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
                BonusOverlay.SetActive(false);
            }
            isFlipBack = false;
            Messenger.Broadcast("FlipBackComplete", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else Messenger.Broadcast("FlipNextCard");
    }

    public void ToggleHold()
    {
        HoldOverlay.SetActive(!HoldOverlay.activeSelf);
        // ClearHold hides the overlay without changing isHeld, and only Reset sets isHeld back to
        // false.
        isHeld = !isHeld;
    }

    public void ClearHold(){
        if (HoldOverlay.activeSelf) HoldOverlay.SetActive(!HoldOverlay.activeSelf);
    }

    public void ToggleBonus(int bonus){
        if (bonus > 0){
            // A badge that is already visible keeps its old number and is not refreshed.
            if (!BonusOverlay.activeSelf)
            {
                BonusOverlay.SetActive(true);
                BonusOverlay.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
                tk2dTextMesh tmpMesh = BonusOverlay.GetComponentInChildren<tk2dTextMesh>();
                tmpMesh.text = bonus.ToString("#,#", CultureInfo.InvariantCulture);
                tmpMesh.Commit();
                BonusOverlay.GetComponent<Animation>().Play("BonusFlipIn");
            }
        }
        else
        {
            // Only plays the flip-out; this method leaves the object active.
            if (BonusOverlay.activeSelf) 
                BonusOverlay.GetComponent<Animation>().Play("BonusFlipOut");
        }
    }

    public void ReflectState(){
        // The hold overlay is hidden in both branches, and the highlight overlay shows only for
        // highlight cards outside a double game.
        if (card.IsHighlightCard && !isDoubleGame){
            EnableCardOverlay(true);
            HoldOverlay.SetActive(false);
        }
        else{
            HoldOverlay.SetActive(false);
            EnableCardOverlay(false);
        }
    }

    /// <summary>
    /// Returns the slot to its empty state: not held, overlays hidden, badge collapsed to zero x
    /// scale and Card set to -1.
    /// </summary>
    public void Reset(){
        isHeld = false;
        HoldOverlay.SetActive(false);
        EnableCardOverlay(false);
        BonusOverlay.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
        BonusOverlay.SetActive(false);
        pokerCard.Card = -1;
    }

    private void OnShowPopup(string popuptype){
        if (!isDoubleGame) ReflectState();
    }
}
