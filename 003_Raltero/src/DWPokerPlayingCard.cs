/*
 * Drives one card on the poker table. ReflectSimCard stores a DWCard and builds its sprite name,
 * and the flip, shrink and scale clips move the card through its states. FlipCardUp chooses face
 * or back from the opening-deal and flip-back flags. FlipComplete then reports over the messenger
 * with either "FlipNextCard" or "FlipBackComplete". Hold and bonus overlays change on request, and
 * an "OnShowPopup" message re-applies the overlay state.
 */
using UnityEngine;
using Raltero.Common.Messenger;

public class DwPokerPlayingCard : MonoBehaviour {

	//
	// Rank is the real rank that is to be displayed, not mapped rank
	// 
	// Rank -1 == Wild
	// Rank 11 == Jack
	// Rank 12 == Queen
	// Rank 13 == King
	// Rank 14 == Ace

	public GameObject CardOverlay;
	public GameObject HoldOverlay;
	public GameObject CardSprite;
	public GameObject BonusOverlay;

	/// <summary>
	/// Sprite name built in ReflectSimCard: the suit text followed by a rank.
	/// </summary>
	private string cardType;
	private DWCard card;
	private bool isOpeningDeal = false;
	private bool isFlipBack = false;
	private bool isDoubleGame = false;
	private bool isHeld = false;
	public bool interactable = false;
	public DeucesWild deucesWild;

	void OnEnable() {
		Messenger<string>.AddListener("OnShowPopup",OnShowPopup);			
	}

	void OnDisable() {
		Messenger<string>.RemoveListener("OnShowPopup",OnShowPopup);
	}


	void Start () {	
		this.CardOverlay.SetActiveRecursively(false);
		this.HoldOverlay.SetActiveRecursively(false);	
		this.BonusOverlay.SetActiveRecursively(false);			
	}

	/// <summary>
	/// A wild card (rank -1) uses the rank-2 sprite of its suit. So a wild of suit S gets "S2",
	/// while rank 12 gets "S12". The two flags stored here steer FlipCardUp and FlipComplete.
	/// </summary>
	public void ReflectSimCard( DWCard simCard, bool doubleGame = false, bool firstDeal=false,bool openingDeal = false ) {
		this.card = simCard;

		if( this.card.Rank == -1 ) {
			this.cardType = this.card.Suit.ToString() + "2";
		} else {
			this.cardType = this.card.Suit.ToString() + this.card.Rank;
		}

		this.isOpeningDeal = openingDeal;
		this.isDoubleGame = doubleGame;
	}

	void EnableCardOverlay( bool val ) {
		this.CardOverlay.active = val;
	}

	public void DoubleGameSelection( DWCard card ) {
		this.FlipCardUp();
	}

	/// <summary>
	/// Held cards skip the clip and call FlipComplete at once, so the chain of flips still moves
	/// on.
	/// </summary>
	public void PlayFlipAnimation() {
		this.interactable = false;
		this.GetComponent<Animation>().Stop();

		if( !this.isHeld ) {
			this.GetComponent<Animation>().Play("CardFlipIn");
			this.deucesWild.PlayFlip();
		} else {
			this.FlipComplete();
		}
	}

	/// <summary>
	/// isFlipBack makes FlipCardUp show the back and sends FlipComplete down its flip-back branch,
	/// which clears the flag.
	/// </summary>
	public void FlipCardBack() {
		this.interactable = false;
		this.isFlipBack =true;

		if( !this.isHeld ) {
			this.GetComponent<Animation>().Play("CardFlipIn");
		} else {
			FlipComplete();
		}
	}

	/// <summary>
	/// During an opening deal the face is always shown, whatever value isFlipBack holds.
	/// </summary>
	public void FlipCardUp() {
		if( this.isOpeningDeal ) {
			tk2dSprite sprite = this.CardSprite.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName(this.cardType);
		} else {
			if( !this.isFlipBack ) {
				tk2dSprite sprite = this.CardSprite.GetComponent<tk2dSprite>();
				sprite.spriteId = sprite.GetSpriteIdByName(this.cardType);
			} else {
				tk2dSprite sprite = this.CardSprite.GetComponent<tk2dSprite>();
				sprite.spriteId = sprite.GetSpriteIdByName("cardback");
			}
		}
	}

	public void ShrinkCard() {
		this.GetComponent<Animation>().Play("CardShrink");
	}

	/// <summary>
	/// Chains straight into the scale-up clip before telling listeners.
	/// </summary>
	public void ShrinkComplete() {
		this.ExpandCard();
		Messenger.Broadcast("ShrinkComplete",MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void ExpandCard() {
		this.GetComponent<Animation>().Play("CardScaleUp");
	}

	public void FlipComplete() {
		// For cards that are not held, the bonus overlay is collapsed to zero width and hidden.
		if( this.isFlipBack || this.isDoubleGame) {
			if(!this.isHeld) {
				this.BonusOverlay.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
				this.BonusOverlay.SetActiveRecursively(false);
			}

			this.isFlipBack = false;
			Messenger.Broadcast("FlipBackComplete",MessengerMode.DONT_REQUIRE_LISTENER);
		} else {
			Messenger.Broadcast("FlipNextCard");
		}			
	}

	/// <summary>
	/// Flips the overlay and isHeld together. ClearHold hides only the overlay and leaves isHeld as
	/// it is, while Reset clears both.
	/// </summary>
	public void ToggleHold() {
		HoldOverlay.active = !HoldOverlay.active;
		this.isHeld = !isHeld;
	}

	public void ClearHold() {
		if( HoldOverlay.active ) {
			HoldOverlay.active = !HoldOverlay.active;
		}
	}

	//
	// 0 = Clear
	// 1 = ToBonus Symbol
	// 2 = False Bonus
	//
	public void ToggleBonus( int bonus ) {
		// Acts only on an overlay that is already showing, by playing BonusFlipOut on it.
		if(this.BonusOverlay.active) {
			print("Hide Bonus Overlay"); 
			this.BonusOverlay.GetComponent<Animation>().Play("BonusFlipOut");	
		}
	}

	public void ReflectState() {
		// The hold overlay is hidden in both branches. The card overlay shows only for cards that
		// are neither highlighted nor in the double game.
		if( this.card.IsHiLightCard || this.isDoubleGame) {
			EnableCardOverlay(false);
			HoldOverlay.active = false;
		} else {
			HoldOverlay.active =false;
			EnableCardOverlay(true);
		}
	}

	public void Reset(bool showBack) {
		this.isHeld = false;
		this.HoldOverlay.active = false;
		EnableCardOverlay(false);	
		
		this.BonusOverlay.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
		this.BonusOverlay.SetActiveRecursively(false);		

		tk2dSprite sprite = this.CardSprite.GetComponent<tk2dSprite>();

		// With showBack false, the face sprite stays as it was.
		if( showBack ) {
			sprite.spriteId = sprite.GetSpriteIdByName("cardback");
		}					
	}

	private void OnShowPopup(string popuptype ) {	
		// A loss in the double game ends it and removes the highlight, so ReflectState then turns
		// the card overlay back on. Any other popup only re-applies the current state.
		if( this.isDoubleGame && popuptype == "PopupYouLose" ) {		
			this.isDoubleGame = false;
			this.card.IsHiLightCard = false;
		}

		ReflectState();
	}

	/// <summary>
	/// Returns the stored rank unchanged, without the wild-to-2 mapping used for the sprite name.
	/// </summary>
	public int getRank() {
		return this.card.Rank;
	}

}
