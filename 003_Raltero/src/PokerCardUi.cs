/*
 * Shows a card index on a card object made of Suit, Rank and CardBack children. The Card setter
 * compares each new value with lastcard and redraws only the suit sprite, suit colour or rank text
 * that changed. A negative value shows the card back. Start pushes the serialized value through
 * the setter.
 */
using UnityEngine;
using Raltero.Cards;
using Com.Casino.Games.OVP;

public class PokerCardUi: MonoBehaviour
{
	/// <summary>
	/// GetCardFace indexes this string with the CardFace value, so character positions must match
	/// the enum's integer values.
	/// </summary>
	private const string CardRanks		= "23456789TJQKA";

	/// <summary>
	/// Starts at -2 so that the initial value of -1 is not skipped as unchanged and the card back
	/// gets drawn.
	/// </summary>
	private int lastcard		= -2;
	
	public int card				= -1;

	void Start ()
	{
		Card = card;
	}

	public int Card
	{
		get
		{
			return card;
		}
		set
		{
			if (value == lastcard)
			{
				return;
			}

			if (value < 0)
			{
				ShowCardFace(false);
			}
			else
			{
				var suit = CardUtils.GetCardSuit(value);
				
				// A negative lastcard means the card was face down or never set, so suit and rank
				// are both redrawn.
				if (lastcard < 0 || CardUtils.GetCardSuit(lastcard) != suit)
				{
					UpdateSuit(suit);
				}

				var rank = CardUtils.GetCardFace(value);
					
				if (lastcard < 0 || CardUtils.GetCardFace(lastcard) != rank)
				{
					UpdateCardRank(rank);
				}

				// The face is switched on only when leaving the face-down state.
				if (lastcard < 0)
				{
					ShowCardFace(true);
				}
			}


			card = lastcard = value;
		}
	}
	public void SetCard(Raltero.Cards.Card card)
	{
		Card = (int)card.CardIndex;
	}
		
	private void ShowCardFace(bool showFace)
	{
		var suitTex = UnityUtils.FindChild(gameObject, "Suit").GetComponent<MeshRenderer>();
		var rank = UnityUtils.FindChild(gameObject, "Rank").GetComponent<MeshRenderer>();
		var cardBack = UnityUtils.FindChild(gameObject, "CardBack").GetComponent<tk2dSprite>();

		suitTex.enabled = showFace;
		rank.enabled = showFace;

		if (suitTex == null)
		{
			return;
		}
		
		if (showFace)
		{
			// A face-up card uses the blank card sprite, with the suit and rank drawn on top of
			// it.
			cardBack.SetSprite("card_blank");					
		}
		else
		{
			cardBack.SetSprite("card_back");
		}

	}
		
	private void UpdateSuit(CardSuit suit)
	{
		var suitRenderer = UnityUtils.FindChild(gameObject, "Suit").GetComponent<tk2dSprite>();
		
		if (suitRenderer == null)
		{
			return;
		}
		
		string sprite = null;
		switch (suit)
		{
			case CardSuit.Clubs:
				sprite = "suit_clubs";
				break;
					
			case CardSuit.Diamonds:
				sprite = "suit_diamonds";
				break;
					
			case CardSuit.Hearts:
				sprite = "suit_hearts";
				break;
					
			case CardSuit.Spades:
				sprite = "suit_spades";
				break;
		}
		if (!string.IsNullOrEmpty(sprite))
		{
			suitRenderer.SetSprite(sprite);
			
			SetSuitColor(suit);
		}
	}
	
	private void SetSuitColor(CardSuit suit)
	{
		var cardRank = UnityUtils.FindChild(gameObject, "Rank").GetComponent<tk2dTextMesh>();
		
		if (cardRank == null)
		{
			return;
		}
		
		var color = Color.clear;
		switch (suit)
		{
		case CardSuit.Clubs:
		case CardSuit.Spades:
			color = Color.black;
			break;
		case CardSuit.Diamonds:
		case CardSuit.Hearts:
			// Diamonds and hearts use a dark red; Color.clear marks an unknown suit, which leaves
			// the colour unchanged.
			color = new Color(0.80784315f, 0f, 0f, 1f);
			break;
		}
		
		if (color != Color.clear)
		{
			cardRank.color = color;
			cardRank.Commit();
		}
	}
	private void UpdateCardRank(CardFace cardRank)
	{
		var numberRenderer = UnityUtils.FindChild(gameObject, "Rank").GetComponent<tk2dTextMesh>();
		
		if (numberRenderer == null)
		{
			return;
		}
		
		numberRenderer.text	= GetCardFace(cardRank);
		numberRenderer.Commit();
	}
	private static string GetCardFace(CardFace cardRank)
	{
		// Ten is shown as "10" rather than its character in CardRanks.
		if (cardRank == CardFace.Ten)
		{
			return "10";
		}
		else
		{	
			return string.Empty + CardRanks[(int)cardRank];
		}
	}
}
