/*
 * Sequence task that waits for a reel to stop spinning and then shows the anticipation through the
 * presentation model. Execute attaches a handler to one reel's SpinCompleted event. On the first
 * stop, the handler detaches itself, requests the show and completes the task, so the task stays
 * pending until that reel stops.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("ScheduleShowAnticipation")]
    [SPKParameter("ReelToShowAttentionOn", typeof(int))]
    public class ScheduleShowAnticipationTask : AbstractTask
    {
        private IAnticipationPresentationModel anticipationPresentationModel;
        private IReelsGridStateModel reelGridStateModel;
        private int anticipationReel = 3;

        public ScheduleShowAnticipationTask(int ReelToShowAttentionOn)
        {
            anticipationReel = ReelToShowAttentionOn;
        }

        [Inject]
        public void Init(IAnticipationPresentationModel presentationModel, IReelsGridStateModel reelGridStateModel)
        {
            anticipationPresentationModel = presentationModel;
            this.reelGridStateModel = reelGridStateModel;
        }

        public override void Execute()
        {
            // The parameter is reduced by one for the event lookup but passed unchanged to
            // ShowOnReel: with ReelToShowAttentionOn 3, the task waits on reel events at index 2
            // and shows on reel 3.
            reelGridStateModel.GetReelSpinEvents(anticipationReel - 1).SpinCompleted += ShowAnticipation;
        }

        private void ShowAnticipation(int reelIndex)
        {
            reelGridStateModel.GetReelSpinEvents(anticipationReel - 1).SpinCompleted -= ShowAnticipation;
            anticipationPresentationModel.ShowOnReel((uint)anticipationReel);

            Complete();
        }
    }
}
