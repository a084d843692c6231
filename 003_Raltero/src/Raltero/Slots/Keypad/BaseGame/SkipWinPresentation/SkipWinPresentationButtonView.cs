/*
 * Unity view for the skip-win button, driven by the four ISkipWinPresentationButtonPM events that
 * Init subscribes to. The serialized freeSpinsMode flag splits the behaviour. In normal mode, hide
 * and show toggle the GameObject, and enable and disable set Button.interactable plus the optional
 * state objects. In free-spins mode, visibility and visuals are left alone, and only the private
 * freeSpinsEnabled flag changes; OnTouch checks that flag. A touch that passes the check requests
 * the skip through the model and plays a sound.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SkipWinPresentation
{
    public class SkipWinPresentationButtonView : MonoBehaviour
    {
        [SerializeField]
        private GameObject enabledStateObject;

        [SerializeField]
        private GameObject disabledStateObject;
        
        private ISkipWinPresentationButtonPM skipButtonPM;
        private IAudioClipModel audioModel;
        private IAudioSource audioSource;
        private Button button;
        /// <summary>
        /// Read only in free-spins mode. It starts true, so a touch works before any Disable event
        /// has arrived.
        /// </summary>
        private bool freeSpinsEnabled = true;
        
        [SerializeField]
        private bool freeSpinsMode;

        [Inject]
        public void Init(ISkipWinPresentationButtonPM skipButtonPM, IAudioClipModel audioModel, IAudioSources audioSources)
        {
            this.skipButtonPM = skipButtonPM;
            skipButtonPM.HideRequested += Hide;
            skipButtonPM.ShowRequested += Show;
            skipButtonPM.DisableRequested += Disable;
            skipButtonPM.EnableRequested += Enable;
            this.audioModel = audioModel;
            audioSource = audioSources.SoundEffects;
            // Looked up once at injection. The normal-mode Enable and Disable need a Button on
            // this GameObject.
            button = GetComponent<Button>();            
        }
        

        public void OnTouch()
        {
            // Equivalent to !freeSpinsMode || freeSpinsEnabled. In free-spins mode, a touch
            // between a Disable and the next Enable is ignored.
            if (freeSpinsMode && freeSpinsEnabled  ||  !freeSpinsMode)
            {
                skipButtonPM.RequestSkipWinPresentation();
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.SkipButtonTouched.ToString()));
            }
        }
        
        private void Hide()
        {
            if (!freeSpinsMode)
            {
                gameObject.SetActive(false);
            }
        }
     
        private void Show()
        {
            if (!freeSpinsMode)
            {
                gameObject.SetActive(true);
            }
        }

        private void Disable()
        {
            if (freeSpinsMode)
            {
                freeSpinsEnabled = false;
                return;
            }

            button.interactable = false;
            // Unity's bool conversion treats unassigned or destroyed objects as false. Both
            // objects must be set for the swap to happen, but interactable changes regardless.
            if (enabledStateObject && disabledStateObject)
            {
                disabledStateObject.gameObject.SetActive(true);
                enabledStateObject.gameObject.SetActive(false);
            }
        }
        
        private void Enable()
        {
            if (freeSpinsMode)
            {
                freeSpinsEnabled = true;
                return;
            }
            
            button.interactable = true;
            if (enabledStateObject && disabledStateObject)
            {
                disabledStateObject.gameObject.SetActive(false);
                enabledStateObject.gameObject.SetActive(true);
            }
        }
    }
}
