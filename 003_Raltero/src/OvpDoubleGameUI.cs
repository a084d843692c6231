using Raltero.Cards;
using UnityEngine;

/// <summary>
/// The double game's cards on screen: Card1 shows the dealer's card face up, Card2 to Card5 are
/// dealt face down for the player to pick one.
/// </summary>
public class OvpDoubleGameUI : MonoBehaviour {

	Card[] _deck = null;
	public bool gameOver = false;

	/// <summary>
	/// Card1 shows deck[0] face up. Card2 to Card5 get deck[1] to deck[4] and can be picked. The
	/// deck needs at least five entries.
	/// </summary>
	public void Launch(Card[] deck, int currentHandWinning)
	{
		_deck = deck;
		gameOver = false;

		OvpPlayingCard selectedCardScript = GameObject.Find("Card" + 1).GetComponent<OvpPlayingCard>();

		selectedCardScript.Reset();
		selectedCardScript.ReflectSimCard(_deck[0], true, false, false);

		selectedCardScript.ReflectState();
		selectedCardScript.FlipCardUp();

		for (int i = 2; i < 6; i++)
		{
			OvpPlayingCard playingCardScript = GameObject.Find("Card" + i).GetComponent<OvpPlayingCard>();

			playingCardScript.interactable = true;
			playingCardScript.Reset();
			playingCardScript.ReflectSimCard(_deck[i-1], true, false, false);
		}
	}

	public void SetSelectedCard(OvpPlayingCard p_card, int cardId)
	{
		// Only the first pick flips a card. Later picks are ignored until Launch runs again.
		if (gameOver == false)
		{
			gameOver = true;
			p_card.PlayFlipAnimation();
		}
	}
}
