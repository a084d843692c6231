/*
 * Sequence task that passes the configured anticipation type and skippable flag to the reels
 * container stepper executor and then completes straight away.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("SetReelsAnticipation")]
    [SPKParameter("Type", typeof(int), Index = 0)]
    [SPKParameter("Skippable", typeof(bool), Index = 1)]
    public class SetReelsAnticipationTask : AbstractTask
    {
        [SerializeField]
        private int _type;

        [SerializeField]
        private bool _skippable;

        private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;

        public SetReelsAnticipationTask(int type,
            bool skippable,
            IReelsContainerStepperExecutor reelsContainerStepperExecutor)
        {
            _type = type;
            _skippable = skippable;
            _reelsContainerStepperExecutor = reelsContainerStepperExecutor;
        }

        public override void Execute()
        {
            // The first argument is a fixed 2 in every run. Only type and skippable come from the
            // task parameters.
            _reelsContainerStepperExecutor.SetReelsAnticipation(2, _type, _skippable);
            Complete();
        }
    }
}
