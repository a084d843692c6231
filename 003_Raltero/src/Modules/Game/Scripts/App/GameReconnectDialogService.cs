/*
 * Shows a connection-error yes/no dialog for games. The reconnect button runs the caller's
 * callback. The lobby button runs the cancel callback and then a coroutine that leaves the game.
 * That coroutine asks the HUD to go back to the lobby, waits a configured time, and then fetches
 * the current machine config. It loads the machine's sublobby only when one is set and the
 * orchestrator is still in the GAME state. Otherwise it fires the internal dashboard trigger.
 */
using System.Collections;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.Common.Logger;
using Raltero.WelveTro;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.Hud;
using Raltero.Modules.Rewards;
using Raltero.Modules.Sublobby;
using Frame.Orchestration;
using UnityEngine;


namespace Modules.Game.Scripts.App
{
    public class GameReconnectDialogService : IGameReconnectDialogService, IReconnectDialogService
    {
        
        private readonly IPopupService _screenManager;
        private readonly LocationUtil _locationUtil;
        private readonly IOrchestrator _orchestrator;
        private readonly CoroutineProxy _coroutineProxy;
        private readonly IHudController _hudController;
        private readonly GameConfigurationHelper _gameConfigHelper;
        private readonly ISublobbyActivationService _sublobbyLoader;
        /// <summary>
        /// Seconds to wait between the HUD's back-to-lobby request and the config lookup.
        /// </summary>
        private readonly float _backToLobbyTime;

        public GameReconnectDialogService(IPopupService screenManager, LocationUtil
            locationUtil, IOrchestrator orchestrator, CoroutineProxy coroutineProxy, IHudController hudController, GameConfigurationHelper gameConfigHelper, ISublobbyActivationService sublobbyLoader, float backToLobbyTime)
        {
            _screenManager = screenManager;
            _locationUtil = locationUtil;
            _orchestrator = orchestrator;
            _coroutineProxy = coroutineProxy;
            _hudController = hudController;
            _gameConfigHelper = gameConfigHelper;
            _sublobbyLoader = sublobbyLoader;
            _backToLobbyTime = backToLobbyTime;
        }

        public void ShowReconnectDialog(System.Action reconnectCallback, System.Action cancelCallback = null, string seamResponse ="", string message = "")
        {
            RalteroLog.LeaveBreadcrumbTrail();
            
            _screenManager.ShowYesNoDialog("Connection error",
                "We're having some trouble connecting to our servers. Would you like to retry?",
                "Reconnect", "Lobby",
                () =>
                {
                    // Only the callback runs on reconnect. Any retry is left to the caller, and a
                    // null callback is allowed.
                    reconnectCallback?.Invoke();
                }, () =>
                {
                    cancelCallback?.Invoke();
                    
                    // Fall back to lobby/sublobby
                    _coroutineProxy.StartCoroutine(GoToLobby());
                }, null, false, true, true);

        }

        private IEnumerator GoToLobby()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _hudController.GoBackToLobby();
            
            // Wait a bit to make sure we avoid triggering the double transition issue
            yield return new WaitForSeconds(_backToLobbyTime);
            
            // Pass callback to wait for getCurrentGameConfigResponse to return fallback plain lobby if necessary
            _gameConfigHelper.GetCurrentMachineConfig((GameMachineRewardProduct config) =>
            {
                // If the game does appear in the config and a sublobby is provided, use the sublobby loader
                if (config != null && !string.IsNullOrEmpty(config.Sublobby) && _orchestrator.State == GrandState.GAME)
                {
                    _sublobbyLoader.LoadSublobby(config.Sublobby, _locationUtil.CurrentLocation);
                }
                else
                {
                    _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
                }
            }, false);
        }
    }

}
