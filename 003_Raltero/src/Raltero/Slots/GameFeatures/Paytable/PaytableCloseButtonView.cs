/*
 * Closes the paytable when the button handler fires, then plays the close sound on the
 * sound-effects source. The executor, audio source and clip model are set only by the Zenject Init
 * call, so the handler must not run before injection.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad;
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytableCloseButtonView : MonoBehaviour
	{
		private IPaytableExecutor executor;
		private IAudioSource audioSource;
		private IAudioClipModel audioModel;

		[Inject]
		public void Init(IPaytableExecutor executor, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.executor = executor;
			this.audioModel = audioModel;
			this.audioSource = audioSources.SoundEffects;
		}
		
		public void OnButtonClicked()
		{
			executor.ClosePaytable();
			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableClosedButtonTouched));
		}
	}
}
