/*
 * Sequence task that stays pending until one reel stops spinning. The parameter is reduced by one
 * for the event lookup, so AnticipationReelIndex 3 waits on reel events at index 2. On the first
 * SpinCompleted, the handler detaches itself and completes the task.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("WaitForReelToStopTask")]
    [SPKParameter("AnticipationReelIndex", typeof(int))]
    public class WaitForReelToStopTask : AbstractTask
    {
        private int _anticipationReelIndex;
        private IReelsGridStateModel _reelsGridStateModel;

        public WaitForReelToStopTask(int anticipationReelIndex)
        {
            _anticipationReelIndex = anticipationReelIndex;
        }

        [Inject]
        public void Init(IReelsGridStateModel reelsGridStateModel)
        {
            _reelsGridStateModel = reelsGridStateModel;
        }

        public override void Execute()
        {
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex - 1).SpinCompleted += OnReelStopped;
        }

        private void OnReelStopped(int reelIndex)
        {
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex - 1).SpinCompleted -= OnReelStopped;
            Complete();
        }
    }
}
