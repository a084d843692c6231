/*
 * A sequence task that passes its configured State string to the background executor and then
 * completes at once, in the same call. The background change therefore takes no sequence time, and
 * any state name that is not a win or free-spins state shows the idle background.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Background
{
    [SPKTask("SetBGAnimationTrigger")]
    [SPKParameter("State", typeof(string))]
    public class SetBGAnimationTrigger : AbstractTask
    {
        private string _state;
        private IBackgroundExecutor _backgroundExecutor;
        public SetBGAnimationTrigger(string state, IBackgroundExecutor backgroundExecutor)
        {
            _state = state;
            _backgroundExecutor = backgroundExecutor;
        }

        [Inject]
        public void Initialize()
        {
        }

        public override void Execute()
        {
            _backgroundExecutor.SetAnimationTrigger(_state);
            Complete();
        }
    }
}
