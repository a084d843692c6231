/*
 * Restores the reels model from its saved state and completes immediately. The state is saved by
 * SaveReelsStateTask or ReplaceReelsWithRandomMathResults.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("ResetReelsStateFromSavedReels")]
    public class ResetReelsStateFromSavedReelsTask : AbstractTask {
        private readonly IReelsModel _reelsModel;
        public ResetReelsStateFromSavedReelsTask(IReelsModel reelsModel){
            _reelsModel = reelsModel;
        }

        public override void Execute() {
            _reelsModel.ResetReelsStateFromSaved();
            Complete();
        }
    }
}
