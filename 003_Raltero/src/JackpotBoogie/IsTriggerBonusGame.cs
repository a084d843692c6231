/*
 * Sequence condition that holds when the current spin result's game-specific values include a
 * picks entry.
 */
using System.Collections.Generic;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;

namespace JackpotBoogie
{
    [SPKCondition("IsTriggerBonusGame", false)]
    public class IsTriggerBonusGame : ICondition
    {
        private ISpinDataProvider _spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            _spinData = spinData;
        }

        public Dictionary<string, object> GameSpecificValues
        {
            get { return _spinData.CurrentSpinResult.GameSpecificValues; }
        }

        public bool isMet()
        {
	        // Uses the same picks key test as BonusRoundModel.
	        return GameSpecificValues.ContainsKey(BonusGameValues.picks.ToString());
        }
    }
}
