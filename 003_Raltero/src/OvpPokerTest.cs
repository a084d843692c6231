/*
 * Builds text reports that exercise the poker classes. TestEvaluateHand runs a fixed table of
 * twelve five-card hands through PokerHand.EvaluateHand, TestGetHandFromDeck deals ten
 * first-and-second hand pairs, and TestDoubleGame plays ten double-up rounds on an OvpPoker table.
 * Zenject injection must run first: Init supplies the balance model that TestDoubleGame reads, and
 * InjectPoker injects the container into the poker table so its balance service and events exist.
 * The evaluation and deal tests use their own PokerHand, not the table's hand.
 */
using Raltero.Cards;
using Raltero.Services.NetworkServices;
using UnityEngine;
using Zenject;
using Com.Casino.Games.OVP;

public class OvpPokerTest
{
    /// <summary>
    /// Read only by TestDoubleGame to print the token balance before and after each round.
    /// </summary>
    private IBalanceModel _balanceModel;


    [Inject]
    public void Init(IBalanceModel balanceModel)
    {
        _balanceModel = balanceModel;
    }

    /// <summary>
    /// Runs during Zenject injection of this harness and calls the poker table's [Inject] Init
    /// through the container.
    /// </summary>
    [Inject]
    private void InjectPoker(DiContainer container)
    {
        container.Inject(poker);
    }

    /// <summary>
    /// This table is built with new and then injected through the container when this harness is
    /// injected, so its Init sets its balance model, service and events.
    /// </summary>
    private OvpPoker poker = new OvpPoker();

    /// <summary>
    /// Built without a deck argument and kept apart from the table, so the tests never touch the
    /// table's hand or counters.
    /// </summary>
    private PokerHand hand = new PokerHand();

