/*
 * Unity view for the fast play button. A touch goes to the presentation model's ToggleFastPlay.
 * The view changes only when the resulting FastPlayUpdated event comes back: it swaps the Image
 * sprite and plays the matching on or off sound on the sound effects source. EnabledUpdated sets
 * the Button's interactable flag. Image and Button are both fetched from this GameObject during
 * injection, so both components must be on it.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.FastPlay
{
    public class FastPlayButtonView : MonoBehaviour
    {
        #region PRIVATE FIELDS
        IFastPlayButtonPM fastPlayButtonPM;
        [SerializeField]
        Sprite enabledSprite;
        [SerializeField]
        Sprite disabledSprite;
        Image targetImage;
        private IAudioSource audioSource;
        private IAudioClipModel audioModel;
        private Button button;
        #endregion

        [Inject]
        public void Init(IFastPlayButtonPM fastPlayButtonPM, IAudioSources audioSources, IAudioClipModel audioModel)
        {
            this.fastPlayButtonPM = fastPlayButtonPM;
            audioSource = audioSources.SoundEffects;
            this.audioModel = audioModel;
            targetImage = GetComponent<Image>();
            button = GetComponent<Button>();
            fastPlayButtonPM.FastPlayUpdated += OnFastPlayUpdated;
            fastPlayButtonPM.EnabledUpdated += OnEnabledUpdated;
        }

        /// <summary>
        /// The sprite is not changed here. It changes only after the model reports the new state
        /// through FastPlayUpdated.
        /// </summary>
        public void OnTouch()
        {
            fastPlayButtonPM.ToggleFastPlay();
        }

        private void OnFastPlayUpdated(bool isFastplay)
        {
            if (isFastplay)
            {
                SetVisuallyEnabled();
                // The clip is looked up by the enum member's name, so the audio model must hold a
                // clip under that exact name.
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.FastplayOn.ToString()));
            }
            else
            {
                SetVisuallyDisabled();
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.FastplayOff.ToString()));
            }
        }

        private void SetVisuallyDisabled()
        {
            targetImage.sprite = disabledSprite;
        }

        private void SetVisuallyEnabled()
        {
            targetImage.sprite = enabledSprite;
        }

        public void OnEnabledUpdated(bool enabled)
        {
            button.interactable = enabled;                    
        }
    }
}
