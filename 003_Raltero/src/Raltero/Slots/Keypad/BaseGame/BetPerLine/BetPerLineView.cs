/*
 * Bet-size display with increase and decrease buttons, driven by IBetSizePerLinePM. The PM pushes
 * a total bet to show, and each button is then enabled or disabled from the PM's CanIncrease and
 * CanDecrease flags. A separate request disables both buttons. Init wires the button clicks; each
 * click plays a sound only when its button is interactable, but always forwards to the PM, which
 * checks the limit itself.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.NineSliceKeypad;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.BetPerLine
{
	public class BetPerLineView : MonoBehaviour
	{
		[SerializeField]
		private TextFieldWrapper totalBetSize;
		[SerializeField]
		public ButtonSwitch DecreaseBetButton;
		[SerializeField]
		public ButtonSwitch IncreaseBetButton;
		
		[SerializeField]
		private CoinFormat coinFormat;
		
		private IBetSizePerLinePM pm;

		private IAudioSource audioSource;
		private IAudioClipModel audioModel;

		[Inject]
		public void Init(IBetSizePerLinePM pm, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.audioModel = audioModel;

			audioSource = audioSources.SoundEffects;
			this.pm = pm;

			pm.ShowBetSizeRequested += OnShowBetSizeRequested;
			pm.DisableRequested += OnDisableRequested;

			DecreaseBetButton.button.onClick.AddListener(DecreaseBet);
			IncreaseBetButton.button.onClick.AddListener(IncreaseBet);

		}

		public void OnShowBetSizeRequested(int value)
		{
			// The value is formatted with the serialized coin format before it is shown.
			totalBetSize.text = FormattingTools.FormatCoins(value, coinFormat);
			IncreaseBetButton.SetDisabledState(!pm.CanIncrease);
			DecreaseBetButton.SetDisabledState(!pm.CanDecrease);
		}

		public void OnDisableRequested()
		{
			IncreaseBetButton.SetDisabledState(true);
			DecreaseBetButton.SetDisabledState(true);
		}

		public void IncreaseBet()
		{
			// Only the sound depends on interactability; the PM call below runs either way.
			if (IncreaseBetButton.button.IsInteractable())
			{
				audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.BetIncreasedTouched.ToString()));
			}
			
			pm.IncreaseBetSize();
		}

		public void DecreaseBet()
		{
			if (DecreaseBetButton.button.IsInteractable())
			{
				audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.BetDecreasedTouched.ToString()));
			}
			
			pm.DecreaseBetSize();
		}
	}
}
