using System;
using System.Collections.Generic;


/// <summary>
/// Holds five cards for one deal and scores them. Rank -1 marks a wild card throughout, and the Ace
/// is rank 14.
/// </summary>
public class DWHand{
    
	private DWDeck mDeck;
	private DWCard[] mHand;
	private int winningNum;
	private string winningMsg;
	
	/// <summary>
	/// Count per rank, indexed directly by rank; slots 0 and 1 are never used.
	/// </summary>
	private int[] sameCardCount = new int[15];
	
	public DWHand(DWDeck deck){
		mHand = new DWCard[5];
		mDeck = deck;
	}
	
	/// <summary>
	/// Use this constructor to evaluate custom hands.
	/// </summary>
	public DWHand(){}
	
		
	public DWCard[] GetCards(){
		return mHand;
	}
	
	/// <summary>
	/// Used to test custom hands
	/// </summary>
	/// <param name="cards">Cards.</param>
	public void SetCards(DWCard[] cards){
		mHand = cards;
	}
	
	/// <summary>
	/// Populate the hand with 5 cards
	/// </summary>
	public void GetFirstHand(){
		// Each deal starts from a fresh shuffle; GetSecondHand then keeps drawing from where this
		// leaves off.
		mDeck.Shuffle();
		for(int i=0; i<5; i++){
			mHand[i] = mDeck.GetNextCard();
			mHand[i].Reset();
			if(mHand[i].Rank == -1){
				//If the card is wild always hold
				mHand[i].ToggleHold();
			}
		}
	}
	
	/// <summary>
	/// Replaces the cards not held
	/// </summary>
	public void GetSecondHand(){
		// No reshuffle happens here, so replacements come from the rest of the same deck. Held
		// cards stay, including wilds held by GetFirstHand.
		for(int i=0; i<5; i++){
			if(!mHand[i].Hold){
				mHand[i] = mDeck.GetNextCard();
				mHand[i].Reset();
			}
		}
	}
	
	public int GetBonusAmount(){
		return 0;
	}
	
	public int WinningNum{
		get{	return winningNum;	}
	}
	
	public string WinningMsg{
		get{	return winningMsg;	}
	}
	
