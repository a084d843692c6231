/*
 * Sets up the double-up round on scene objects named Card1 to Card5. Launch shows deck[0] face up
 * on Card1 and loads deck[1] to deck[4] onto the others as interactable. SetSelectedCard flips the
 * first card picked and sets gameOver, so later picks do nothing until the next Launch.
 */
using UnityEngine;

public class DwPokerDoubleGameUI : MonoBehaviour {
	
	DWCard[] _deck = null;
	public DWDoubleGame dgSim;
	public bool gameOver = false;
	
	/// <summary>
	/// deck needs at least five entries, and the Card objects must exist in the scene for
	/// GameObject.Find to succeed.
	/// </summary>
	public void Launch(DWCard[] deck, int currentHandWinning)
	{
		_deck = deck;
		gameOver = false;

		DwPokerPlayingCard selectedCardScript = GameObject.Find("Card" + 1).GetComponent<DwPokerPlayingCard>();	
		
		selectedCardScript.Reset(false);			
		selectedCardScript.ReflectSimCard(_deck[0], true, false, false);
		
		selectedCardScript.ReflectState();	
		selectedCardScript.FlipCardUp();
		
		// Maps i = 2..5 to deck[i-1], so Card2 gets deck[1].
		for (int i = 2; i < 6; i++)
		{	
			DwPokerPlayingCard playingCardScript = GameObject.Find("Card" + i).GetComponent<DwPokerPlayingCard>();
			
			playingCardScript.interactable = true;
			playingCardScript.Reset(false);
			playingCardScript.ReflectSimCard(_deck[i-1], true, false, false);
		}
	}
	
	public void SetSelectedCard(DwPokerPlayingCard p_card, int cardId)
	{
		if (gameOver == false)
		{
			gameOver = true;
			p_card.PlayFlipAnimation();	
		}
	}
}
