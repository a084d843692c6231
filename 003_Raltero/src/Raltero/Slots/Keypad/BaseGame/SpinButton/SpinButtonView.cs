/*
 * Unity view for the spin button, bound to ISpinButtonPM events. Injection only stores the
 * dependencies and sets initialised. The Button lookup and event subscription wait for the first
 * OnEnable after injection, and needsComponentInitialization makes them happen just once. Enable
 * and disable toggle interactable and swap the optional state objects. Show and hide toggle the
 * GameObject. Spin plays a sound and calls the executor.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SpinButton
{
    [RequireComponent(typeof(Button))]
    public class SpinButtonView : MonoBehaviour
    {
        [SerializeField]
        private GameObject enabledStateObject;

        [SerializeField]
        private GameObject disabledStateObject;

        private Button button;
        private ISpinButtonExecutor spinButtonExecutor;
        private ISpinButtonPM spinButtonPM;
        private IAudioSource audioSource;
        private IAudioClipModel audioModel;
        /// <summary>
        /// Together with initialised, this guards OnEnable so listeners are added only once, even
        /// though OnHideRequested and OnShowRequested deactivate and reactivate the GameObject
        /// repeatedly. Without it, each reactivation would add duplicate subscriptions.
        /// </summary>
        private bool needsComponentInitialization = true;
        private bool initialised;

        [Inject]
        public void Init(
            ISpinButtonExecutor spinButtonExecutor,
            ISpinButtonPM spinButtonPM,
            IAudioClipModel audioModel,
            IAudioSources audioSources)
        {
            this.spinButtonExecutor = spinButtonExecutor;
            this.spinButtonPM = spinButtonPM;
            this.audioModel = audioModel;
            audioSource = audioSources.SoundEffects;
            initialised = true;
        }

        private void OnEnable()
        {
            // If OnEnable runs before injection, nothing is wired, and wiring waits for the next
            // OnEnable after Init. Events the model raises before then are not received.
            if (initialised && needsComponentInitialization)
            {
                button = GetComponent<Button>();

                AddListeners();
                needsComponentInitialization = false;
            }
        }

        private void AddListeners()
        {
            spinButtonPM.DisableRequested += OnDisableButtonRequested;
            spinButtonPM.EnableRequested += OnEnableButtonRequested;
            spinButtonPM.ShowRequested += OnShowRequested;
            spinButtonPM.HideRequested += OnHideRequested;
        }

        private void OnEnableButtonRequested()
        {
            button.interactable = true;

            if (enabledStateObject && disabledStateObject)
            {
                disabledStateObject.gameObject.SetActive(false);
                enabledStateObject.gameObject.SetActive(true);
            }
        }

        private void OnDisableButtonRequested()
        {
            button.interactable = false;

            if (enabledStateObject && disabledStateObject)
            {
                enabledStateObject.gameObject.SetActive(false);
                disabledStateObject.gameObject.SetActive(true);
            }
        }

        private void OnHideRequested()
        {
            // Deactivating the GameObject keeps its subscriptions, so a later ShowRequested can
            // still reactivate it.
            gameObject.SetActive(false);
        }

        private void OnShowRequested()
        {
            gameObject.SetActive(true);
        }

        public void Spin()
        {
            audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.SpinButtonTouched.ToString()));
            spinButtonExecutor.RequestSpin();
        }
    }
}