	/// <summary>
	/// Determine the winnings for any hand
	/// </summary>
	/// <returns>The winning multiplier.</returns>
	public int EvaluateHand(){

		// Sorted ascending, so wilds (-1) come first and the last entry is the highest rank in the
		// hand.
		List<int> sortedRanks = new List<int>();
		for (int i=0; i<5; i++){
			sortedRanks.Add(mHand[i].Rank);
		}
		sortedRanks.Sort();
		
		int highestRank = sortedRanks[sortedRanks.Count-1];
		
		winningMsg = DW.CardNames[highestRank] + " high";
		winningNum = 0;
		
		bool isFlush = IsFlush();
		
		bool isFourWild = IsFourWild();

        // Negative when wilds are present, which is how a wild royal (-14) is told apart from a
        // natural royal (14).
        int straight = IsStraight(sortedRanks);

        // Layout is [largest group size, its rank, second group size, its rank], with wilds
        // already added to the largest group.
        int[] sameCardValues = GetSameCards(sortedRanks);					
												
		// Four wilds is checked first and outranks every other result.
		if (isFourWild){
			winningMsg = "Four Wild Cards";
			winningNum = 200;
			HighlightWilds();
		}
		else if (isFlush){
			if (straight != 0){
				if (straight == 14){
					winningMsg = "Royal Flush";
					winningNum = 800;
				}
				else if (straight == -14){
					winningMsg = "Wild Royal Flush";
					winningNum = 25;
				}else if (sameCardValues[0] == 5){
					winningMsg = "Five " + DW.CardNamesPl[sameCardValues[1]];
					winningNum = 16;
					SetHiLightCards(sameCardValues[1], 0);
				}else{
					winningMsg = DW.CardNames[Math.Abs(straight)] + "-high Straight Flush";
					winningNum = 10;
				}
                
			}
			else if (sameCardValues[0] == 5){
				winningMsg = "Five " + DW.CardNamesPl[sameCardValues[1]];
				winningNum = 16;
                
				SetHiLightCards(sameCardValues[1], 0);
			}
			else if (sameCardValues[0] == 4){
				winningMsg = "Four " + DW.CardNamesPl[sameCardValues[1]];
				winningNum = 4;
                
				SetHiLightCards(sameCardValues[1], 0);
			}
			else if (sameCardValues[0] == 3 && sameCardValues[2] == 2){ //Full House
				
				winningMsg = "Full House, " + DW.CardNamesPl[sameCardValues[1]] + " over " + DW.CardNamesPl[sameCardValues[3]];
				winningNum = 4;
                
				SetHiLightCards(sameCardValues[1], sameCardValues[3]);
			}
			else{
				winningMsg = DW.CardNames[highestRank] + "-high Flush";
				winningNum = 3;
			}
			
			// Any flush lights all five cards, overriding the partial highlights set in the
			// branches above.
			SetHiLightCards(99, 0);
			
		}
		else if (sameCardValues[0] == 5){
			winningMsg = "Five " + DW.CardNamesPl[sameCardValues[1]];
			winningNum = 16;
            
			SetHiLightCards(sameCardValues[1], 0);
		}
		else if (sameCardValues[0] == 4){
			winningMsg = "Four " + DW.CardNamesPl[sameCardValues[1]];
			winningNum = 4;
            
			SetHiLightCards(sameCardValues[1], 0);
		}
		else if (straight != 0){
			winningMsg = DW.CardNames[Math.Abs(straight)] + "-high Straight";
			winningNum = 2;
			SetHiLightCards(99, 0);
		}
		else if (sameCardValues[0] == 3){
			
			if (sameCardValues[2] == 2){ //Full House
				// Whichever of the two ranks is higher is named first, even when it belongs to the
				// pair.
				if (sameCardValues[1] > sameCardValues[3]){
					winningMsg = "Full House, " + DW.CardNamesPl[sameCardValues[1]] + " over " + DW.CardNamesPl[sameCardValues[3]];
				}else{
					winningMsg = "Full House, " + DW.CardNamesPl[sameCardValues[3]] + " over " + DW.CardNamesPl[sameCardValues[1]];
				}
				winningNum = 4;
				SetHiLightCards(sameCardValues[1], sameCardValues[3]);
			}
			else{
				winningMsg = "Three " + DW.CardNamesPl[sameCardValues[1]];
				winningNum = 1;
				SetHiLightCards(sameCardValues[1], 0);
			}
		}
		else if (sameCardValues[0] == 2){
			// Two pair and a single pair leave winningNum at 0, so they are named and highlighted
			// but pay nothing.
			if (sameCardValues[2] == 2){ //Two Pair
				winningMsg = "Two Pair, " + DW.CardNamesPl[sameCardValues[1]] + " and " + DW.CardNamesPl[sameCardValues[3]]; 
				SetHiLightCards(sameCardValues[1], sameCardValues[3]);
			}
			else{
				winningMsg = "Pair of " + DW.CardNamesPl[sameCardValues[1]]; 
				SetHiLightCards(sameCardValues[1], 0);
			}
		}else{
			SetHiLightCards(highestRank, 0);
		}
		
		return winningNum;
	
	}

	/// <summary>
	/// Lights cards of either rank plus every wild. A group above 14, such as 99, lights all five
	/// cards; 0 matches no rank, so it means "no second group".
	/// </summary>
	private void SetHiLightCards(int group1, int group2){
		if (group1 > 14){
			for (int i=0; i<5; i++){
				mHand[i].IsHiLightCard = true;
			}
			return;	
		}	
		
		for (int i=0; i<5; i++){
			if (mHand[i].Rank == group1 || mHand[i].Rank == group2 || mHand[i].Rank == -1){
				mHand[i].IsHiLightCard = true;
			}
		}
	}
	
	private void HighlightWilds(){
		foreach(DWCard card in mHand){
			if (card.Rank == -1){
				card.IsHiLightCard = true;
			}
		}
	}
	
	/// <summary>
	/// Determines whether this instance is flush.
	/// </summary>
	/// <returns>true if this instance is flush; otherwise, false.</returns>
	private bool IsFlush(){
		bool isFlush = true;
		
		char suit = mHand[0].Suit;
		
		int i=0;
		
		// Skips leading wilds to take the suit from the first natural card; wilds never break a
		// flush.
		while(mHand[i].Rank == -1){
			i++;
			suit = mHand[i].Suit;
		}
		
		for(i=0; i<5; i++){
			if(mHand[i].Suit != suit && mHand[i].Rank != -1){
				isFlush = false;
				break;
			}
		}
		
		return isFlush;
	}
	
	/// <summary>
	/// Determines whether this instance holds four wild cards.
	/// </summary>
	/// <returns>true if this instance is four wild; otherwise, false.</returns>
	private bool IsFourWild(){
        int sum = 0;
        foreach (DWCard card in mHand) if (card.Rank == -1) sum++;
        return sum == 4;
	}
	
