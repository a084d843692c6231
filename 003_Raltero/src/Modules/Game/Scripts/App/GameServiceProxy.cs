/*
 * Routes init and spin requests from games to the first registered provider that reports support
 * for the game ID, in list order. When none matches, every provider is asked to update its
 * supported games and the reconnect dialog is shown. Choosing reconnect repeats the same request,
 * so each retry checks the providers again and may show the dialog again. Spin responses reach
 * both the caller's callback and the OnSpinResponse event.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.Modules.Games;
// ReSharper disable once RedundantUsingDirective
using Frame.Widgets;

namespace Modules.Game.Scripts.App
{
    // Bridge with games that send message bus messages to app (in order to correctly resolve the IGameServiceProvider to use).
    public class GameServiceProxy : IGameInitService, IGameSpinRequestService
    {
        /// <summary>
        /// List order matters, because the first provider that supports a game handles it.
        /// </summary>
        private readonly List<IGameServiceProvider> _providers;

        // Reference of the reconnect service directly because (temporarily) the UI for slot is not available 
        // through a common UI widget.
        private readonly IGameReconnectDialogService _gameReconnectService;
        private readonly IGameActivationService _activationService;
        
        // Use this.OnSpinResponse to invoke the callback sent by message bus message because the original callback is marked obsolete.
        public event Action<Dictionary<string, object>> OnSpinResponse;

        public GameServiceProxy(List<IGameServiceProvider> providers, IGameReconnectDialogService gameReconnectService, IGameActivationService activationService)
        {
            _providers = providers;
            _gameReconnectService = gameReconnectService;
            _activationService = activationService;
        }

        private bool TryGetProviderForGame(string gameID, out IGameServiceProvider gameServiceProvider)
        {
            // Left null when no provider matches.
            gameServiceProvider = null;

            foreach (var provider in _providers)
            {
                if (provider.SupportGame(gameID))
                {
                    gameServiceProvider = provider;
                    return true;
                }
            }
            
            return false;
        }

        private void UpdateProvidersGameSupport()
        {
            foreach (var provider in _providers)
            {
                // Called before the dialog, so a reconnect retry checks the providers against
                // whatever support they report by then.
                provider.UpdateSupportedGames(null);
            }
        }

        public void RequestInitData(string gameID, Action<Dictionary<string, object>> OnInitCompleted, string featureConfigKey, string deviceId, string appVersion)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            if (TryGetProviderForGame(gameID, out IGameServiceProvider provider))
            {
                provider.InitService.RequestInitData(gameID, OnInitCompleted, featureConfigKey, deviceId, appVersion);
            }
            else
            {
                UpdateProvidersGameSupport();
                _gameReconnectService.ShowReconnectDialog(() =>
                {
                    RequestInitData(gameID, OnInitCompleted, featureConfigKey, deviceId, appVersion);
                }, () =>
                {
                    // Choosing the lobby sets the activation state to Started before the dialog
                    // service leaves the game.
                    _activationService.UpdateGameActivateState(GameActivationState.Started);
                }, "");
            }
        }

        public void RequestInitData(string gameID, Action<Dictionary<string, object>> OnInitCompleted)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            if (TryGetProviderForGame(gameID, out IGameServiceProvider provider))
            {
                provider.InitService.RequestInitData(gameID, OnInitCompleted);
            }
            else
            {
                UpdateProvidersGameSupport();
                _gameReconnectService.ShowReconnectDialog(() =>
                {
                    RequestInitData(gameID, OnInitCompleted);
                }, () =>
                {
                    _activationService.UpdateGameActivateState(GameActivationState.Started);
                });
            }
        }

        public void RequestSpin(SpinRequestMessage message, Action<Dictionary<string, object>> OnSpinResponse)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            if (TryGetProviderForGame(message.GameID, out IGameServiceProvider provider))
            {
                // The parameter hides the event name. The bare name is the caller's callback,
                // which runs first, and this.OnSpinResponse is the event.
                provider.SpinService.RequestSpin(message, (data) => {
                    OnSpinResponse?.Invoke(data);
                    this.OnSpinResponse?.Invoke(data);
                });
            }
            else
            {
                UpdateProvidersGameSupport();
                // The retry passes the same callback again. With no cancel callback, choosing the
                // lobby only leaves the game and doesn't change the activation state.
                _gameReconnectService.ShowReconnectDialog(() =>
                {
                    RequestSpin(message, OnSpinResponse);
                });
            }
        }
    }
}
