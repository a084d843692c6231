using System;

namespace Diamond
{
    /// <summary>
    /// View side of the coin spawner: the view creates and destroys coins on these events and
    /// calls EndGeneratingCoins when it is done.
    /// </summary>
    public interface IDiamondCoinSpawnContainerPM : IDisposable
    {
        event Action<DRCoinSpawner.Quantity> CreateCoins;

        event Action DestroyCoinsAction;

        void EndGeneratingCoins();
    }
}
