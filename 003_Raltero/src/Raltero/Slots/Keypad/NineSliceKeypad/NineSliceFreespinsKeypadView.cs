/*
 * A free spins keypad view that clears its text fields on Awake and enables or disables the spin
 * button through its ButtonSwitch.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Keypad.NineSliceKeypad
{
    public class NineSliceFreespinsKeypadView : MonoBehaviour
    {
        public Text userBalance;
        public Text freeSpins;
        public Text totalWin;
        public Text winText;
        public Button spinButton;

        private void Awake()
        {
            freeSpins.text = "";
            totalWin.text = "";
            winText.text = "";
        }

        public void EnableKeypad()
        {
            EnableSpinButton();
        }

        public void DisableKeypad()
        {
            winText.text = "";
            DisableSpinButton();
        }

        public void EnableSpinButton()
        {
            // Interactability is set before ShowUp, because ButtonSwitch ignores ShowUp on a
            // non-interactable button.
            spinButton.interactable = true;
            spinButton.gameObject.GetComponent<ButtonSwitch>().ShowUp();
        }

        public void DisableSpinButton()
        {
            spinButton.gameObject.GetComponent<ButtonSwitch>().ShowDown();
            spinButton.interactable = false;
        }
    }
}
