namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    /// <summary>
    /// Has the same members and values as Raltero.Metrics.GameEventType, but it is a distinct
    /// type.
    /// </summary>
    public enum GameEventType
    {
        Accumulator,
        Consecutive,
        Highest,
        Lowest,
        MostRecent,
    }
}
