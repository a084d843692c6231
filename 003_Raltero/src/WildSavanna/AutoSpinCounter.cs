using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using TMPro;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
	public sealed class AutoSpinCounter : Raltero.Slots.Keypad.BaseKeypadElement
	{
		[SerializeField] private TMP_Text _spinCounter;	 // The number of spins left 
		[SerializeField] private TMP_Text _spinButtonText;

		private IAutospinPresenter _presenter; // Reference to the object handling auto-spin

		public override Raltero.Slots.Keypad.KeypadElementID ID { get { return Raltero.Slots.Keypad.KeypadElementID.REMAINING_FREESPINS_BOX_SKIP; } }

		[Inject]
		public void Init (IAutospinPresenter presenter) // Called by dependency injection upon instantiation
		{
			_presenter = presenter;

			presenter.AutoplayStateUpdated += OnAutoplayStateUpdated; // Add a callback for when autospin state is updated
		}

		/// <summary>
		/// The counter and the button label are always opposites, so exactly one of them shows at a
		/// time.
		/// </summary>
		private void OnAutoplayStateUpdated (bool autoSpinEnabled) // Enable/disable UI elements when the autospin state changes
		{
			_spinCounter.enabled = autoSpinEnabled;
			_spinButtonText.enabled = !autoSpinEnabled;
		}

		private void OnDestroy()
		{
			// Init may never have run, leaving _presenter null.
			if (_presenter != null)
			{
				_presenter.AutoplayStateUpdated -= OnAutoplayStateUpdated; // Remove the callback to prevent memory leaks
			}
		}
	}
}
