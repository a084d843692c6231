/*
 * Presentation model between the autospin model and the autospin widget views. It forwards start
 * and cancel requests to the model, and it raises events for autoplay state, spins left, enabled
 * state and counter visibility. Starting autospins shows the counter and fires the spin signal.
 * When the model reports that autoplay has ended, hiding the counter waits for the reels
 * container's Completed event, if a reels PM was injected. Cancelling hides it at once. Dispose
 * unsubscribes from the model and clears all of its own events.
 */
using System;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	public class AutoSpinButtonPM : IAutoSpinButtonPM, IAutoSpinButtonExecutor, IDisposable
	{
		private IAutoSpinModel model;
		private IReelsContainerPM reelsPM;
		private SpinRequestedSignal spinRequestedSignalTrigger;

		public event Action<bool> AutoplayStateUpdated;
		public event Action<int> SpinLeftUpdated;
		public event Action<bool> EnabledUpdated;
		public event Action<bool> AutoSpinsCounterVisibilityRequested;

		[Inject]
		public void Init(IAutoSpinModel autoPlayModel, SpinRequestedSignal spinRequestedSignalTrigger, IReelsContainerPM reelsPM = null)
		{
			model = autoPlayModel;
			
			model.AutoSpinsUpdated += OnAutoSpinsUpdated;
			model.AutoSpinsCancelled += OnAutoSpinsCancelled;

			this.reelsPM = reelsPM;
			this.spinRequestedSignalTrigger = spinRequestedSignalTrigger;
		}

		public void RequestCancelAutoPlay()
		{
			model.CancelAutoSpins();
		}

		public void RequestStartAutoSpins(int spinsRequested)
		{
			model.RequestAutoSpins(spinsRequested);
			
			AutoSpinsCounterVisibilityRequested?.Invoke(true);

			// The counter is requested visible before the spin signal fires.
			spinRequestedSignalTrigger.Fire();
		}

		private void OnAutoSpinsUpdated()
		{
			AutoplayStateUpdated?.Invoke(model.IsAutoSpins);
			SpinLeftUpdated?.Invoke(model.SpinsLeft);

			if (!model.IsAutoSpins)
			{
				ScheduleRemoveAutospinsCounter();
			}
		}
		
		private void OnAutoSpinsCancelled()
		{
			RemoveAutospinCounter();
		}
		
		/// <summary>
		/// RemoveAutospinCounter unsubscribes itself, so each scheduling hides the counter once, on
		/// the next reels completion.
		/// </summary>
		private void ScheduleRemoveAutospinsCounter()
		{
			if (reelsPM != null)
			{
				reelsPM.Completed += RemoveAutospinCounter;
			}
		}

		public void Enable()
		{
			EnabledUpdated?.Invoke(true);
		}

		public void Disable()
		{
			EnabledUpdated?.Invoke(false);
		}

		/// <summary>
		/// Show and hide requests are sent only while the model reports autoplay active.
		/// </summary>
		public void HideAutoSpinCounter()
		{
			if (model.IsAutoSpins)
			{
				AutoSpinsCounterVisibilityRequested?.Invoke(false);
			}
		}

		public void ShowAutoSpinCounter()
		{
			if (model.IsAutoSpins)
			{
				AutoSpinsCounterVisibilityRequested?.Invoke(true);
			}
		}
		
		public void RemoveAutospinCounter()
		{
			if (reelsPM != null)
			{
				reelsPM.Completed -= RemoveAutospinCounter;
			}
			
			AutoSpinsCounterVisibilityRequested?.Invoke(false);
		}
		
		public void Dispose()
		{
			model.AutoSpinsUpdated -= OnAutoSpinsUpdated;
			model.AutoSpinsCancelled -= OnAutoSpinsCancelled;
			
			AutoplayStateUpdated = null;
			SpinLeftUpdated = null;
			EnabledUpdated = null;
			AutoSpinsCounterVisibilityRequested = null;
		}
	}
}
