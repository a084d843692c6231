/*
 * Contract to start a bonus game and to fire its completion event.
 */
namespace JackpotBoogie
{
    public interface IBonusGameExecutor
    {
        void StartBonusGame();
        void FireEventOnCompleteBonusGame();
    }
}
