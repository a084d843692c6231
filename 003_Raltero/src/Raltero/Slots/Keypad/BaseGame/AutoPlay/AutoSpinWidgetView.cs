/*
 * Unity view for the autospin widget, driven by IAutoSpinButtonPM. Init subscribes it to all four
 * PM events, and its start and stop requests go back to the PM with a sound. It opens and closes
 * the selection panel through animator triggers. Any autoplay state or spins-left update closes
 * the panel. The enabled state is applied through a ButtonSwitch, and the counter view is shown or
 * hidden when the PM requests it.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad.NineSliceKeypad;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	/// <summary>
	/// Ensures GetComponent&lt;Button&gt; in Init finds a button.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class AutoSpinWidgetView : MonoBehaviour
	{
		[SerializeField]
		private GameObject AutoSpinCounterView;
		[SerializeField]
		private GameObject SelectionPanel;
		[SerializeField]
		private Animator SelectionPanelAnimator;
		[SerializeField]
		private Text SpinsLeftText;

		private IAutoSpinButtonPM pm;
		private bool selectorOpened = false;

		private IAudioSource audioSource;
		private IAudioClipModel audioModel;

		private Button button;

		[Inject]
		public void Init(IAutoSpinButtonPM pm, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.pm = pm;

			audioSource = audioSources.SoundEffects;
			this.audioModel = audioModel;

			pm.AutoplayStateUpdated += OnAutoplayStateUpdated;
			pm.SpinLeftUpdated += OnSpinLeftUpdated;
			pm.EnabledUpdated += OnEnabledUpdated;
			pm.AutoSpinsCounterVisibilityRequested += OnAutoSpinsCounterRequested;

			button = GetComponent<Button>();
		}

		public void RequestAutospins(int spinsRequested)
		{
			pm.RequestStartAutoSpins(spinsRequested);
			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplaySelection.ToString()));
		}

		public void RequestStopAutoSpin()
		{
			pm.RequestCancelAutoPlay();

			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplayStopped.ToString()));
		}

		public void ToggleSpinSelectionPanel()
		{
			if (selectorOpened)
			{
				CloseSelector();
			}
			else
			{
				OpenSelector();
			}
		}

		/// <summary>
		/// The state value is ignored; any autoplay update only closes the panel.
		/// </summary>
		private void OnAutoplayStateUpdated(bool isAutoplay)
		{
			CloseSelector();
		}

		private void DeactivateAutoSpinsRemainingWidget()
		{
			AutoSpinCounterView.SetActive(false);
		}

		private void OnSpinLeftUpdated(int spinsLeft)
		{
			SpinsLeftText.text = spinsLeft.ToString();
			CloseSelector();
		}
		
		private void OnEnabledUpdated(bool enabled)
		{
			// The ButtonSwitch is looked up on each call, so it must sit on the same object as the
			// Button.
			button.GetComponent<ButtonSwitch>().SetDisabledState(!enabled);
		}
		
		private void OnAutoSpinsCounterRequested(bool enabled)
		{
			// A view with no counter assigned skips the request.
			if (AutoSpinCounterView != null)
			{
				AutoSpinCounterView.SetActive(enabled);
			}			
		}

		private void OpenSelector()
		{
			if (selectorOpened)
			{
				return;
			}

			SelectionPanelAnimator.SetTrigger("OpenAutoSpinPanel");
			selectorOpened = true;

			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplayMenuOpened.ToString()));
		}

		private void CloseSelector()
		{
			if (!selectorOpened)
			{
				return;
			}

			SelectionPanelAnimator.SetTrigger("CloseAutoSpinPanel");
			selectorOpened = false;

			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplayMenuClosed.ToString()));
		}
	}
}
