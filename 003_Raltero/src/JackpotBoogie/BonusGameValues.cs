/*
 * Key names for bonus game values such as picks, wins, tokens, rounds and multipliers.
 */
namespace JackpotBoogie
{
    public enum BonusGameValues
    {
        picks, totalWin, jackpotWin, pickOrder, count, tokens, tokens_missed, pass, missedTokens, rounds, multiplier, multipliers_missed
    }
}
