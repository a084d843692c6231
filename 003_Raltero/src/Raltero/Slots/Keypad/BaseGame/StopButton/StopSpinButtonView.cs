/*
 * Unity view for the stop button, driven by IStopSpinButtonPM events that Init subscribes to. In
 * free-spins mode every handler returns at once, so visibility and interactable state stay as set
 * in the scene. Otherwise hide and show toggle the GameObject, and disable and enable toggle
 * Button.interactable. The enabled and disabled state objects are swapped unless noFeedbackMode is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.StopButton
{
    public class StopSpinButtonView : MonoBehaviour
    {
        [SerializeField]
        private GameObject enabledStateObject;

        [SerializeField]
        private GameObject disabledStateObject;

        [SerializeField]
        private bool noFeedbackMode;

        [SerializeField]
        private bool freeSpinsMode;

        private Button button;
        private IStopSpinButtonPM stopSpinButtonPM;

        [Inject]
        public void Init(IStopSpinButtonPM stopSpinButtonPM)
        {
            this.stopSpinButtonPM = stopSpinButtonPM;
            stopSpinButtonPM.HideRequested += Hide;
            stopSpinButtonPM.ShowRequested += Show;
            stopSpinButtonPM.DisableRequested += Disable;
            stopSpinButtonPM.EnableRequested += Enable;

            button = GetComponent<Button>();
        }

        public void OnTouch()
        {
            // The view disables itself right after the request, without waiting for the model, so
            // repeated taps cannot request the stop again. In free-spins mode Disable returns
            // early and the button stays interactable.
            stopSpinButtonPM.RequestStopSpin();
            Disable();
        }

        private void Hide()
        {
            if (freeSpinsMode)
            {
                return;
            }

            gameObject.SetActive(false);
        }

        private void Show()
        {
            if (freeSpinsMode)
            {
                return;
            }

            gameObject.SetActive(true);
        }

        private void Disable()
        {
            if (freeSpinsMode)
            {
                return;
            }

            button.interactable = false;
            // noFeedbackMode keeps the interactable change but skips the visual swap. Both objects
            // must also be assigned.
            if (enabledStateObject && disabledStateObject && !noFeedbackMode)
            {
                enabledStateObject.gameObject.SetActive(false);
                disabledStateObject.gameObject.SetActive(true);
            }
        }

        private void Enable()
        {
            if (freeSpinsMode)
            {
                return;
            }

            button.interactable = true;
            if (enabledStateObject && disabledStateObject && !noFeedbackMode)
            {
                disabledStateObject.gameObject.SetActive(false);
                enabledStateObject.gameObject.SetActive(true);
            }
        }
    }
}
