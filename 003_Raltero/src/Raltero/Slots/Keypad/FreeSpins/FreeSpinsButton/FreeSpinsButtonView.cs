using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.FreeSpinsButton
{
    /// <summary>
    /// One free spins button that acts as the stop button during a spin and as the skip button
    /// during win presentation. activeAction holds the current tap handler: it starts as stop,
    /// switches to skip when win presentation starts, and returns to stop when a spin starts.
    /// Interactability follows the enable and disable events of both the stop and the skip models.
    /// The button can be tapped while either one is enabled.
    /// </summary>
    public class FreeSpinsButtonView : MonoBehaviour
    {
        #region PRIVATE FIELDS
        IFreeSpinsButtonPM freeSpinsButtonPM;
        ISkipWinPresentationButtonPM skipPM;
        IStopSpinButtonPM stopPM;
        Button button;

        /// <summary>
        /// The starting flags assume stop is available and skip is not, matching the starting stop
        /// action. They reach the button only when the first enable or disable event arrives.
        /// </summary>
        bool stopEnabled = true;
        bool skipEnabled = false;

        System.Action activeAction;

        #endregion

        [Inject]
        public void Init(IFreeSpinsButtonPM freeSpinsButtonPM, ISkipWinPresentationButtonPM skipButtonPM, IStopSpinButtonPM stopSpinButtonPM,
            IAudioClipModel audioModel, IAudioSources audioSources)
        {
            this.freeSpinsButtonPM = freeSpinsButtonPM;
            this.freeSpinsButtonPM.OnSpinStarted += OnSpinStarted;
            this.freeSpinsButtonPM.OnWinPresentationStarted += OnWinPresentationStarted;
            button = GetComponent<Button>();
            skipPM = skipButtonPM;
            skipPM.EnableRequested += () => {
                skipEnabled = true;
                UpdateEnableState();
            };
            skipPM.DisableRequested += () => {
                skipEnabled = false;
                UpdateEnableState();
            };
            stopPM = stopSpinButtonPM;
            stopPM.EnableRequested += () => {
                stopEnabled = true;
                UpdateEnableState();
            };
            stopPM.DisableRequested += () => {
                stopEnabled = false;
                UpdateEnableState();
            };
            activeAction = stopPM.RequestStopSpin;
        }

        private void UpdateEnableState()
        {
            // For example, stop disabled with skip enabled still leaves the button tappable.
            button.interactable = stopEnabled || skipEnabled;
        }

        public void OnTouch()
        {
            // Runs the action picked by the last spin or win presentation event. It does not
            // matter which model made the button interactable.
            activeAction();
        }

        private void OnSpinStarted()
        {
            activeAction = stopPM.RequestStopSpin;
        }

        private void OnWinPresentationStarted()
        {
            activeAction = skipPM.RequestSkipWinPresentation;
        }
    }
}