    /// <summary>
    /// Fixed hands covering a flush, royal and low straight flushes, mixed-suit straights including
    /// ace-to-five, four of a kind, full house, two pair, three of a kind, a jacks pair, a threes
    /// pair and a plain high card.
    /// </summary>
    private Card[][] testHands = new Card[][]
    {
        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Hearts, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Eight),
            new Card(CardSuit.Hearts, CardRank.Nine),
            new Card(CardSuit.Hearts, CardRank.King)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Jack),
            new Card(CardSuit.Hearts, CardRank.Ten),
            new Card(CardSuit.Hearts, CardRank.Queen),
            new Card(CardSuit.Hearts, CardRank.King),
            new Card(CardSuit.Hearts, CardRank.Ace)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Hearts, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Three),
            new Card(CardSuit.Hearts, CardRank.Five),
            new Card(CardSuit.Hearts, CardRank.Six)
        },
        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Spades, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Three),
            new Card(CardSuit.Diamonds, CardRank.Five),
            new Card(CardSuit.Hearts, CardRank.Six)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Spades, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Three),
            new Card(CardSuit.Diamonds, CardRank.Five),
            new Card(CardSuit.Hearts, CardRank.Ace)
        },

        new[]

        {
            new Card(CardSuit.Diamonds, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Four),
            new Card(CardSuit.Spades, CardRank.Four),
            new Card(CardSuit.Clubs, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Ace)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Five),
            new Card(CardSuit.Diamonds, CardRank.Five),
            new Card(CardSuit.Spades, CardRank.Five),
            new Card(CardSuit.Hearts, CardRank.Nine),
            new Card(CardSuit.Diamonds, CardRank.Nine)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Seven),
            new Card(CardSuit.Diamonds, CardRank.Seven),
            new Card(CardSuit.Hearts, CardRank.Eight),
            new Card(CardSuit.Spades, CardRank.Eight),
            new Card(CardSuit.Hearts, CardRank.Jack)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Eight),
            new Card(CardSuit.Diamonds, CardRank.Eight),
            new Card(CardSuit.Spades, CardRank.Eight),
            new Card(CardSuit.Clubs, CardRank.Nine),
            new Card(CardSuit.Hearts, CardRank.King)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Jack),
            new Card(CardSuit.Spades, CardRank.Jack),
            new Card(CardSuit.Hearts, CardRank.Eight),
            new Card(CardSuit.Clubs, CardRank.Nine),
            new Card(CardSuit.Hearts, CardRank.Three)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Spades, CardRank.Four),
            new Card(CardSuit.Hearts, CardRank.Three),
            new Card(CardSuit.Diamonds, CardRank.Five),
            new Card(CardSuit.Clubs, CardRank.Three)
        },

        new[]

        {
            new Card(CardSuit.Hearts, CardRank.Two),
            new Card(CardSuit.Spades, CardRank.Four),
            new Card(CardSuit.Diamonds, CardRank.Eight),
            new Card(CardSuit.Hearts, CardRank.Nine),
            new Card(CardSuit.Hearts, CardRank.Jack)
        }
    };

    public string TestEvaluateHand()
    {
        string result = "/n";
        foreach (var handCards in testHands)
        {
            result += "Testing Hand:";
            result += PrintCards(handCards);
            result += "\n";

            // Replaces the hand's cards with the fixed set, so the evaluation sees exactly these
            // five cards with no deck draw.
            hand.SetCards(handCards);
            hand.EvaluateHand();

            result += "Hand Result: ";
            result += hand.WinningMsg;

            result += ". Winning gmaNumber: ";
            // Appends the enum name of the result next to the message text, so both can be
            // compared in one line.
            result += hand.GetHandResult().ToString();

            result += "\nHi-Light Card: ";
            // Lists only the cards that the evaluation marked for highlighting.
            foreach (var card in handCards)
            {
                if (card.IsHighlightCard)
                {
                    result += card.ToString();
                    result += ",";
                }
            }

            result += "\n\n";
        }

        return result;
    }


    public string TestGetHandFromDeck()
    {
        string result = "/n";
        for (int i = 0; i < 10; i++)
        {
            // Each of the ten rounds deals a fresh first hand, so rounds do not depend on one
            // another's holds.
            hand.GetFirstHand();
            result += "Got First Hand: ";
            result += PrintCards(hand.GetCards());
            result += "\n";

            // Toggles hold on the third card before the second draw, so the printout shows how the
            // draw treats that slot.
            hand.GetCards()[2].ToggleHold();

            hand.GetSecondHand();
            result += "Got Second Hand: ";
            result += PrintCards(hand.GetCards());
            result += "\n\n";
        }

        return result;
    }

    /// <summary>
    /// Joins the cards' ToString output with a comma after each card, including the last.
    /// </summary>
    string PrintCards(Card[] cards)
    {
        var result = "/n";
        foreach (var card in cards)
        {
            result += card.ToString();
            result += ", ";
        }

        return result;
    }

    public string TestDoubleGame()
    {
        string result = "/n";
        for (int i = 0; i < 10; i++)
        {

            result += "Before Balance: ";
            result += _balanceModel.Balance.ToString();
            // Each round debits 60 tokens through LaunchDouble before any pick is made.
            OvpDoubleGame doubleGuy = poker.LaunchDouble(60);
            OvpDoubleGame.DoubleResult outcome = OvpDoubleGame.DoubleResult.Win;
            // Keeps dealing and picking while the double game reports Win, so each round ends on
            // the first non-win result.
            while (outcome == OvpDoubleGame.DoubleResult.Win)
            {
                result += "\nPick HiLo: ";
                result += PrintCards(doubleGuy.DealDouble());
                result += "\nGame Msg before pick: ";
                result += doubleGuy.getGameMsg();
                // Passes 3 as the pick on every turn.
                outcome = doubleGuy.CheckWinning(3);
                result += "\nGame Msg after pick: ";
                result += doubleGuy.getGameMsg();
                result += "\nWinning Msg: ";
                result += doubleGuy.getWinningMsg();
            }

            // Credits the double game's winning amount back to the balance before the
            // after-balance is printed.
            poker.FinishDouble();
            result += "\nAfter Balance: ";
            result += _balanceModel.Balance;
            result += "\n\n";
        }

        return result;

    }
}
