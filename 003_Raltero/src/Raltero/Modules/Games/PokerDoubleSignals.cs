/*
 * Immutable messages for the PokerDoubleGame and PokerDoubleNoThanks events, each carrying only
 * the bet.
 */
namespace Raltero.Modules.Games
{
    public class PokerDoubleGameSignal
    {
        public readonly long Bet;

        public PokerDoubleGameSignal(long bet)
        {
            Bet = bet;
        }
    }

    public class PokerDoubleNoThanksSignal
    {
        public readonly long Bet;

        public PokerDoubleNoThanksSignal(long bet)
        {
            Bet = bet;
        }
    }
}
