/*
 * Sequence task that triggers an animation on the expanding wild views through the executor. With
 * fire-and-forget set, it passes no callback and completes at once. Otherwise Complete is handed
 * over as the callback, so the task finishes when the executor reports the animations done.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.ChristmasMagic
{
    [SPKTask("ChristmasMagicAnimateExpandingWilds")]
    [SPKParameter("Animation", typeof(string), Index = 0)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 1)]
    public class ChristmasMagicAnimateExpandingWildsTask : AbstractTask
    {
        private IChristmasMagicExpandingWildsExecutor _executor;
        private string _trigger;
        private bool _fireAndForget;

        public ChristmasMagicAnimateExpandingWildsTask(string trigger, bool fireAndForget, IChristmasMagicExpandingWildsExecutor executor)
        {
            _trigger = trigger;
            _fireAndForget = fireAndForget;
            _executor = executor;
        }

        public override void Execute()
        {
            if (_fireAndForget)
            {
                _executor.Animate(_trigger, null);
                Complete();
                return;
            }
            _executor.Animate(_trigger, Complete);
        }
    }
}
