/*
 * Displays the per-line bet size and drives the decrease and increase buttons beside it. Init is
 * called by Zenject. It subscribes to the presentation model's ShowBetSizeRequested event and
 * wires both button clicks. OnDestroy undoes both. Each value the model reports is formatted into
 * the text. Unless the keypad has disabled the box, each button's interactable flag, image raycast
 * target and optional disabled overlay are then refreshed from CanIncrease and CanDecrease. A
 * click plays a sound and asks the model to change the bet. The displayed number changes only when
 * the model raises ShowBetSizeRequested.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.BetPerLine
{
    public class BetBox : BaseKeypadElement
    {
        /// <summary>
        /// Inspector tooltip shared by both image fields. It describes the sync that
        /// SetIncreaseButtonState and SetDecreaseButtonState carry out.
        /// </summary>
        private const string BUTTON_IMAGE_INFO = "'Raycast Target' flag on this Image will be synced with the 'Interactable' flag of the associated Button";

        [SerializeField]
        private TextFieldWrapper totalBetSize;

        [SerializeField]
        public Button DecreaseBetButton;

        [SerializeField]
        public Button IncreaseBetButton;

        [SerializeField, Tooltip(BUTTON_IMAGE_INFO)]
        private Image _decreaseBetButtonImage;

        [SerializeField, Tooltip(BUTTON_IMAGE_INFO)]
        private Image _increaseBetButtonImage;

        [SerializeField]
        private CoinFormat coinFormat;

        [SerializeField]
        private GameObject DecreaseBetButtonDisabled;

        [SerializeField]
        private GameObject IncreaseBetButtonDisabled;

        private IBetSizePerLinePM _pm;

        private IAudioSource audioSource;
        private IAudioClipModel audioModel;

        /// <summary>
        /// Set by Disable and cleared by Enable. While true, bet-size updates still refresh the
        /// text but leave both buttons off, so a new value arriving during the lock cannot switch
        /// them back on.
        /// </summary>
        private bool _disabled;

        [Inject]
        public void Init(IBetSizePerLinePM pm, IAudioSources audioSources, IAudioClipModel audioModel)
        {
            this.audioModel = audioModel;
            audioSource = audioSources.SoundEffects;
            _pm = pm;
            pm.ShowBetSizeRequested += OnShowBetSizeRequested;
            DecreaseBetButton.onClick.AddListener(DecreaseBet);
            IncreaseBetButton.onClick.AddListener(IncreaseBet);
        }

        private void OnDestroy()
        {
            _pm.ShowBetSizeRequested -= OnShowBetSizeRequested;
            DecreaseBetButton.onClick.RemoveAllListeners();
            IncreaseBetButton.onClick.RemoveAllListeners();
        }

        public void OnShowBetSizeRequested(int value)
        {
			// The int value is widened to long before FormatCoins is called.
			totalBetSize.text = ((long)value).FormatCoins(coinFormat);
            if (!_disabled)
            {
                SetIncreaseButtonState(_pm.CanIncrease);
                SetDecreaseButtonState(_pm.CanDecrease);
            }
        }

        /// <summary>
        /// Keeps three things in step, and the image and overlay are optional. For example,
        /// enabled=false makes the button non-interactable, stops its image receiving raycasts and
        /// activates the disabled overlay.
        /// </summary>
        private void SetIncreaseButtonState(bool enabled)
        {
            IncreaseBetButton.interactable = enabled;

            if (_increaseBetButtonImage != null)
            {
                _increaseBetButtonImage.raycastTarget = enabled;
            }
            
            if (IncreaseBetButtonDisabled != null)
            {
                IncreaseBetButtonDisabled.SetActive(!enabled);
            }
        }

        private void SetDecreaseButtonState(bool enabled)
        {
            DecreaseBetButton.interactable = enabled;

            if (_decreaseBetButtonImage != null)
            {
                _decreaseBetButtonImage.raycastTarget = enabled;
            }
            if (DecreaseBetButtonDisabled != null)
            {
                DecreaseBetButtonDisabled.SetActive(!enabled);
            }
        }

        public void IncreaseBet()
        {
            // IncreaseBet is public and can be called directly. The check means that after
            // Disable, or at the model's limit, neither the sound nor the bet change happens.
            if (IncreaseBetButton.IsInteractable())
            {
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.BetIncreasedTouched.ToString()));
                _pm.IncreaseBetSize();
            }
        }

        public void DecreaseBet()
        {
            if (DecreaseBetButton.IsInteractable())
            {
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.BetDecreasedTouched.ToString()));
                _pm.DecreaseBetSize();
            }
        }

        public override KeypadElementID ID => KeypadElementID.BET_BOX;

        /// <summary>
        /// Restores the buttons from the model's current limits rather than forcing them on. A bet
        /// already at its maximum keeps increase off.
        /// </summary>
        public override void Enable()
        {
            _disabled = false;
            SetIncreaseButtonState(_pm.CanIncrease);
            SetDecreaseButtonState(_pm.CanDecrease);
        }

        public override void Disable()
        {
            // Forces both buttons off whatever the model says. The flag stops later bet-size
            // updates from undoing this.
            _disabled = true;
            SetIncreaseButtonState(false);
            SetDecreaseButtonState(false);
        }
    }
}
