/*
 * Keypad button element that opens the paytable by calling ShowPaytable on the injected paytable
 * executor. Init also stores the sound-effects source and clip model alongside the executor.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Paytable;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.Paytable 
{	
	public class PaytableButton : BaseButtonElement
	{
		private IPaytableExecutor executor;
        private IAudioSource audioSource;
        private IAudioClipModel audioModel;

        [Inject]
		public void Init(IPaytableExecutor executor, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.executor = executor;
            audioSource = audioSources.SoundEffects;
            this.audioModel = audioModel;
        }

        public override KeypadElementID ID => KeypadElementID.PAYTABLE_BUTTON;

        public void OpenPaytable()
		{
            executor.ShowPaytable();
        }
	}
}
