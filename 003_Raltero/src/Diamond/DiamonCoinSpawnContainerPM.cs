/*
 * Relays between the coin-spawn task and its view through events: ShowCoins raises CreateCoins,
 * DestroyCoins raises DestroyCoinsAction, and EndGeneratingCoins raises Completed. Each event is
 * raised only when it has subscribers.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Zenject;

namespace Diamond
{
    public class DiamonCoinSpawnContainerPM : IDiamondExecutorCoinSpawn, IDiamondCoinSpawnContainerPM
    {

        public event Action<DRCoinSpawner.Quantity> CreateCoins;
        public event Action DestroyCoinsAction;
        public event Action Completed;


        [Inject]
        public void Initialize(RevealingScatterVO revealingScatterVO, ITicker ticker)
        {
        }
        
        public void ShowCoins(DRCoinSpawner.Quantity quantity)
        {
            CreateCoins?.Invoke(quantity);
        }

        public void DestroyCoins()
        {
            DestroyCoinsAction?.Invoke();
        }

        public void EndGeneratingCoins()
        {
            Completed?.Invoke();
        }

        /// <summary>
        /// Drops every handler of Completed and CreateCoins; DestroyCoinsAction keeps its handlers.
        /// </summary>
        public void Dispose()
        {
            Completed = null;
            CreateCoins = null;
        }
    }
}
