/*
 * Drives the slide-in payout table, made up of a row of highlight sprites and a five-card sample
 * hand. While enabled it listens for "OVPEvent" and, for each known payout name, makes only the
 * matching sprite opaque and loads a fixed set of card values into the hand. 0.5 s after Start it
 * selects ROYAL_FLUSH, so the table always opens with a selection. SlideIn and SlideOut play the
 * panel animations, set isActive and toggle a shared background overlay found by name.
 */
using UnityEngine;
using Raltero.Common.Messenger;

public class OvpPayoutUI : MonoBehaviour {

    public PokerCardUi[] hand;
    public tk2dSprite[] buttons;
    public bool isActive = false;
    public tk2dTextMesh toggleCheatMsg;

    /// <summary>
    /// Found by name in Start, so the scene must contain an object called "bgOverlay" with a
    /// tk2dSprite.
    /// </summary>
    private tk2dSprite bgOverly;

	// Use this for initialization
	void Start () {
        bgOverly = GameObject.Find("bgOverlay").GetComponent<tk2dSprite>();
        bgOverly.gameObject.SetActive(false);
        Invoke("InitPayout",0.5f);
    }

    /// <summary>
    /// Flips the label between "Cheats On" and "Cheats Off", and any other label text becomes
    /// "Cheats On"; it then broadcasts ToggleCheat.
    /// </summary>
    private void EnableCheats(){
        if (toggleCheatMsg.text == "Cheats Off") toggleCheatMsg.text = "Cheats On";
        else toggleCheatMsg.text = "Cheats Off";
        toggleCheatMsg.Commit();

        Messenger.Broadcast("ToggleCheat");
    }

    private void InitPayout(){
         OnPayoutSelected("ROYAL_FLUSH");
    }

    void OnEnable()
    {
        // The listener is added and removed together with the component's enabled state, so a
        // disabled table ignores selections.
        Messenger<string>.AddListener("OVPEvent", OnPayoutSelected);
    }

    void OnDisable()
    {
        Messenger<string>.RemoveListener("OVPEvent", OnPayoutSelected);
    }

    /// <summary>
    /// ResetAlphas runs first, so an unrecognised payoutType leaves every sprite transparent and
    /// the hand unchanged. Sprite indices run from 0 to 8, so buttons needs at least nine entries
    /// and hand at least five.
    /// </summary>
    private void OnPayoutSelected(string payoutType){

        ResetAlphas();
        switch (payoutType)
        {
            case "ROYAL_FLUSH":
                SetButtonAlpha(0);
                hand[0].Card = 38;

                hand[1].Card = 37;

                hand[2].Card = 36;

                hand[3].Card = 35;

                hand[4].Card = 34;

                break;
            case "STRAIGHT_FLUSH":
                SetButtonAlpha(1);
                hand[0].Card = 47;

                hand[1].Card = 46;

                hand[2].Card = 45;

                hand[3].Card = 44;

                hand[4].Card = 43;
                break;
            case "FOUR_OF_A_KIND":
                SetButtonAlpha(2);
                hand[0].Card = 1;

                hand[1].Card = 14;

                hand[2].Card = 27;

                hand[3].Card = 40;

                // The fifth slot gets -1, the same value OvpPlayingCard.Reset writes to a card.
                hand[4].Card = -1;
                break;
            case "FULL_HOUSE":
                SetButtonAlpha(3);
                hand[0].Card = 51;

                hand[1].Card = 38;

                hand[2].Card = 20;

                hand[3].Card = 33;

                hand[4].Card = 46;
                break;
            case "FLUSH":
                SetButtonAlpha(4);
                hand[0].Card = 38;

                hand[1].Card = 35;

                hand[2].Card = 31;

                hand[3].Card = 30;

                hand[4].Card = 26;
                break;
            case "STRAIGHT":
                SetButtonAlpha(5);
                hand[0].Card = 35;

                hand[1].Card = 8;

                hand[2].Card = 20;

                hand[3].Card = 32;

                hand[4].Card = 5;
                break;
            case "THREE_OF_A_KIND":
                SetButtonAlpha(6);
                hand[0].Card = 10;

                hand[1].Card = 36;

                hand[2].Card = 49;

                hand[3].Card = -1;

                hand[4].Card = -1;
                break;
            case "TWO_PAIR":
                SetButtonAlpha(7);
                hand[0].Card = 51;

                hand[1].Card = 38;

                hand[2].Card = 5;

                hand[3].Card = 18;

                hand[4].Card = -1;
                break;
            case "JACKS_OR_BETTER":
                SetButtonAlpha(8);
                hand[0].Card = 35;

                hand[1].Card = 9;

                hand[2].Card = -1;

                hand[3].Card = -1;

                hand[4].Card = -1;
                break;

        }
    }

    public void SlideIn(){
        isActive = true;
        bgOverly.gameObject.SetActive(true);
        GetComponent<Animation>().Play("PaySlideIn");
    }

    /// <summary>
    /// The overlay is hidden right away while PaySlideOut plays, whereas SlideIn shows it before
    /// its animation starts.
    /// </summary>
    public void SlideOut(){
        isActive = false;
        GetComponent<Animation>().Play("PaySlideOut");
        bgOverly.gameObject.SetActive(false);
    }

    /// <summary>
    /// Makes every sprite fully transparent while keeping its RGB values.
    /// </summary>
    private void ResetAlphas(){
        Color color;
        for (int i = 0; i < buttons.Length; i++){
            color = buttons[i].color;
            color.a = 0.0f;
            buttons[i].color = color;
        }
    }

    private void SetButtonAlpha(int buttonIndex){
        Color color;
        color = buttons[buttonIndex].color;
        color.a = 1;
        buttons[buttonIndex].color = color;
    }

}
