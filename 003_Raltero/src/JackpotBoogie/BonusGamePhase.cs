/*
 * Marks a bonus game's phase as either START or COMPLETE.
 */
namespace JackpotBoogie
{
    public enum BonusGamePhase
    {
        START, COMPLETE
    }
}
