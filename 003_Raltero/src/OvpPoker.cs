/*
 * Runs one table of a five-card draw poker game played for tokens. FirstDeal checks the balance,
 * debits the bet and deals; SecondDeal draws again and evaluates; CheckWinning or NoThanks then
 * works out the hand's payout plus any card bonuses. LaunchDouble, continueDouble and FinishDouble
 * move tokens for a double-up game that shares the same deck. The bet is an index into Ovp.BETS,
 * and each change is reported through OvpGameEvents. Init must run through Zenject injection
 * before any balance or event call, because the balance and event fields are set only there.
 */
using Raltero;
using Raltero.Cards;
using Raltero.Services.NetworkServices;
using UnityEngine;
using Zenject;
using Com.Casino.Games.OVP;

public class OvpPoker
{
    private Deck deck;
    /// <summary>
    /// Dealt from this table's deck, so cards in the hand and in the double game come from one
    /// shared deck.
    /// </summary>
    private PokerHand hand;
    /// <summary>
    /// Counts only deals that passed the wager check, and drives the every-tenth-hand pool bonus in
    /// CheckBonus.
    /// </summary>
    private int handsCount;
    private int winsCount;
    private IBalanceModel _balanceModel;
    private IBalanceService _balanceService;
    private string _source = "outlawPoker";
    private Modules.Game.Scripts.App.IGameAnalyticsService _gameAnalytics;

    private OvpGameEvents _ovpGameEvents;

    /// <summary>
    /// Index into Ovp.BETS. It is public, so setting it directly skips the bounds checks and the
    /// bet-changed event.
    /// </summary>
    public int betIdx;
    public bool bonusAdded;
    /// <summary>
    /// Set only on a non-losing hand, so after a loss it still holds the previous win's card
    /// bonuses.
    /// </summary>
    public int bonusWon;
    /// <summary>
    /// Caps bonusCount, the number of bonuses currently placed on cards.
    /// </summary>
    private int bonusLimit = 10;
    /// <summary>
    /// Created on the first LaunchDouble and reused for every later double.
    /// </summary>
    private OvpDoubleGame doubleGame;

    public OvpPoker()
    {
        deck = new Deck();
        hand = new PokerHand(deck, 5);
        handsCount = 0;
    }

    public Deck getDeck()
    {
        return deck;
    }

    public PokerHand getHand()
    {
        return hand;
    }

    public int getHandsCount()
    {
        return handsCount;
    }

    public int getWinsCount()
    {
        return winsCount;
    }

    [Inject]
    public void Init(IBalanceModel balanceModel, IBalanceService balanceService, Modules.Game.Scripts.App.IGameAnalyticsService gameAnalytics, IInstantiator instantiator)
    {
        _gameAnalytics =  gameAnalytics;
        _balanceModel = balanceModel;
        _balanceService = balanceService;
        // Created through the instantiator so that OvpGameEvents gets its own dependencies
        // injected.
        _ovpGameEvents = instantiator.Instantiate<OvpGameEvents>();
    }

    public int GetBet()
    {
        return Ovp.BETS[betIdx];
    }

    public bool IncreaseBet()
    {
        // At the top bet this returns false and sends no event.
        if (betIdx == Ovp.BETS.Length - 1) return false;

        betIdx++;
        // The event gets the new bet first, then the old one.
        _ovpGameEvents.SendBetChangedEvent(Ovp.BETS[betIdx], Ovp.BETS[betIdx - 1]);

        return true;
    }

    public bool DecreaseBet()
    {
        if (betIdx == 0) return false;

        betIdx--;
        _ovpGameEvents.SendBetChangedEvent(Ovp.BETS[betIdx], Ovp.BETS[betIdx + 1]);

        return true;
    }

    public void ReduceBetToBalance()
    {
        // Steps down one level at a time. It stops at index 0 even if the smallest bet still
        // exceeds the balance.
        while (GetBet() > _balanceModel.Balance)
        {
            if (!DecreaseBet())
            {
                break;
            }
        }
    }

    public Card[] FirstDeal()
    {
        // If the wager fails, no counter or balance changes: analytics fire and null is returned,
        // so callers must handle null.
        if (_balanceModel.CanWager(this.GetBet(), BalanceType.token))
        {
            handsCount++;
            _balanceService.UpdateBalanceAsync(-GetBet(), _source, null, BalanceType.token);
            // Integer math runs first and float division last: a bet of 50 gives 50*100/100 = 50,
            // then 50/100f = 0.5 added to the pool.
            bonusPool += GetBet() * 100 / 100/ 100f;
            hand.GetFirstHand();
            _ovpGameEvents.SendDealEvent(this.GetBet());
            return hand.GetCards();
        }

        _gameAnalytics.FireOutOfTokens(this.GetBet(), -1L);
        return null;
    }

