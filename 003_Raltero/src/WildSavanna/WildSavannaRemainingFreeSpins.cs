/*
 * Keypad element for the remaining-free-spins box. After injection it listens to the
 * remaining-free-spins presenter for count updates and for audio start and stop requests. Counts
 * are written into an optional text field. A count-up clip loops through an
 * AnimationDrivenAudioPlayer on the same object, when one is present. Stop forwards a stop-spin
 * request to the stop button presenter.
 */
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Keypad.Freespins.Remaining;
using UnityEngine;
using Zenject;
using Raltero.Slots;
using Logging;
using Raltero.Slots.Audio;

namespace WildSavanna
{
    public class WildSavannaRemainingFreeSpins : BaseButtonElement
    {
        #region Properties
        public override KeypadElementID ID { get { return KeypadElementID.REMAINING_FREESPINS_BOX; } }
        #endregion

        #region Methods

        [Inject]
        public void Init(IRemainingFreeSpinsPM pm, IStopSpinButtonPM stopSpinButtonPm)
        {
            _remaingFreespinsPM = pm;
            _remaingFreespinsPM.ShowRemainingFS += OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS += OnShowTotalFS;
            _stopSpinButtonPM = stopSpinButtonPm;
            _remaingFreespinsPM.PlayAudio += OnPlayAudio;
            _remaingFreespinsPM.StopAudio += OnStopAudio;
        }

        private void OnStopAudio()
        {
            // The audio player is looked up on each request, and the request is ignored when this
            // object has none.
            AnimationDrivenAudioPlayer aniPlayer = GetComponent<AnimationDrivenAudioPlayer>();
            if(aniPlayer != null)
            {
                aniPlayer.StopIndependentAudioClipLoop(countupAudioId);
            }
        }

        private void OnPlayAudio()
        {
            AnimationDrivenAudioPlayer aniPlayer = GetComponent<AnimationDrivenAudioPlayer>();
            if(aniPlayer != null)
            {
                aniPlayer.PlayIndependentAudioClipLoop(countupAudioId);
            }
        }

        public void OnShowRemainingFS(int value, int total)
        {
            // With _reverseOrder, the default, the raw value is shown; otherwise total minus value
            // is shown, so value 3 of total 10 shows 3 or 7.
            int shownCount = _reverseOrder ? value : (total-value);
            if (_totalText != null)
                _totalText.text = shownCount.ToString();
        }

        public void OnShowTotalFS(int total)
        {
            if (_totalText != null)
                _totalText.text = total.ToString();
        }

        public void Stop()
        {
            _stopSpinButtonPM.RequestStopSpin();
        }

        void OnDestroy()
        {
            _remaingFreespinsPM.ShowRemainingFS -= OnShowRemainingFS;
            _remaingFreespinsPM.ShowTotalFS -= OnShowTotalFS;
        }
        #endregion

        #region Fields

        [SerializeField]
        private TextFieldWrapper _totalText;

        /// <summary>
        /// Id of the looping clip that PlayAudio starts and StopAudio stops.
        /// </summary>
        [SerializeField] string countupAudioId;
        [SerializeField] bool _reverseOrder = true;
        private IRemainingFreeSpinsPM _remaingFreespinsPM;
        private IStopSpinButtonPM _stopSpinButtonPM;
        #endregion
    }
}
