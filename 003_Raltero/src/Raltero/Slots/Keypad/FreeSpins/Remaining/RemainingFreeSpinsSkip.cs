/*
 * A keypad element that shows the remaining and total free spins counts from the injected PM, like
 * the plain remaining box, and also acts as a button. Skip asks the win sequence model to skip the
 * current win sequence, waiting for its animation, and plays the skip-button sound effect. Stop
 * forwards a stop-spin request only when the element is configured to also act as a stop button.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.WinSequence.Skip;
using Raltero.Slots.Keypad.Freespins.Remaining;
using Raltero.Slots.WinSequence;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins.Remaining
{
    public class RemainingFreeSpinsSkip : BaseButtonElement
    {
        [SerializeField] private TextFieldWrapper _remainingText;

        [SerializeField] private TextFieldWrapper _totalText;
        
        /// <summary>
        /// When true, the remaining count is shown as received. When false, total minus that value
        /// is shown; for example, 7 of 10 becomes 3.
        /// </summary>
        [SerializeField] private bool _reverseOrder = true;

        /// <summary>
        /// Gates Stop: when false, Stop does nothing.
        /// </summary>
        [SerializeField] private bool shouldActAsStopToo;

        private IWinSequenceModel _winSequenceModel;
        private IAudioClipModel _audioModel;
        private IAudioSource _audioSource;
        private IRemainingFreeSpinsPM _remaingFreespinsPM;
        private IStopSpinButtonPM _stopSpinButtonPM;
        
        public void OnEnable()
        {
        }

        [Inject]
        public void Init(IRemainingFreeSpinsPM pm, IWinSequenceModel winSequenceModel, IAudioClipModel audioModel, IAudioSources audioSources, IStopSpinButtonPM stopSpinButtonPm)
        {
            _remaingFreespinsPM = pm;
            _remaingFreespinsPM.ShowRemainingFS += OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS += OnShowTotalFS;
            _stopSpinButtonPM = stopSpinButtonPm;
            _winSequenceModel = winSequenceModel;
            _audioModel = audioModel;
            // Skip sounds play on the shared sound effects source from IAudioSources.
            _audioSource = audioSources.SoundEffects;
        }

        public void OnShowRemainingFS(int value, int total)
        {
            var actualValue = _reverseOrder ? value : total - value;

            if (_remainingText != null)
            {
                _remainingText.text = actualValue.ToString();
            }

            if(_totalText != null)
            {
                _totalText.text = total.ToString();
            }
        }

        public void OnShowTotalFS(int total)
        {
            if (_totalText != null)
            {
                _totalText.text = total.ToString();
            }
        }

        public void Stop()
        {
            if (shouldActAsStopToo)
            {
                _stopSpinButtonPM.RequestStopSpin();
            }
        }

        public override KeypadElementID ID
        {
            get { return KeypadElementID.REMAINING_FREESPINS_BOX_SKIP; }
        }

        public void Skip()
        {
            // WaitForAnimation is passed so that the skip is requested without cutting the running
            // win animation short.
            _winSequenceModel.RequestSkipWinSequence(SkipWinSequenceBehaviour.WaitForAnimation);
            // The clip is looked up by the name of the SkipButtonTouched value in the audio clip
            // model.
            _audioSource.PlayOneShot(_audioModel.GetAudioClip(UserInteractionSFX.SkipButtonTouched.ToString()));
        }
        
        private void OnDestroy()
        {
            _remaingFreespinsPM.ShowRemainingFS -= OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS -= OnShowTotalFS;
        }
    }
}
