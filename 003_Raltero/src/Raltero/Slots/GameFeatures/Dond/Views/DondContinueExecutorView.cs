/*
 * Lets a parameterless Execute advance the injected DondMiniGameController by calling its
 * Continue.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    public class DondContinueExecutorView : MonoBehaviour
    {
        /// <summary>
        /// Filled by Zenject field injection.
        /// </summary>
        [Inject] private DondMiniGameController _miniGameController;
        
        public void Execute()
        {
            _miniGameController.Continue();
        }
    }
}
