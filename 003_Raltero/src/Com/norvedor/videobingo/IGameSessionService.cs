namespace com.norvedor.videobingo
{
    /// <summary>
    /// Base of the per-game session metrics services; IBingoMetricsService adds the bingo events.
    /// </summary>
    public interface IGameSessionService
    {
    }
}
