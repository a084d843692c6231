/*
 * The normal keypad view enables or disables the spin, autospin, bet and paytable buttons through
 * their ButtonSwitch components. On injection it subscribes to the spin button PM's enable and
 * disable requests and to the keypad PM's request to hide the stop button, which re-enables spin.
 * Start enables the whole keypad, and OnKeypadEnable does the same.
 */
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.NineSliceKeypad
{
    public class NineSliceNormalKeypadView : MonoBehaviour
    {
        public Button payTableButton;
        private bool paytableVisible;
        public Button spinButton;
        public Button autospinButton;
        public Button betIncrease;
        public Button betDecrease;

        [Inject]
        public void Init(IKeypadPM keypadPM, ISpinButtonPM spinButtonPM)
        {
            // These subscriptions are made once, on injection, and are not removed by this class.
            keypadPM.HideStopButtonRequested += OnHideStopButtonRequested;
            spinButtonPM.EnableRequested += EnableSpinButton;
            spinButtonPM.DisableRequested += DisableSpinButton;
        }

        void Start()
        {
            // Every button starts enabled, whatever its state in the scene.
            EnableKeypad();
        }

        public void EnableKeypad()
        {
            EnableSpinButton();
            EnableAutospinButton();
            EnableBetButtons();
            EnablePaytableButton();
        }

        public void DisableKeypad()
        {
            DisableSpinButton();
            DisableAutospinButton();
            DisableBetButtons();
            DisablePaytableButton();
        }

        public void EnableSpinButton()
        {
            // Interactable is set first because ShowUp does nothing while the button is not
            // interactable.
            spinButton.interactable = true;
            spinButton.gameObject.GetComponent<ButtonSwitch>().ShowUp();
        }

        private void EnableAutospinButton()
        {
            // SetDisabledState sets interactability and the matching visual in one call, so no
            // ordering is needed here, unlike the spin button.
            autospinButton.gameObject.GetComponent<ButtonSwitch>().SetDisabledState(false);
        }

        private void DisableAutospinButton()
        {
            autospinButton.gameObject.GetComponent<ButtonSwitch>().SetDisabledState(true);
        }

        public void DisableSpinButton()
        {
            // The down visual is applied before interactivity is removed, because ShowDown is
            // ignored on a non-interactable button.
            spinButton.gameObject.GetComponent<ButtonSwitch>().ShowDown();
            spinButton.interactable = false;
        }

        public void EnableBetButtons()
        {
            // Each call assumes every bet button carries a ButtonSwitch component.
            var betIncreaseBtn = betIncrease.gameObject.GetComponent<ButtonSwitch>();
            var betDecreaseBtn = betDecrease.gameObject.GetComponent<ButtonSwitch>();

            betIncreaseBtn.SetDisabledState(false);
            betDecreaseBtn.SetDisabledState(false);
        }

        public void DisableBetButtons()
        {
            var betIncreaseBtn = betIncrease.gameObject.GetComponent<ButtonSwitch>();
            var betDecreaseBtn = betDecrease.gameObject.GetComponent<ButtonSwitch>();

            betIncreaseBtn.SetDisabledState(true);
            betDecreaseBtn.SetDisabledState(true);
        }

        public void EnablePaytableButton()
        {
            payTableButton.gameObject.GetComponent<ButtonSwitch>().SetDisabledState(false);
        }

        public void DisablePaytableButton()
        {
            payTableButton.gameObject.GetComponent<ButtonSwitch>().SetDisabledState(true);
        }

        public void OnHideStopButtonRequested()
        {
            // When the stop button is hidden, the spin button is shown up and made interactable
            // again.
            EnableSpinButton();
        }

        public void OnKeypadEnable()
        {
            EnableKeypad();
        }
    }
}
