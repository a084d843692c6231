/*
 * Sets animator parameters by name for the four Mecanim kinds: float, bool, int and trigger. A
 * trigger takes no value.
 */
namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
    public interface IMainAnimatorCustomParameterExecutor
    {
        void SetFloatParameter(string paramName, float value);

        void SetBoolParameter(string paramName, bool value);

        void SetIntParameter(string paramName, int value);

        void SetTriggerParameter(string paramName);
    }
}
