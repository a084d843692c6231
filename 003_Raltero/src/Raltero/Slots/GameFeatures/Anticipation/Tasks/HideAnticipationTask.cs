/*
 * Sequence task that asks the presentation model to hide the anticipation and then completes in
 * the same call, so the sequence moves on without waiting for any fade the view plays.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("HideAnticipation")]
    public class HideAnticipationTask : AbstractTask
    {
        private IAnticipationPresentationModel anticipationPresentationModel;

        [Inject]
        public void Init(IAnticipationPresentationModel presentationModel)
        {
            anticipationPresentationModel = presentationModel;
        }

        public override void Execute()
        {
            anticipationPresentationModel.Hide();

            Complete();
        }
    }
}
