/*
 * Implements the presenter that AutoSpin uses. It forwards start and cancel requests to the
 * autospin model and passes each model update on as autoplay state and spins-left events. Starting
 * records the requested spins before firing the spin signal. Dispose unsubscribes from the model
 * and drops all listeners.
 */
using System;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.Services.SpinService.Signals;

namespace Raltero.Slots.Keypad.BaseGame.AutoPlay
{
	public class AutoSpinPresenter : IAutospinPresenter, IDisposable
	{
		private IAutoSpinModel model;
		private SpinRequestedSignal spinRequestedSignalTrigger;

		public event Action<bool> AutoplayStateUpdated;
		public event Action<int> SpinLeftUpdated;

		public AutoSpinPresenter(IAutoSpinModel autoPlayModel, SpinRequestedSignal spinRequestedSignalTrigger)
		{
			model = autoPlayModel;
			
			model.AutoSpinsUpdated += OnAutoSpinsUpdated;

			this.spinRequestedSignalTrigger = spinRequestedSignalTrigger;
		}

		public void RequestCancelAutoPlay()
		{
			model.CancelAutoSpins();
		}

		public void RequestStartAutoSpins(int spinsRequested)
		{
			model.RequestAutoSpins(spinsRequested);
			spinRequestedSignalTrigger.Fire();
		}

		private void OnAutoSpinsUpdated()
		{
			AutoplayStateUpdated?.Invoke(model.IsAutoSpins);
			SpinLeftUpdated?.Invoke(model.SpinsLeft);
		}

		public void Dispose()
		{
			model.AutoSpinsUpdated -= OnAutoSpinsUpdated;
			AutoplayStateUpdated = null;
			SpinLeftUpdated = null;
		}
	}
}
