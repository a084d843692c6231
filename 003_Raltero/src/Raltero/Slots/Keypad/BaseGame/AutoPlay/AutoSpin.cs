/*
 * Keypad autoplay button that switches between in-progress and idle visuals, shows the spins left
 * and opens or closes an animated panel of spin-count buttons. Start and cancel requests go to the
 * injected autospin presenter. The presenter's state and spins-left events update the visuals and
 * close the panel. While the panel is open, a left click whose selected object lies outside this
 * element's hierarchy closes it. Each open or close plays a sound and sets the panel buttons'
 * interactability.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.Audio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	public class AutoSpin : BaseButtonElement
	{
		[SerializeField]
		private GameObject AutoSpinInProgress;
		[SerializeField]
		private GameObject AutoSpinNotInProgress;
		[SerializeField]
		private Animator SelectionPanelAnimator;
		[SerializeField]
		private TextFieldWrapper SpinsLeftText;

		private IAutospinPresenter presenter;
		/// <summary>
		/// Guards open and close so each trigger and sound fires only on an actual change of state.
		/// </summary>
		private bool selectorOpened = false;

		private IAudioSource audioSource;
		private IAudioClipModel audioModel;

		[Inject]
		public void Init(IAutospinPresenter presenter, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.presenter = presenter;

			audioSource = audioSources.SoundEffects;
			this.audioModel = audioModel;

			presenter.AutoplayStateUpdated += OnAutoplayStateUpdated;
			presenter.SpinLeftUpdated += OnSpinLeftUpdated;
		}

		public void RequestAutospins(int spinsRequested)
		{
			presenter.RequestStartAutoSpins(spinsRequested);
			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplaySelection.ToString()));
		}

		/// <summary>
		/// Switches to the idle visuals and disables the button before cancelling, without waiting
		/// for the presenter's state event.
		/// </summary>
		public void RequestStopAutoSpin()
		{
			AutoSpinNotInProgress.SetActive(true);
			AutoSpinInProgress.SetActive(false);

			Disable();

			presenter.RequestCancelAutoPlay();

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

		private void OnAutoplayStateUpdated(bool isAutoplay)
		{
			AutoSpinInProgress.SetActive(isAutoplay);
			AutoSpinNotInProgress.SetActive(!isAutoplay);

			CloseSelector();
		}

		private void OnSpinLeftUpdated(int spinsLeft)
		{
			SpinsLeftText.text = spinsLeft.ToString();
			CloseSelector();
		}

		private void OpenSelector()
		{
			if (selectorOpened)
			{
				return;
			}

			// Passing true includes inactive buttons, so buttons under inactive objects are made
			// interactable too; the close loop only finds active ones.
			foreach (var button in SelectionPanelAnimator.GetComponentsInChildren<Button>(true))
			{
				button.interactable = true;
			}

			// Clearing a close trigger that is still pending keeps the animator from consuming it
			// right after the open.
			SelectionPanelAnimator.ResetTrigger("CloseAutoSpinPanel");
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

			foreach (var button in SelectionPanelAnimator.GetComponentsInChildren<Button>())
			{
				button.interactable = false;
			}

			SelectionPanelAnimator.SetTrigger("CloseAutoSpinPanel");
			selectorOpened = false;

			audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.AutoplayMenuClosed.ToString()));
		}

		/// <summary>
		/// Hide and Show toggle only the idle object; the in-progress object is left as it is.
		/// </summary>
		public override void Hide()
		{
			AutoSpinNotInProgress.SetActive(false);
		}

		public override void Show()
		{
			AutoSpinNotInProgress.SetActive(true);
		}

		public override void Update()
		{
			base.Update();

			if (!selectorOpened)
			{
				return;
			}

			if (!Input.GetMouseButtonDown(0))
			{
				return;
			}

			// A click that selects nothing counts as outside and closes the panel.
			var obj = EventSystem.current.currentSelectedGameObject;
			if (obj == null)
			{
				CloseSelector();
				return;
			}

			bool isAutoSpinItem = false;
			// GetComponentsInChildren includes this object's own transform and its active
			// descendants, so clicking the widget itself keeps the panel open.
			foreach (var child in GetComponentsInChildren<Transform>())
			{
				if (child == obj.transform)
				{
					isAutoSpinItem = true;
					break;
				}
			}

			if (!isAutoSpinItem)
			{
				CloseSelector();
			}
		}

		public override KeypadElementID ID { get { return KeypadElementID.AUTO_SPIN_WIDGET; } }

		/// <summary>
		/// Detaches from the presenter, which may outlive this view.
		/// </summary>
		private void OnDestroy()
		{
			presenter.AutoplayStateUpdated -= OnAutoplayStateUpdated;
			presenter.SpinLeftUpdated -= OnSpinLeftUpdated;
		}

	}
}
