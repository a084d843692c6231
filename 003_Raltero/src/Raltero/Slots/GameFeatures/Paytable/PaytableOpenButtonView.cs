/*
 * Shows the paytable on click and mirrors the presenter's enabled flag onto the button's
 * appearance. Init subscribes to EnabledUpdated, so state changes reach this view only after
 * injection.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.NineSliceKeypad;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytableOpenButtonView : MonoBehaviour
	{
		private IPaytableExecutor executor;
		private IPaytableOpenButtonPM paytableOpenButtonPM;
		private IAudioSource audioSource;
		private IAudioClipModel audioModel;

		[Inject]
		public void Init(IPaytableExecutor executor, IPaytableOpenButtonPM paytableOpenButtonPM, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.executor = executor;
			this.paytableOpenButtonPM = paytableOpenButtonPM;
			this.paytableOpenButtonPM.EnabledUpdated += OnEnabledUpdated;
			this.audioSource = audioSources.SoundEffects;
			this.audioModel = audioModel;
		}
		
		public void OnButtonClicked()
		{
			executor.ShowPaytable();
		}

		public void OnEnabledUpdated(bool enabled)
		{
			// The flag is inverted because ButtonSwitch takes a disabled state. A ButtonSwitch
			// must sit on this same GameObject, or GetComponent returns null and the call throws.
			gameObject.GetComponent<ButtonSwitch>().SetDisabledState(!enabled);
		}
	}
}
