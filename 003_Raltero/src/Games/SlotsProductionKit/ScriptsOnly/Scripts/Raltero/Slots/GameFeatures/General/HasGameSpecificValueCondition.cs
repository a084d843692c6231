/*
 * Sequence condition that is met when the current spin result has a game-specific value under the
 * configured name. That value must not be null, not an int 0 and not an empty string.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.General
{
    [SPKCondition("HasGameSpecificValue", false)]
    [SPKParameter("name", typeof(string))]
    public class HasGameSpecificValueCondition : global::Raltero.Slots.Sequences.Conditions.ICondition
    {
        private string paramName;
        private ISpinDataProvider _spinDataProvider;

        public HasGameSpecificValueCondition(ISpinDataProvider spinDataProvider, string paramName)
        {
            this.paramName = paramName;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            if (!_spinDataProvider.HasGameSpecificValue(paramName))
            {
                return false;
            }

            object obj = _spinDataProvider.CurrentSpinResult.GameSpecificValues[paramName];
            
            if (obj == null)
            {
                return false;
            }
            
            // Only a boxed int is tested for zero. For example, 0 fails, while 0L, 0.0f or false
            // under the same name still count as met.
            if (obj.GetType() == typeof(int) && (int)obj == 0)
            {
                return false;
            }
            
            if (obj.GetType() == typeof(string) && (string)obj == "")
            {
                return false;
            }

            return true;
        }
    }
}
