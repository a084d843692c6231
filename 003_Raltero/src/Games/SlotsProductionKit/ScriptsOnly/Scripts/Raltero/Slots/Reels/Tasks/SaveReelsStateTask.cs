/*
 * Saves the current reels model state so a later ResetReelsStateFromSaved task can restore it,
 * then completes immediately.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("SaveReelsState")]
    public class SaveReelsStateTask : AbstractTask {
        private IReelsModel _reelsModel;

        public SaveReelsStateTask(IReelsModel reelsModel) {
            _reelsModel = reelsModel;
        }

        public override void Execute() {
            _reelsModel.SaveReelsState();
            Complete();
        }
    }
}
