/*
 * Shows a paytable panel that, for a chosen payout name, lights one button sprite and lays out an
 * example five-card hand. Payout names arrive on the "DWEvent" messenger channel while the object
 * is enabled, and Start shows the royal flush layout first. SlideIn and SlideOut play the panel's
 * animation clips, show or hide the overlay object cached in Start, and turn the deal button's
 * active flag off or on. A cheat toggle flips its label text and broadcasts "ToggleCheat".
 */
using UnityEngine;
using Raltero.Common.Messenger;

public class DwPokerPayoutUI : MonoBehaviour {

	public tk2dSprite[] hand;
	public tk2dSprite[] buttons;
	public bool isActive = false;
	public tk2dTextMesh toggleCheatMsg;

	/// <summary>
	/// Found by name in Start. SlideIn and SlideOut dereference it, so they depend on Start having
	/// run first.
	/// </summary>
	private GameObject bgOverly;

	/// <summary>
	/// The label text also holds the toggle state. Any text other than "Cheats Off" switches the
	/// label to "Cheats Off". Commit applies the text change to the mesh before the broadcast goes
	/// out.
	/// </summary>
	void EnableCheats() {
		if ( toggleCheatMsg.text == "Cheats Off" ) {
			toggleCheatMsg.text = "Cheats On";
		} else {
			toggleCheatMsg.text = "Cheats Off";
		}
		toggleCheatMsg.Commit();
		Messenger.Broadcast("ToggleCheat");
	}

	void Start () {
		this.bgOverly = GameObject.Find("bgOverlay");
		this.bgOverly.gameObject.active =false;

		// Sets the default layout by a direct call rather than through the messenger.
		this.OnPayoutSelected("ROYAL_FLUSH");
	}

	/// <summary>
	/// The listener is added in OnEnable and removed in OnDisable. This pairing stops a disabled
	/// panel from receiving payout names and keeps the listener from being added twice.
	/// </summary>
	void OnEnable() {
		Messenger<string>.AddListener("DWEvent",OnPayoutSelected);
	}

	void OnDisable() {
		Messenger<string>.RemoveListener("DWEvent",OnPayoutSelected);
	}

