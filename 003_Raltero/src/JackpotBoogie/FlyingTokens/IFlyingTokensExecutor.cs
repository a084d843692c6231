/*
 * Contract for spawning flying coins over a given float duration.
 */
namespace JackpotBoogie.FlyingTokens
{
    public interface IFlyingTokensExecutor
    {
        void SpawnFlyingCoins(float duration);
    }
}
