/*
 * Sequence task that sets a named trigger parameter on the main animator through the executor and
 * completes immediately, unlike the AndWait variant, which waits for an animator event.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [SPKTask("SetMainAnimatorTriggerParameter", Description = "This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    public class SetMainAnimatorTriggerParameterTask : AbstractTask
    {
        private IMainAnimatorCustomParameterExecutor _mainAnimator;
        private string _paramName;

        public SetMainAnimatorTriggerParameterTask(IMainAnimatorCustomParameterExecutor mainAnimator, string paramName)
        {
            _mainAnimator = mainAnimator;
            _paramName = paramName;
        }

        public override void Execute()
        {
            _mainAnimator.SetTriggerParameter(_paramName);
            // Completion does not wait for the triggered state to start or end.
            Complete();
        }
    }
}