	/// <summary>
	/// Determine if an array has a straight
	/// </summary>
	/// <returns>The high rank of the straight, negated when wilds are held; 0 if there is no straight.</returns>
	/// <param name="sortedRanks">Sorted ranks.</param>
	private int IsStraight(List<int> sortedRanks){
		
		// Starts at the highest rank; wilds left over after filling gaps extend the straight
		// upward.
		int rankSum = sortedRanks[sortedRanks.Count-1];
		int x;
		
		int wildQty = getWildCount();
		bool hasWild = wildQty != 0;
		int max = sortedRanks[0];
		int min = sortedRanks[4];
		
		//Check the cards for gaps, using wilds to fill them
		for (x=1; x<5; x++){
			// Moves past the wilds so this ends up holding the lowest natural rank.
			if (max == -1){
				max = sortedRanks[x];
			}
			//check for gaps in the ranks
			if (sortedRanks[x] != -1 && sortedRanks[x-1] != -1 && sortedRanks[x] - sortedRanks[x-1] != 1){
				int gap = sortedRanks[x] - sortedRanks[x-1];
				// A pair (gap 0), or a gap needing more wilds than remain, means no straight.
				// Example: 5, 6, 8 with two wilds spends one wild on the missing 7, and the spare
				// wild lifts the high card to 9.
				if (gap <= 0 || gap - 1 > wildQty){
					rankSum = 0;
					break;
				}else{
					wildQty = wildQty - (gap-1);
				}
			}
		}
		
		if (rankSum > 0){
			rankSum += wildQty;
		}
		

		// x stopping at 4 means only the top Ace failed to join, so the Ace is retried as a low
		// card: 3, 4, 5, A plus a wild becomes a 5-high straight.
		if (x == 4 && min == 14){ //check for low straight with Ace high
			int sp = sortedRanks[3];
			if (sp == 5){
				rankSum = 5;
			}else if (max >= 2 && max <= 4 && sp <= 5 && wildQty > 0){
				rankSum = 5;
			}
		}
		 
		// With wilds present and 3 as the lowest natural card, the straight is reported as at
		// least 7-high.
		if (x == 5 && hasWild && max == 3 && rankSum < 7){
			rankSum = 7;
		}
		
		// Spare wilds can push the sum past the Ace. Example: J, Q, K plus two wilds sums to 15,
		// which is reported as 14.
		if (rankSum > 14){
			rankSum = 14;	
		}
		
		if (hasWild){
			return -rankSum;
		}else{
			return rankSum;
		}
	}
	
	private int getWildCount(){
		int wildCount = 0;
		for(int i=0; i<5; i++){
			if(mHand[i].Rank == -1){
				wildCount++;
			}
		}
		
		return wildCount;
	}
	
	
	private void resetCardCount(){
		for(int i=2; i<=14; i++){
			sameCardCount[i] = 0;
		}
	}
		
	/// <summary>
	/// Groups are counted on natural ranks only; wilds are then added to the largest group.
	/// </summary>
	private int[] GetSameCards(List<int> sortedRanks){
		resetCardCount();
		
		int wilds = getWildCount();
		 
		for(int i=0;i<5;i++){
			if (mHand[i].Rank != -1){
				sameCardCount[mHand[i].Rank]++;
			}
		}

		// Starting at 1 means a rank must appear at least twice to be recorded. On equal sizes the
		// lower rank is visited first and takes slot 1, so 7, 7, 8, 8 gives [2, 7, 2, 8].
		int[] results = new int[] {1,1,1,1}; //Max Qty, index of max qty, second Max qty, index of Second max qty
			
		for(int i = 2; i<=14; i++){
			if (sameCardCount[i] > results[0]){
				results[2] = results[0];
				results[3] = results[1];
				results[0] = sameCardCount[i];
				results[1] = i;	
			}else if (sameCardCount[i] > results[2]){
				results[2] = sameCardCount[i];
				results[3] = i;
			}
		}

		// With no natural pair, wilds join the highest card, so wild, 5, 8, 9, K makes a pair of
		// Kings. Otherwise they add to the largest group, so 7, 7, 9 plus two wilds makes four 7s.
		if (results[0] == 1 && wilds > 0){
			results[0] = wilds+1;
			results[1] = sortedRanks[sortedRanks.Count-1];
		}else if(wilds > 0){
			results[0] += wilds;
		}
		
		return results;

	}
	
}
