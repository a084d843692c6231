/*
 * Sequence task that sets one named bool parameter on the main game animator through the custom
 * parameter executor and completes at once. The parameter name and value come from the sequence
 * config in the order of the SPKParameter indexes.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [SPKTask("SetMainAnimatorBoolParameter", Description =
        "This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    [SPKParameter("Value", typeof(bool), Index = 1)]
    public class SetMainAnimatorBoolParameterTask : AbstractTask
    {
        private IMainAnimatorCustomParameterExecutor _mainAnimator;
        private string _paramName;
        private bool _value;
        
        /// <summary>
        /// The string and bool arguments follow the SPKParameter indexes 0 and 1.
        /// </summary>
        public SetMainAnimatorBoolParameterTask(IMainAnimatorCustomParameterExecutor mainAnimator, string paramName, bool value)
        {
            _mainAnimator = mainAnimator;
            _paramName = paramName;
            _value = value;
        }

        public override void Execute()
        {
            _mainAnimator.SetBoolParameter(_paramName,_value);
            // Completes right after setting the parameter, without waiting for any transition it
            // triggers.
            Complete();
        }
    }
}
