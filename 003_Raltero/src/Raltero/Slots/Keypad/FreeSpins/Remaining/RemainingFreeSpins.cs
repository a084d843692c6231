/*
 * A keypad element that shows the remaining and total free spins counts pushed by the injected PM.
 * It also plays or stops a looping count-up sound on request, through an animation-driven audio
 * player on the same GameObject. Its Stop method forwards a stop-spin request to the stop button
 * PM.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Keypad.Freespins.Remaining;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins.Remaining
{
    public class RemainingFreeSpins : BaseButtonElement
    {
        [SerializeField] private TextFieldWrapper _remainingText;

        [SerializeField] private TextFieldWrapper _totalText;
        
        /// <summary>
        /// When true, the remaining count is shown as received. When false, the text shows total
        /// minus that value, the number of spins already played.
        /// </summary>
        [SerializeField] private bool _reverseOrder = true;

        /// <summary>
        /// Id of the looping clip that the audio player starts and stops during a count-up.
        /// </summary>
        [SerializeField] private string countupAudioId;

        private IRemainingFreeSpinsPM _remaingFreespinsPM;
        private IStopSpinButtonPM _stopSpinButtonPM;

        [Inject]
        public void Init(IRemainingFreeSpinsPM pm, IStopSpinButtonPM stopSpinButtonPm)
        {
            _remaingFreespinsPM = pm;
            _remaingFreespinsPM.ShowRemainingFS += OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS += OnShowTotalFS;
            _stopSpinButtonPM = stopSpinButtonPm;
            // PlayAudio and StopAudio are raised by the PM only when it is configured to leave
            // count-up audio to the view.
            _remaingFreespinsPM.PlayAudio += OnPlayAudio;
            _remaingFreespinsPM.StopAudio += OnStopAudio;
        }

        private void OnStopAudio()
        {
            // The player is looked up on every call; with no AnimationDrivenAudioPlayer on this
            // GameObject, the request is ignored.
            var audioPlayer = GetComponent<AnimationDrivenAudioPlayer>();
            if (audioPlayer != null)
            {
                audioPlayer.StopIndependentAudioClipLoop(countupAudioId);
            }
        }

        private void OnPlayAudio()
        {
            var audioPlayer = GetComponent<AnimationDrivenAudioPlayer>();
            if (audioPlayer != null)
            {
                audioPlayer.PlayIndependentAudioClipLoop(countupAudioId);
            }
        }

        public void OnShowRemainingFS(int value, int total)
        {
            // Example: value 7 and total 10 give 7 when _reverseOrder is true and 3 when it is
            // false.
            var actualValue = _reverseOrder ? value : total - value;

            // Either text field may be left unassigned; each one is updated only if it is set.
            if (_remainingText != null)
            {
                _remainingText.text = actualValue.ToString();
            }

            if(_totalText != null)
            {
                _totalText.text = total.ToString();
            }
        }

        /// <summary>
        /// Used while the total is being counted up, when only the total field changes.
        /// </summary>
        public void OnShowTotalFS(int total)
        {
            if (_totalText != null)
            {
                _totalText.text = total.ToString();
            }
        }

        public override KeypadElementID ID
        {
            get { return KeypadElementID.REMAINING_FREESPINS_BOX; }
        }

        public void Stop()
        {
            _stopSpinButtonPM.RequestStopSpin();
        }

        private void OnDestroy()
        {
            _remaingFreespinsPM.ShowRemainingFS -= OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS -= OnShowTotalFS;
        }
    }
}
