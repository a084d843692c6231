/*
 * Runs a double-or-nothing round after a poker win: reset stores the stake and reshuffles the
 * shared deck, DealDouble deals five cards with position 0 as the house card, and CheckWinning
 * compares a picked card's rank with it. A higher rank doubles the stake and, before the third
 * deal, carries it into the next round; a lower rank pays nothing; an equal rank returns the
 * stake. Messages and the payout are left in fields for the getters to read after each check.
 */
using System;
using System.Globalization;

public class DWDoubleGame
{
    public enum DoubleResult
    {
        Win, Lose, Push, Final
    }

    DWDeck mDeck;
    DWCard[] mHand;

    public int doubleCount = 0;
    private int maxDouble = 3;

    // Data items
    int riskAmount;

    private String inviteStr = "Would you like to double your "; // " tokens?" is appended

    public DWCard lastTestedHand;
    public DWCard shownCard;

    private String winningMsg;
    private String gameMsg;
    private int winningNum;

    public DWCard[] getCards()
    {
        return mHand;
    }
    public void setCards(DWCard[] cards) {
        
        mHand = cards;

    }



    public DWDoubleGame(DWDeck deck)
    {
        mHand = new DWCard[5];
        mDeck = deck;
    }

    // Reset the class state so a new game can begin
    // Passed in the risk amount for the game instance if we don't purge until new game
    public void reset(int risk)
    {
        mDeck.Shuffle();
        riskAmount = risk;
        winningNum = 0;
        doubleCount = 0;
    }

    public String getWinningMsg()
    {
        return (winningMsg);
    }

    public String getGameMsg()
    {
        return (gameMsg);
    }

    public int getWinningNum()
    {
        return (winningNum);
    }

    public String GetInviteMsg(int risk)
    {
        return (inviteStr + risk.ToString() + " tokens?");
    }

    // Deal a card and asign its value to the table
    public DWCard[] DealDouble()
    {

        doubleCount++;

        // Deal five cards
        for (int i = 0; i < 5; i++)
        {
            mHand[i] = mDeck.GetNextCard();
            // Rank -1 marks the deck's deuces, so they are redrawn and never appear in the double
            // game.
            while (mHand[i].Rank < 0)
                mHand[i] = mDeck.GetNextCard();
        }

        gameMsg = "Pick a card. Beat the " + DW.CardNames[mHand[0].Rank] + " and double your " + riskAmount.ToString("#,#", CultureInfo.InvariantCulture) + " tokens!";
        return (mHand);
    }

    // Check to see who won the current game
    public DoubleResult CheckWinning(int cardIdx)
    {
        DoubleResult retVal;
        int userCard = mHand[cardIdx].Rank;
        int houseCard = mHand[0].Rank;

        // User beat the house
        if (houseCard < userCard)
        {
            winningMsg = "Your " + DW.CardNames[userCard] + " beats the " + DW.CardNames[houseCard];
            winningNum = riskAmount * 2;

            // Starting from a stake of 100 after reset, wins on the first and second deals raise
            // riskAmount to 200 and 400; a win on the third deal pays 800 as Final and leaves
            // riskAmount at 400.
            if (doubleCount < maxDouble)
            {
                gameMsg = "Try again and double your " + winningNum.ToString("#,#", CultureInfo.InvariantCulture) + " tokens?";
                riskAmount = winningNum;
                retVal = DoubleResult.Win;
            }
            else
            {
                gameMsg = "That's your final DOUBLE. Tap DEAL to begin another poker hand.";
                retVal = DoubleResult.Final;
            }
        }
        // House beat the user
        else if (houseCard > userCard)
        {
            winningMsg = "Your " + DW.CardNames[userCard] + " loses to the " + DW.CardNames[houseCard] + ".";
            winningNum = 0;
            gameMsg = "Tap DEAL to begin a new poker hand.";
            retVal = DoubleResult.Lose;
        }
        // Push 
        else
        {
            winningMsg = "Your " + DW.CardNames[userCard] + " equals the " + DW.CardNames[houseCard];
            // A push pays back the current stake unchanged.
            winningNum = riskAmount;
            gameMsg = "It's a push. Tap DEAL to begin a new poker hand.";
            retVal = DoubleResult.Push;
        }

        return (retVal);

    }

    public DoubleResult CheckWinning(DWCard card)
    {
        lastTestedHand = card;    // used for tests
        shownCard = mHand[0];

		int ctr = 1;
		// Position 0 is the house card, so only positions 1 to 4 are searched, matching by rank
		// and suit.
		for (; ctr < mHand.Length; ctr++) 
		{
			if (mHand[ctr].Equals(card))
				break;
		}


        return (CheckWinning(ctr));
    }

}
