/*
 * Opens a game by its id. Execute closes the iris UI, hides the HUD and, once the hide finishes,
 * asks the game activation service to load the game. Completion is reported through the signal's
 * callback when the activation model reports Idle or Started.
 */
using Raltero.Modules.Games;
using Raltero.Modules.Hud;
using Raltero.Modules.UI.Iris;
using Zenject;
using Frame.Logger;
using System;

namespace Raltero.Services.AppCommands
{
	public class OpenGameSignal
	{
		public readonly Action OnCompletedCallback;
		public readonly string gameId;

		public OpenGameSignal(string gameId, Action onCompletedCallback)
		{
			OnCompletedCallback = onCompletedCallback;
			this.gameId = gameId;
		}
	}

	public class OpenGameCommand
	{
		private OpenGameSignal _signal;
		private IGameActivationService _gameService;
		private IGameActivationModel _gameModel;
		private IHudController _hudController;
		private IUIIrisService _irisService;

		public OpenGameCommand(IGameActivationService gameService, IGameActivationModel gameModel,
			IHudController hudController, IUIIrisService irisService)
		{
			_gameModel = gameModel;
			_gameService = gameService;
			_hudController = hudController;
			_irisService = irisService;
			// The model subscription is made once per command instance, at construction, and
			// GameChanged removes it when it ends the wait.
			_gameModel.StateChanged += GameChanged;
		}

		public void Execute(OpenGameSignal signal)
		{
            RalteroLog.LeaveBreadcrumbTrail();

            // Kept so GameChanged, which runs later from the model event, can reach the callback.
            _signal = signal;

			_irisService.Close();

			// Loading starts only inside the Hide callback, so the game is requested after the HUD
			// has finished hiding.
			_hudController.Hide(() =>
			{
				_gameService.LoadGame(signal.gameId, "deep_link", -1);
			});
		}

		private void GameChanged(GameActivationState gameActivationState)
		{
			// Either Idle or Started ends the wait, so the callback fires whichever of the two the
			// load reaches.
			if (gameActivationState == GameActivationState.Idle || gameActivationState == GameActivationState.Started)
			{
				_gameModel.StateChanged -= GameChanged;
				_signal.OnCompletedCallback?.Invoke();
			}
		}
	}
}
