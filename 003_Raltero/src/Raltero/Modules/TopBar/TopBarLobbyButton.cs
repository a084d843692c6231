/*
 * Top-bar back button that reacts to the device back button when no popup is open, and takes its
 * label from the HUD controller on screen change. Inside a game it asks for confirmation; on leave
 * it returns to the current machine's sublobby or to the dashboard, depending on a tutorial flag.
 * Outside a game it returns to the dashboard only in listed orchestrator states. Back handling is
 * removed while a paytable is open. Every return plays a HUD transition, waits a configured time,
 * then fires the orchestrator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame.Logger;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.WelveTro;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.Hud;
using Raltero.Modules.Sublobby;
using Raltero.Modules.GrandUsers;
using TMPro;
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.TopBar
{
    public class TopBarLobbyButton : MonoBehaviour
    {
        /// <summary>
        /// Seconds between the dashboard HUD transition and firing the dashboard trigger.
        /// </summary>
        [SerializeField] private float _backToDashboardTime = 1f;
        /// <summary>
        /// Seconds between the lobby HUD transition and requesting the machine config.
        /// </summary>
        [SerializeField] private float _backToLobbyTime = 1f;
        [SerializeField] private string _leaveGameConfirmationTitle;
        [SerializeField] private string _leaveGameConfirmationText;
        [SerializeField] private TMP_Text _text;
        /// <summary>
        /// Orchestrator states in which back, outside a game, goes to the dashboard; an empty array
        /// disables that path.
        /// </summary>
        [SerializeField] private string[] _backButtonProxyStatesAllowed;

        private IBackButtonProxy _backButtonProxy;
        private IOrchestrator _orchestrator;
        private IPopupService _popupService;
        private ISublobbyActivationService _sublobbyLoader;
        private ISublobbyActivationModel _sublobbyModel;
        private IGameActivationModel _gameModel;
        private LocationUtil _locationUtil;
        private IHudController _hudController;
        private SignalBus _signalBus;
        private GameConfigurationHelper _gameConfigHelper;
        private IGrandUser _user;

        [Inject]
        private void Init(IBackButtonProxy backButtonProxy, IOrchestrator orchestrator,
            IPopupService popupService, ISublobbyActivationService sublobbyLoader, ISublobbyActivationModel sublobbyModel,
            IGameActivationModel gameModel, LocationUtil locationUtil, IHudController hudController, SignalBus signalBus, GameConfigurationHelper gameConfigHelper, IGrandUser user)
        {
            _backButtonProxy = backButtonProxy;
            _orchestrator = orchestrator;
            _popupService = popupService;
            _sublobbyLoader = sublobbyLoader;
            _sublobbyModel = sublobbyModel;
            _gameModel = gameModel;
            _locationUtil = locationUtil;
            _hudController = hudController;
            _signalBus = signalBus;
            _gameConfigHelper = gameConfigHelper;
            _user = user;
        }

        private void Start()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups += OnBackButtonPressed;
            // ScreenChanged also supplies the label text for this button.
            _hudController.ScreenChanged += UpdateButtonText;

            _signalBus.Subscribe<PaytableOpenedSignal>(OnPaytableOpened);
            _signalBus.Subscribe<PaytableClosedSignal>(OnPaytableClosed);
        }

        private void UpdateButtonText(string screenId, string lobbyButtonText)
        {
            // Empty or whitespace text keeps the previous label.
            if (!string.IsNullOrWhiteSpace(lobbyButtonText))
            {
                _text.text = lobbyButtonText;
            }
        }
        
        private void OnPaytableOpened()
        {
            // Removing the handler keeps back presses from leaving while the paytable is shown;
            // OnPaytableClosed adds it again.
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups -= OnBackButtonPressed;
        }

        private void OnPaytableClosed()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups += OnBackButtonPressed;
        }

        public void OnBackButtonPressed()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // The game check comes first, so the allowed-states list applies only outside a game.
            if (_gameModel.IsInGame)
            {
                // Of the two callbacks only the second is given, and it chooses where to go.
                _popupService.ShowYesNoDialog(_leaveGameConfirmationTitle, _leaveGameConfirmationText, "STAY",
                    "LEAVE",
                    null, () =>
                    {
                        // Users who completed the "dashboardSecond" tutorial step return toward a
                        // lobby; the rest go to the dashboard.
                        if(_user.IsFTUEComplete("dashboardSecond"))
                            StartCoroutine(GoToLobby());
                        else
                            StartCoroutine(GoToDashboard());
                    }, null, false);
            }
            else if(Array.IndexOf(_backButtonProxyStatesAllowed, _orchestrator.State) >= 0)
            {
                // IndexOf returns a non-negative index only when the current orchestrator state is
                // in the list.
                StartCoroutine(GoToDashboard());
            }
        }

        /// <summary>
        /// Coroutine: plays the lobby transition, waits _backToLobbyTime, then asks for the current
        /// machine's config.
        /// </summary>
        IEnumerator GoToLobby()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _hudController.GoBackToLobby();
            yield return new WaitForSeconds(_backToLobbyTime);
            // The config arrives by callback. A non-empty Sublobby reloads that sublobby with the
            // current location; otherwise the dashboard loads, the same as GoToDashboard but
            // without its transition.
            _gameConfigHelper.GetCurrentMachineConfig(config =>
            {
                if(!string.IsNullOrEmpty(config.Sublobby))
                {
                    _sublobbyLoader.LoadSublobby(config.Sublobby, _locationUtil.CurrentLocation);
                }
                else
                {
                    _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, String.Empty, String.Empty);
                }
            });
        }

        /// <summary>
        /// Coroutine: plays the dashboard transition, waits _backToDashboardTime, then fires the
        /// internal dashboard trigger with empty arguments.
        /// </summary>
        IEnumerator GoToDashboard()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _hudController.GoBackToDashboard();
            yield return new WaitForSeconds(_backToDashboardTime);
            _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, String.Empty, String.Empty);
        }

        private void OnDestroy()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups -= OnBackButtonPressed;
            _hudController.ScreenChanged -= UpdateButtonText;

            // TryUnsubscribe does not fail when a signal is not subscribed, which matters if Start
            // never ran.
            _signalBus.TryUnsubscribe<PaytableClosedSignal>(OnPaytableClosed);
            _signalBus.TryUnsubscribe<PaytableOpenedSignal>(OnPaytableOpened);
        }
    }
}
