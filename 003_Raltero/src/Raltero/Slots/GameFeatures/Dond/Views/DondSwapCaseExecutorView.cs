/*
 * MonoBehaviour that gives scene objects a parameterless method which forwards the player's choice
 * to swap to the injected controller.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// DondSwapCaseExecutorView.
    /// </summary>
    public class DondSwapCaseExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        /// <summary>
        /// Execute swap case.
        /// </summary>
        public void Execute()
        {
            _miniGameController.Swap();
        }
    }
}
