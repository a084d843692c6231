/*
 * Switches paired keypad objects between the base-game and free-spins look whenever the injected
 * mode selector raises one of its events.
 */
using Zenject;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    public class KeypadModeSelectorView : MonoBehaviour
    {
        [SerializeField] private KeypadElementModeSwitcher[] switchableElements;
        

        /// <summary>
        /// Nothing changes until an event arrives, so the objects keep their scene state until the
        /// first mode request.
        /// </summary>
        [Inject]
        public void Init(IKeypadModeSelectorPM keypadModeSelectorPm)
        {
            keypadModeSelectorPm.BaseGameModeRequested += OnBaseGameModeRequested;
            keypadModeSelectorPm.FreespinsModeRequested += OnFreespinsModeRequested;
        }

        private void OnFreespinsModeRequested()
        {
            // Every entry needs both objects assigned, and each pair is set so that exactly one of
            // its two objects is active.
            foreach (KeypadElementModeSwitcher keypadElementModeSwitcher in switchableElements)
            {
                keypadElementModeSwitcher.BaseGameObject.SetActive(false);
                keypadElementModeSwitcher.FreeSpinsObject.SetActive(true);
            }
        }

        private void OnBaseGameModeRequested()
        {
            foreach (KeypadElementModeSwitcher keypadElementModeSwitcher in switchableElements)
            {
                keypadElementModeSwitcher.BaseGameObject.SetActive(true);
                keypadElementModeSwitcher.FreeSpinsObject.SetActive(false);
            }
        }
    }
}
