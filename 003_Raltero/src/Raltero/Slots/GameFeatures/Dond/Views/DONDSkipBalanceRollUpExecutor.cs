/*
 * MonoBehaviour that forwards Skip to an injected DONDSkipBalanceRollUp, giving scene objects a
 * parameterless method to call.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    public class DONDSkipBalanceRollUpExecutor : MonoBehaviour
    {
        [Inject] private DONDSkipBalanceRollUp _skipBalanceRollUp;

        public void Skip() {
            _skipBalanceRollUp.Skip();
        }
    }
}
