using System;

namespace Diamond
{
    /// <summary>
    /// Task side of the coin spawner: request coins for a tier, tear them down, and learn through
    /// Completed when spawning has ended.
    /// </summary>
    public interface IDiamondExecutorCoinSpawn
    {
        void ShowCoins(DRCoinSpawner.Quantity quantity);

        void DestroyCoins();

        event Action Completed;
    }
}
