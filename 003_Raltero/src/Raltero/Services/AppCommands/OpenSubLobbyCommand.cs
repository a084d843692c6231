/*
 * Opens a sublobby by name in the same steps as opening a game: close the iris UI, hide the HUD,
 * then load once the hide finishes. Completion is reported when the sublobby model reports
 * NotRequested or Started.
 */
using Raltero.Modules.Hud;
using Raltero.Modules.Sublobby;
using Raltero.Modules.UI.Iris;
using Zenject;
using Frame.Logger;
using System;

namespace Raltero.Services.AppCommands
{
	public class OpenSubLobbySignal
	{
		public readonly Action OnCompletedCallback;
		public readonly string sublobby;

		public OpenSubLobbySignal(string sublobby, Action onCompletedCallback)
		{
			this.sublobby = sublobby;
			OnCompletedCallback = onCompletedCallback;
		}
	}

	public class OpenSubLobbyCommand
	{
		private OpenSubLobbySignal _signal;
		private ISublobbyActivationService _sublobbyService;
		private ISublobbyActivationModel _sublobbyModel;
		private IHudController _hudController;
		private IUIIrisService _irisService;

		public OpenSubLobbyCommand(ISublobbyActivationService sublobbyService, ISublobbyActivationModel sublobbyModel,
			IHudController hudController, IUIIrisService irisService)
		{
			_sublobbyService = sublobbyService;
			_sublobbyModel = sublobbyModel;
			_hudController = hudController;
			_irisService = irisService;
		}

		public void Execute(OpenSubLobbySignal signal)
		{
            RalteroLog.LeaveBreadcrumbTrail();

            _signal = signal;
			// Subscribed in Execute before any loading starts, so state changes caused by the load
			// are not missed. SublobbyChanged removes one subscription when it ends the wait.
			_sublobbyModel.StateChanged += SublobbyChanged;

			_irisService.Close();

			_hudController.Hide(() =>
			{
				_sublobbyService.LoadSublobby(signal.sublobby, "");
			});
		}

		private void SublobbyChanged(SublobbyActivationState sublobbyActivationState)
		{
			// Either state ends the wait and fires the callback once for each subscription.
			if (sublobbyActivationState == SublobbyActivationState.NotRequested ||
			    sublobbyActivationState == SublobbyActivationState.Started)
			{
				_sublobbyModel.StateChanged -= SublobbyChanged;
				_signal.OnCompletedCallback?.Invoke();
			}
		}
	}
}
