/*
 * Copies the reel grid id of the current spin from the spin data provider into the reels model
 * when the task runs, then completes at once. Both dependencies arrive through the injected Init
 * method, which must run before Execute.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("LoadReelGridIdFromSpinData")]
    public class LoadReelGridIdTask : AbstractTask
    {
        private IReelsModel reelsModel;
        private ISpinDataProvider spinDataProvider;

        [Zenject.Inject]
        public void Init(IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider)
        {
            this.reelsModel = reelsModel;
            this.spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            reelsModel.SetReelGridId(spinDataProvider.CurrentReelGridId);
            Complete();
        }
    }
}
