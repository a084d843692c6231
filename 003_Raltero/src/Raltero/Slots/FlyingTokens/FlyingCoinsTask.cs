/*
 * A sequence task that spawns flying coins for its configured win tier. It passes that tier's
 * total duration from WinTiersModel to the spawn call and then completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinTiersSystem;
using Raltero.Slots.WinTiersSystem.Tasks;
using JackpotBoogie.FlyingTokens;
using System;

namespace Raltero.Slots.FlyingTokens
{
    [SPKTask("FlyingCoinsTask")]
    [SPKParameter("WinTier", typeof(WinTiers), Index = 0)]
    public class FlyingCoinsTask : AbstractTask
    {
        private IFlyingTokensExecutor _flyingTokensExecutor;
        private WinTiersModel _winTiersModel;

        private WinTiers _tier;
        public FlyingCoinsTask(IFlyingTokensExecutor flyingTokensExecutor, WinTiersModel winTiersModel, WinTiers tier)
        {
            _flyingTokensExecutor = flyingTokensExecutor;
            _winTiersModel = winTiersModel;
            _tier = tier;
        }
        public override void Execute()
        {
            // Complete is called in the same step as the spawn, so the sequence does not wait for
            // the coins to finish.
            _flyingTokensExecutor.SpawnFlyingCoins(_winTiersModel.GetTotalDurationForTier(_tier));
            Complete();
        }

    }
}
