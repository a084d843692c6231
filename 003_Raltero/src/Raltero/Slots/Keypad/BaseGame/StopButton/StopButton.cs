/*
 * Keypad element that stops a running spin. Stop plays the configured clip through the
 * animation-driven audio player, asks the stop-button model for a quick stop, hides this element
 * and disables the linked spin button. Init subscribes the inherited Enable to the model's
 * EnableRequested. With tapAnyWhereToStop set, Update also treats a left mouse press anywhere as
 * Stop while the button is interactable.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.StopButton
{
    public class StopButton : BaseButtonElement
    {
        [SerializeField]
        private string AudioID = "snd_spin";
        
        [SerializeField]
        private SpinButton.SpinButton _spinButton;

        [SerializeField]
        private bool tapAnyWhereToStop;

        private IStopSpinButtonPM _stopSpinButtonPM;
        private IAnimationDrivenAudioPlayerController _audioPlayer;
        
        [Inject]
        public void Init(
            IStopSpinButtonPM stopSpinButtonPM,
            IAnimationDrivenAudioPlayerController audioPlayer)
        {
            _stopSpinButtonPM = stopSpinButtonPM;
            _stopSpinButtonPM.EnableRequested += Enable;
            _audioPlayer = audioPlayer;
        }

        public override KeypadElementID ID => KeypadElementID.STOP_BUTTON;

        public void Stop()
        {
            _audioPlayer.PlayOneShotClip(AudioID);
            _stopSpinButtonPM.RequestStopSpin();
            Hide();

            _spinButton.Disable();
        }

        public override void Update()
        {
            base.Update();

            if (!tapAnyWhereToStop)
            {
                return;
            }

            // GetMouseButtonDown(0) is true only in the frame the primary button goes down, so
            // holding it does not repeat Stop. The interactable check uses the inherited _button.
            if (Input.GetMouseButtonDown(0) && _button.interactable)
            {
                Stop();
            }
        }
    }
}
