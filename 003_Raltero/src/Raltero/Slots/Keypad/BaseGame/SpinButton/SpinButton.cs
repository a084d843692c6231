/*
 * Keypad element whose Spin method plays the spin-button sound and then asks the injected
 * ISpinButtonExecutor to request a spin. No state is checked first, so each call produces both the
 * sound and the request.
 */
using Raltero.Slots.Audio;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SpinButton
{
    public class SpinButton : BaseButtonElement
    {
        private ISpinButtonExecutor spinButtonExecutor;
        private IAudioSource audioSource;
        private IAudioClipModel audioModel;
        
        [Inject]
        public void Init(
            ISpinButtonExecutor spinButtonExecutor,
            IAudioClipModel audioModel,
            IAudioSources audioSources)
        {
            this.spinButtonExecutor = spinButtonExecutor;
            this.audioModel = audioModel;
            audioSource = audioSources.SoundEffects;
        }

        public override KeypadElementID ID => KeypadElementID.SPIN_BUTTON;

        public void Spin()
        {
            audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.SpinButtonTouched.ToString()));
            spinButtonExecutor.RequestSpin();
        }
    }
}
