/*
 * MonoBehaviour that gives scene objects a parameterless method which asks the injected mini-game
 * controller to pick cases through QuickSelectCases.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// DondQuickPickExecutorView.
    /// </summary>
    public class DondQuickPickExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        /// <summary>
        /// Execute QuickSelect.
        /// </summary>
        public void Execute()
        {
            _miniGameController.QuickSelectCases();
        }
    }
}
