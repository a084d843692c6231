/*
 * MonoBehaviour that gives scene objects a parameterless method which tells the injected mini-game
 * controller the player declined to peek.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// DondNoPeekCaseExecutorView.
    /// </summary>
    public class DondNoPeekCaseExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        /// <summary>
        /// Execute no peek case.
        /// </summary>
        public void Execute()
        {
            _miniGameController.NoPeek();
        }
    }
}
