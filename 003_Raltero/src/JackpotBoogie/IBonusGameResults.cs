/*
 * Bonus game outcome with settable payout and number of free spins.
 */
namespace JackpotBoogie
{
    public interface IBonusGameResults
    {
        long payout { get; set; }
        int freeSpins { get; set; }
    }
}