    public Card[] SecondDeal()
    {
        hand.GetSecondHand();
        // CheckWinning and NoThanks read this evaluation through GetHandResult, so SecondDeal must
        // come before them.
        hand.EvaluateHand();

        return hand.GetCards();
    }

    public int CheckWinning()
    {
        int winning = 0;

        PokerHandResult result = hand.GetHandResult();

        // Runs on every result, including Lose, because it also resets the streak and may place
        // the periodic pool bonus.
        bonusAdded = CheckBonus(result);

        if (result != PokerHandResult.Lose)
        {

            int winningModifier = Ovp.GetPokerResultModifier(result);

            winsCount++;

            // For example, a modifier of 2 on a bet of 50 gives 100, and card bonuses are added on
            // top. The total is returned, not credited here.
            winning = winningModifier * GetBet();

            bonusWon = GetBonus();
            winning += bonusWon;
        }

        _ovpGameEvents.SendRoundOverEvent(GetBet(), winning, result);

        return winning;
    }

    public OvpDoubleGame LaunchDouble(int risk)
    {
        if (doubleGame == null)
            doubleGame = new OvpDoubleGame(deck, _ovpGameEvents);
        // The stake is debited before the double game is reset with it.
        _balanceService.UpdateBalanceAsync(-risk, _source, null, BalanceType.token);
        doubleGame.reset(risk);
        return doubleGame;
    }

    public void NoThanks()
    {
        int winning = 0;

        PokerHandResult result = hand.GetHandResult();

        // Same payout steps as CheckWinning, but the amount is only reported in the no-thanks
        // event and is not returned.
        bonusAdded = CheckBonus(result);

        if (result != PokerHandResult.Lose)
        {

            int winningModifier = Ovp.GetPokerResultModifier(result);

            winsCount++;

            winning = winningModifier * GetBet();

            bonusWon = GetBonus();
            winning += bonusWon;
        }

        _ovpGameEvents.SendDoubleNoThanksEvent(GetBet(), winning, result);
    }

    public void continueDouble()
    {
        // Debits the double game's current winning amount; FinishDouble credits that same amount.
        _balanceService.UpdateBalanceAsync(-doubleGame.getWinningNum(), _source , null,  BalanceType.token);
    }

    public void FinishDouble()
    {
        _balanceService.UpdateBalanceAsync(doubleGame.getWinningNum(), _source, null, BalanceType.token);
    }

    public void setBonusLimit(int var)
    {
        bonusLimit = var;
    }
    
    /// <summary>
    /// Grows by one hundredth of each bet and is paid out in multiples of 5.
    /// </summary>
    private float bonusPool;
    private int winsInARow;
    private int bonusCount;


    private bool CheckBonus(PokerHandResult result)
    {
        bool addBonus = false;
        if (result != PokerHandResult.Lose)
        {
            winsInARow++;
            // A full house places a bonus worth one full bet.
            if (result == PokerHandResult.FullHouse && bonusCount < bonusLimit)
            {
                deck.AddBonus(GetBet(), hand.GetCards());
                bonusCount++;
                addBonus = true;
            }

            // The third non-losing hand in a row places a bonus of a tenth of the bet, using
            // integer division (a bet of 25 gives 2).
            if (winsInARow == 3 && bonusCount < bonusLimit)
            {
                deck.AddBonus(GetBet() / 10, hand.GetCards());
                bonusCount++;
                addBonus = true;
                winsInARow = 0;
            }
        }
        else
        {
            winsInARow = 0;
        }
        //1 bonus every 10 hands
        if (handsCount % 10 == 0 && bonusCount<bonusLimit)
        {
            int bonus = 0;
            if (bonusPool >= 5)
            {
                bonus = (int)(Mathf.Floor(bonusPool / 5) * 5);
                bonusPool -= bonus;
            }

            if (bonus > 0)
            {
                deck.AddBonus(bonus, hand.GetCards());
                bonusCount++;
                addBonus = true;
            }
        }

        return addBonus;
    }

    private int GetBonus()
    {
        int bonus = 0;
        // Reads exactly five cards, matching the hand size set in the constructor.
        for (var i = 0; i < 5; i++)
        {
            bonus += hand.GetCards()[i].Bonus;
        }

        return bonus;
    }

    public void RemoveBonusFirstDeal()
    {
        for (var i = 0; i < 5; i++)
        {
            if (hand.GetCards()[i] != null && hand.GetCards()[i].Bonus>0)
            {
                hand.GetCards()[i].Bonus = 0;
                // Clearing a card's bonus frees its slot under bonusLimit.
                bonusCount--;
            }
        }
    }

    public void RemoveBonusSecondDeal()
    {
        for (var i = 0; i < 5; i++)
        {
            // Held cards keep their bonus through the second deal; only cards that will be
            // replaced lose it.
            if (hand.GetCards()[i] != null && !hand.GetCards()[i].Hold && hand.GetCards()[i].Bonus>0)
            {
                hand.GetCards()[i].Bonus = 0;
                bonusCount--;
            }
        }

    }
}