	/// <summary>
	/// ResetAlphas runs first so every card is opaque and every button is hidden. Each case then
	/// lights one button and sets five sprite names. A name that matches no case leaves only the
	/// reset, so the sprites from the last layout stay. Cards that are not part of the hand show
	/// "cardback" at half alpha. For example, FOUR_WILD_CARDS lights button 9, sets hand 0 to 3 and
	/// fades hand 4. The method needs at least five hand entries and ten buttons.
	/// </summary>
	private void OnPayoutSelected( string payoutType ) {
		this.ResetAlphas();		

		switch(payoutType) {			
			case "ROYAL_FLUSH":
			// Both names fall through to the same layout and to button 0.
			case "NATURAL_ROYAL_FLUSH":				
				this.SetButtonAlpha(0);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h14");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h13");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("h12");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("h11");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("h10");
			break;
			case "FOUR_WILD_CARDS":
				this.SetButtonAlpha(9);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h2");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("s2");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d2");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("c2");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("cardback");
				// The alpha is changed on a copy of the colour, and the copy is assigned back to
				// the sprite.
				Color backColor = this.hand[4].color;
				backColor.a = 0.5f;
				this.hand[4].color = backColor;
			break;
			case "WILD_ROYAL_FLUSH":
				this.SetButtonAlpha(1);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h14");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h13");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d2");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("h11");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("h10");		
			break;
			case "STRAIGHT_FLUSH":
				this.SetButtonAlpha(3);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("s10");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("s9");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("s8");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("s7");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("s6");
			break;
			case "FOUR_OF_A_KIND":
				this.SetButtonAlpha(4);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("s3");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h3");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d3");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("c3");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("cardback");
				// backColor was declared in the FOUR_WILD_CARDS section. All switch sections share
				// one scope, so later sections reuse the variable after giving it a fresh value.
				backColor = this.hand[4].color;
				backColor.a = 0.5f;
				this.hand[4].color = backColor;
			break;
			case "FIVE_OF_A_KIND":
				this.SetButtonAlpha(2);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("s3");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h3");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d3");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("c3");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("d2");
			break;
			case "FULL_HOUSE":
				this.SetButtonAlpha(5);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("s14");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h14");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d9");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("h9");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("s9");
			break;
			case "FLUSH":
				this.SetButtonAlpha(6);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h14");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h11");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("h7");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("h6");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("h3");
			break;
			case "STRAIGHT":
				this.SetButtonAlpha(7);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h11");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("c10");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("d9");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("h8");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("c7");
			break;
			case "THREE_OF_A_KIND":	
				this.SetButtonAlpha(8);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("c12");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h12");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("s12");
				// Only three cards are shown here, so the last two become faded backs.
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("cardback");
				backColor = this.hand[3].color;
				backColor.a = 0.5f;
				this.hand[3].color = backColor;

				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("cardback");
				backColor = this.hand[4].color;
				backColor.a = 0.5f;
				this.hand[4].color = backColor;
			break;			
			case "TWO_PAIR":				
				this.SetButtonAlpha(7);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("s14");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("h14");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("c7");
				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("d7");
				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("cardback");
				backColor = this.hand[4].color;
				backColor.a = 0.5f;
				this.hand[4].color = backColor;
			break;
			case "JACKS_OR_BETTER":	
				this.SetButtonAlpha(8);
				this.hand[0].spriteId = this.hand[0].GetSpriteIdByName("h11");
				this.hand[1].spriteId = this.hand[1].GetSpriteIdByName("c11");
				this.hand[2].spriteId = this.hand[2].GetSpriteIdByName("cardback");
				backColor = this.hand[2].color;
				backColor.a = 0.5f;
				this.hand[2].color = backColor;

				this.hand[3].spriteId = this.hand[3].GetSpriteIdByName("cardback");
				backColor = this.hand[3].color;
				backColor.a = 0.5f;
				this.hand[3].color = backColor;

				this.hand[4].spriteId = this.hand[4].GetSpriteIdByName("cardback");
				backColor = this.hand[4].color;
				backColor.a = 0.5f;
				this.hand[4].color = backColor;
			break;

		}
	}

	/// <summary>
	/// Sets isActive, shows the overlay and starts the slide-in clip in the same frame. The deal
	/// button is found by name on every call and must carry a DWButton.
	/// </summary>
	public void SlideIn()
	{
		this.isActive = true;
		this.bgOverly.gameObject.active =true;
		this.GetComponent<Animation>().Play("PaySlideIn");
		GameObject.Find("DealBtn").GetComponent<DWButton>().isActive = false;
	}

	public void SlideOut()
	{
		this.isActive = false;
		this.GetComponent<Animation>().Play("PaySlideOut");
		// The overlay is hidden at once, while the slide-out clip is still playing.
		this.bgOverly.gameObject.active =false;
		GameObject.Find("DealBtn").GetComponent<DWButton>().isActive = true;
	}

	/// <summary>
	/// Only alpha changes here; each sprite's RGB is kept.
	/// </summary>
	private void ResetAlphas() {
		Color color;
		for( int i = 0; i < this.hand.Length; ++i) {
			color = this.hand[i].color;
			color.a = 1.0f;
			this.hand[i].color = color;
		}
		for( int i = 0; i < this.buttons.Length; ++i) {
			color = this.buttons[i].color;
			color.a = 0.0f;
			this.buttons[i].color = color;
		}
	}

	/// <summary>
	/// Throws if buttonIndex lies outside the buttons array.
	/// </summary>
	private void SetButtonAlpha( int buttonIndex ) {
		Color color = this.buttons[buttonIndex].color;
		color.a = 1.0f;
		this.buttons[buttonIndex].color = color;
	}
}
