/*
 * Builds a 52-card deck over suits h, s, c, d and ranks 2 to 14, storing every rank-2 card as rank
 * -1, then deals cards in list order from a running index.
 */
using UnityEngine;
using System.Collections.Generic;
using com.norvedor.videobingo;

public class DWDeck  {
	
	private List<DWCard> mDeck;
	private int mCount;

	public DWDeck()
	{
        mDeck = new List<DWCard>();

        var suitList = new char[] { 'h', 's', 'c', 'd' };

		foreach (var suit in suitList)
		{
			for( int rank = 2; rank <= 14; rank ++ )
			{
				if(rank != 2)
				{
					mDeck.Add(new DWCard(rank,suit));
				}
				else
				{
					mDeck.Add(new DWCard(-1,suit));                //overlapping cards
				}
			}

		}
	}

	public void Shuffle()
	{
		mDeck.Shuffle();
		mCount = 0;
	}

	public DWCard GetNextCard()
	{
		// Reshuffles once the index passes 50, so a draw at index 51 returns the new first card
		// and at most 51 cards are dealt between shuffles.
		if(mCount > 50) {

			Shuffle();
		}
		return(mDeck[mCount++]);
	}

	public void AddBonus(int amount) {
	}

	public void RemoveBonus(DWCard bcard) {        
	}
}
