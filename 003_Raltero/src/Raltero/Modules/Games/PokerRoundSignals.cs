/*
 * Messages for the start and end of a poker round. The end signal adds the coins rewarded and the
 * hand as a string, and all fields are public and writable.
 */
namespace Raltero.Modules.Games
{
    public class PokerRoundStartSignal
    {
        public long Bet;

        public PokerRoundStartSignal(long bet)
        {
            Bet = bet;
        }
    }

    public class PokerRoundOverSignal
    {
        public long Bet;
        public long CoinsRewarded;
        public string Hand;

        public PokerRoundOverSignal(long bet, long coinsRewarded, string hand)
        {
            Bet = bet;
            CoinsRewarded = coinsRewarded;
            Hand = hand;
        }
    }
}
