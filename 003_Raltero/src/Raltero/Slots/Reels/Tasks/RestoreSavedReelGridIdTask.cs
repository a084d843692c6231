/*
 * Sets the reels model's current grid id to the one stored in the saved spin result, then
 * completes at once. Init is the injected setup and must run before Execute so that both fields
 * are set.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("RestoreSavedReelGridId")]
    public class RestoreSavedReelGridIdTask : AbstractTask
    {

        private IReelsModel _reelsModel;
        private ISpinDataProvider _spinDataProvider;

        [Zenject.Inject]
        public void Init(IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider)
        {
            _reelsModel = reelsModel;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            _reelsModel.SetReelGridId(_spinDataProvider.SavedSpinResult.ReelGridId);
            Complete();
        }
    }
}
