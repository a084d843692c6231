/*
 * Sequence task that sets one named float parameter on the main game animator through the custom
 * parameter executor and completes at once. The parameter name and value come from the sequence
 * config in the order of the SPKParameter indexes.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [SPKTask("SetMainAnimatorFloatParameter", Description =
        "This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    [SPKParameter("Value", typeof(float), Index = 1)]
    public class SetMainAnimatorFloatParameterTask : AbstractTask
    {
        private IMainAnimatorCustomParameterExecutor _mainAnimator;
        private string _paramName;
        private float _value;
        
        /// <summary>
        /// The string and float arguments follow the SPKParameter indexes 0 and 1.
        /// </summary>
        public SetMainAnimatorFloatParameterTask(IMainAnimatorCustomParameterExecutor mainAnimator, string paramName, float value)
        {
            _mainAnimator = mainAnimator;
            _paramName = paramName;
            _value = value;
        }

        public override void Execute()
        {
            _mainAnimator.SetFloatParameter(_paramName,_value);
            // Completes right after setting the parameter, without waiting for any animation it
            // drives.
            Complete();
        }
    }
}
