/*
 * Immutable message with the coins gained from a bingo jackpot and its tier as a free-form string.
 */
namespace Raltero.Modules.Games
{
    public class BingoJackpotSignal
    {
        public readonly long CoinsGained;
        public readonly string Tier;

        public BingoJackpotSignal(long coinsGained, string tier)
        {
            CoinsGained = coinsGained;
            Tier = tier;
        }
    }
}
