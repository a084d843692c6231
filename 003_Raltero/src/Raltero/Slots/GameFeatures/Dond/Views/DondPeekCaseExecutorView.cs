/*
 * MonoBehaviour that gives scene objects a parameterless method which forwards the player's choice
 * to peek to the injected controller.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// DondPeekCaseExecutorView.
    /// </summary>
    public class DondPeekCaseExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        /// <summary>
        /// Execute peek case.
        /// </summary>
        public void Execute()
        {
            _miniGameController.Peek();
        }
    }
}
