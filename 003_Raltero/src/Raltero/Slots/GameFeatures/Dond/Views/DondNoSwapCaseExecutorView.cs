/*
 * MonoBehaviour that gives scene objects a parameterless method which tells the injected mini-game
 * controller the player declined to swap.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// DondNoSwapCaseExecutorView.
    /// </summary>
    public class DondNoSwapCaseExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        /// <summary>
        /// Execute no swap case.
        /// </summary>
        public void Execute()
        {
            _miniGameController.NoSwap();
        }
    }
}
