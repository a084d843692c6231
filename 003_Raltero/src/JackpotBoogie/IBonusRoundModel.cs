/*
 * Read-only view of whether a bonus round exists and of its total win.
 */
using RALTERO.Game;

namespace JackpotBoogie
{
    public interface IBonusRoundModel
    {
        long TotalWin { get; }
        bool HasBonusRound { get; }
    }
}
