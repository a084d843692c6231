/*
 * Shows one playing card. Initialize picks suit, face and court sprites from the card and clears
 * win and lose overlays. Rotate and FlipCard animate the flip through iTween, and Hold,
 * WinningCard and LosingCard toggle the overlays. A looping alpha tween pulses the first-deal win
 * background while glow is set.
 */
using UnityEngine;
using System.Collections;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;

public class CardView : MonoBehaviour 
{
	[SerializeField]
	private UISprite faceSprite;
	[SerializeField]
	private UISprite iconSprite;
	[SerializeField]
	private UISprite suitBigSprite;
	[SerializeField]
	private UISprite suitSmallSprite;
	[SerializeField]
	private GameObject holdObject;
	[SerializeField]
	private GameObject backface;
	[SerializeField]
	private GameObject frontface;
	[SerializeField]
	private UISprite winBackgroundFirstDeal;
	[SerializeField]
	private UISprite winBackgroundSecondDeal;
	
	[SerializeField]
	private UISprite loseForeground;
	[SerializeField]
	private float alphaGlowStart = 0.5f;
	[SerializeField]
	private float glowTime = 1.0f;

	private int cardValue;
	public int CardValue
	{
		get { return cardValue; }
	}
	/// <summary>
	/// Index into FlipSpeed, set from outside; it must be within the array before Rotate runs.
	/// </summary>
	private int flipSpeedIndex;
	[SerializeField]
	private float[] FlipSpeed;
	public int FlipSpeedIndex
	{
		set { flipSpeedIndex = value; }
	}
	
	/// <summary>
	/// Gates the pulse in UpdateAlpha. WinningCard clears it for second-deal wins so the first-deal
	/// background stops pulsing.
	/// </summary>
	private bool glow = true;

	private static readonly string[] faceSpriteListBlack = 
	{
		"GFX_Suite_Value_Blk_2",
		"GFX_Suite_Value_Blk_3",
		"GFX_Suite_Value_Blk_4",
		"GFX_Suite_Value_Blk_5",
		"GFX_Suite_Value_Blk_6",
		"GFX_Suite_Value_Blk_7",
		"GFX_Suite_Value_Blk_8",
		"GFX_Suite_Value_Blk_9",
		"GFX_Suite_Value_Blk_10",
		"GFX_Suite_Value_Blk_J",
		"GFX_Suite_Value_Blk_Q",
		"GFX_Suite_Value_Blk_K",
		"GFX_Suite_Value_Blk_A",
	};
	
	private static readonly string[] faceSpriteListRed = 
	{
		"GFX_Suite_Value_Red_2",
		"GFX_Suite_Value_Red_3",
		"GFX_Suite_Value_Red_4",
		"GFX_Suite_Value_Red_5",
		"GFX_Suite_Value_Red_6",
		"GFX_Suite_Value_Red_7",
		"GFX_Suite_Value_Red_8",
		"GFX_Suite_Value_Red_9",
		"GFX_Suite_Value_Red_10",
		"GFX_Suite_Value_Red_J",
		"GFX_Suite_Value_Red_Q",
		"GFX_Suite_Value_Red_K",
		"GFX_Suite_Value_Red_A",
	};
	
	private static readonly string[] suitBigSpriteList =
	{
		"GFX_Suite_Clover",
		"GFX_Suite_Diamond",
		"GFX_Suite_Heart",
		"GFX_Suite_Spades"
	};
	
	private static readonly string[] suitSmallSpriteList =
	{
		"GFX_Suite_Clover_sml",
		"GFX_Suite_Diamond_sml",
		"GFX_Suite_Heart_sml",
		"GFX_Suite_Spades_sml"
	};

	private void Start()
	{
		holdObject.SetActive(false);
	
		// Ping-pongs a value between alphaGlowStart and 1 forever, calling UpdateAlpha on each
		// update.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", alphaGlowStart,
			"to", 1f,
			"time", glowTime,
			"easetype", iTween.EaseType.easeInOutCirc,
			"onupdate", "UpdateAlpha",
			"looptype", iTween.LoopType.pingPong));
	}

	public void FlipBack()
	{
		transform.localRotation = Quaternion.Euler(0.0f, 360.0f, 0.0f);
	}

	public IEnumerator Rotate(iTween.EaseType flipTween, bool flipSound = true)
	{
		// The turn takes twice the start delay. With FlipSpeed 0.25 it waits 0.25 s, then turns
		// over 0.5 s.
		float time = FlipSpeed[flipSpeedIndex] * 2.0f;

		// Resets to the starting rotation so a repeat flip begins from the same side.
		transform.localRotation = Quaternion.Euler(0.0f, 360.0f, 0.0f);

		yield return new WaitForSeconds(FlipSpeed[flipSpeedIndex]);

		if (flipSound)
		{
            EventManager.TriggerEvent("PlaySound", "flip");
		}

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", 1f,
			"time", time,
			"easetype", flipTween,
			"onupdate", "FlipCard"));
	}

	public void Hold(bool hold)
	{
		holdObject.SetActive(hold);
	}

	public void WinningCard(bool firstDeal)
	{
		glow = firstDeal;
		if (firstDeal)
		{
			winBackgroundFirstDeal.gameObject.SetActive(true);
		}
		else
		{
			winBackgroundSecondDeal.gameObject.SetActive(true);
		}
	}

	private void UpdateAlpha(float p)
	{
		if (glow)
		{
			winBackgroundFirstDeal.alpha = p;
		}
	}
	
	//Called by iTween
	private void FlipCard(float p)
	{
		// As p goes from 0 to 1 the Y angle goes from 360 to 180, passing edge-on at p = 0.5
		// (270).
		transform.localRotation = Quaternion.Euler(0.0f, 360.0f - 180f * p, 0.0f);
	}

	public void LosingCard()
	{
		loseForeground.gameObject.SetActive(true);
	}

	public void Initialize(Card card, bool firstDeal = false)
	{
		// Stores the rank's integer value, exposed through CardValue.
		cardValue = (int)card.Rank;

		loseForeground.gameObject.SetActive(false);
		winBackgroundSecondDeal.gameObject.SetActive(false);
		winBackgroundFirstDeal.gameObject.SetActive(false);

		// Both suit arrays are indexed by the suit's integer value, so their order must match the
		// CardSuit enum order.
		suitBigSprite.spriteName = suitBigSpriteList[(int)card.Suit];
		suitSmallSprite.spriteName = suitSmallSpriteList[(int)card.Suit];
	
		// Diamonds and hearts use red face sprites; other suits use black.
		if (card.Suit == CardSuit.Diamonds || card.Suit == CardSuit.Hearts)
		{
			// Face indexes a 13-entry array running from two to ace; a value outside 0–12 throws.
			faceSprite.spriteName = faceSpriteListRed[(int)card.Face];
		}
		else
		{
			faceSprite.spriteName = faceSpriteListBlack[(int)card.Face];
		}
		
		iconSprite.enabled = true;
		// Only jack, queen and king show a court picture; every other rank hides the icon.
		switch (card.Rank)
		{
		case CardRank.Jack:
			iconSprite.spriteName = "GFX_CardFace_Jack";
			break;
		case CardRank.Queen:
			iconSprite.spriteName = "GFX_CardFace_Queen";
			break;
		case CardRank.King:
			iconSprite.spriteName = "GFX_CardFace_King";
			break;
		default:
			iconSprite.enabled = false;
			break;
		}
	}
}
