/*
 * Runs the coin shower as a sequence step for one win tier. Execute starts listening for a
 * win-sequence skip and asks the executor to show coins. The step completes when the executor
 * reports Completed or when a skip arrives. Completing stops listening for skips and asks the
 * executor to remove the coins.
 */
#region Using Directives

using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Zenject;

#endregion

namespace Diamond
{
    /// <summary>
    /// The single declared parameter is a Quantity, matching the constructor's first argument.
    /// </summary>
    [SPKTask("Diamond-CoinSpawnTask", Description = "Coin spawner")]
    [SPKParameter("WinTier", typeof(DRCoinSpawner.Quantity), Index = 0)]
    public class DiamondCoinSpawnTask : AbstractTask
    {
        private DRCoinSpawner.Quantity _quantity;
        private IDiamondExecutorCoinSpawn coinSpawnExecutor;
        private readonly IWinSequenceModel _winSequenceModel;
        
        private List<ITileView> objects;

        public DiamondCoinSpawnTask(DRCoinSpawner.Quantity quantity, IDiamondExecutorCoinSpawn coinSpawnExecutor, IWinSequenceModel winSequenceModel)
        {
            _quantity = quantity;
            this.coinSpawnExecutor = coinSpawnExecutor;
            _winSequenceModel = winSequenceModel;
            // Subscribed at construction, so completion is heard for the task's whole life, not
            // only after Execute.
            this.coinSpawnExecutor.Completed += Complete;
        }

        protected override void Complete()
        {
            base.Complete();
            _winSequenceModel.SkipEvent -= WinSequenceModelOnSkipEvent;
            coinSpawnExecutor.DestroyCoins();
        }

        public override void Execute()
        {
            _winSequenceModel.SkipEvent += WinSequenceModelOnSkipEvent;
            coinSpawnExecutor.ShowCoins(_quantity);
        }

        private void WinSequenceModelOnSkipEvent(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            Complete();
        }
    }
}
