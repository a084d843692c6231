/*
 * Sequence task that sets a named integer parameter on the main animator through the executor and
 * completes in the same call, without waiting for any resulting animation. Its task description
 * requires MainAnimatorCustomEventsView on the main game animator object.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [SPKTask("SetMainAnimatorIntParameter", Description = "This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    [SPKParameter("Value", typeof(int), Index = 1)]
    public class SetMainAnimatorIntParameterTask : AbstractTask
    {
        private IMainAnimatorCustomParameterExecutor _mainAnimator;
        private string _paramName;
        private int _value;

        public SetMainAnimatorIntParameterTask(IMainAnimatorCustomParameterExecutor mainAnimator, string paramName, int value)
        {
            _mainAnimator = mainAnimator;
            _paramName = paramName;
            _value = value;
        }

        public override void Execute()
        {
            _mainAnimator.SetIntParameter(_paramName,_value);
            // Completion follows the set directly; no animator state change is awaited.
            Complete();
        }
    }
}
