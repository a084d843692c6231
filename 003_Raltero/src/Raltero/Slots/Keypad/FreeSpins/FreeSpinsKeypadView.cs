/*
 * Applies free spins keypad events to the scene. Show and hide switch the whole keypad on and off,
 * and the enable flag sets the spin button's interactable state. The swap event shows exactly one
 * of the spin button and the remaining free spins counter. Both serialized fields must be
 * assigned, since they are used without null checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins
{
    public class FreeSpinsKeypadView : MonoBehaviour
    {
        [SerializeField]
        private Button freeSpinsSpinButton;
        [SerializeField]
        private GameObject freeSpinsRemaining;


        [Inject]
        public void Init(IFreeSpinsKeypadPM keypadPM)
        {
            keypadPM.HideRequested += OnHideRequested;
            keypadPM.ShowRequested += OnShowRequested;
            keypadPM.UpdateSpinButtonEnabled += UpdateSpinButtonEnabled;
            keypadPM.OnSwapFSButtonWithFSCounter += SwapSpinButtonAndFreeSpinsCounter;
        }

        public void OnHideRequested()
        {
            gameObject.SetActive(false);
        }

        public void OnShowRequested()
        {
            gameObject.SetActive(true);
        }
        public void UpdateSpinButtonEnabled(bool enabled)
        {
            freeSpinsSpinButton.interactable = enabled;
        }

        /// <summary>
        /// For example, true hides the spin button and shows the counter; false does the opposite.
        /// </summary>
        public void SwapSpinButtonAndFreeSpinsCounter(bool enabled)
        {
            freeSpinsSpinButton.gameObject.SetActive(!enabled);
            freeSpinsRemaining.gameObject.SetActive(enabled);
        }
    }
}
