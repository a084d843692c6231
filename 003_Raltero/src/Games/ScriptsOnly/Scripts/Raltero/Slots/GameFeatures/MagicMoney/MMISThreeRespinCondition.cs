/*
 * Acts as a sequence condition that is met only when the current spin result's "respins" value
 * parses to exactly 3. That is the same value at which the scatter view starts a new round of its
 * feature.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKCondition("MMIsThreeRespinCondition")]
    public class MMISThreeRespinCondition : ICondition
    {
        readonly string MODE_RESPIN = "RESPINS";

        private ISpinDataProvider _spinDataProvider;

        [Inject]
        public void Init(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }
        public bool isMet()
        {
            string val = _spinDataProvider.CurrentSpinResult.GameSpecificValues["respins"].ToString();
            // A value that is not an integer makes int.Parse throw rather than return false.
            int respinNo = int.Parse(val);

            if (respinNo == 3)
            {
                return true;
            }
            return false;
        }


    }
}
