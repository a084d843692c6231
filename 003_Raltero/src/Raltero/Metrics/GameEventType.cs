/*
 * Five game event types, from Accumulator at 0 to MostRecent at 4, used by IGameEventProperty.
 */
namespace Raltero.Metrics
{
    public enum GameEventType
    {
        Accumulator,
        Consecutive,
        Highest,
        Lowest,
        MostRecent,
    }
}
