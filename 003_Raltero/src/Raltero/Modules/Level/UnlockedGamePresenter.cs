/*
 * Handles the unlocked-game popup: it loads the game icon, reports shown, play and play-later
 * choices as signals, and starts the chosen game. Playing closes the iris and the popup and then
 * waits the view's delay. After that it either unlocks and loads the game, or, when the SKU
 * matches the MillionaireMachine service's SKU, returns to the dashboard and presses the Winomatic
 * button once navigation arrives there. The view registers itself on injection, which subscribes
 * the handlers, and Dispose unsubscribes them.
 */
using System;
using System.Collections;
using Frame.AssetLoading;
using Frame.Orchestration;
using Frame.Utils;
using Raltero.Common.Logger;
using Raltero.WelveTro;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.MillionaireMachine;
using Raltero.Modules.Navigation;
using Raltero.Modules.UI.Iris;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Modules.Level
{
    public class UnlockedGamePresenter : Presenter<UnlockedGamePopupView>
    {
        /// <summary>
        /// Prefix for icon asset names: game ID "slots7" looks for "icons_slots7".
        /// </summary>
        private const string iconPrefix = "icons_";
        /// <summary>
        /// Logged as a handled exception, not thrown, when the icon asset is missing.
        /// </summary>
        public class IconNotFoundException : Exception
        {
            public IconNotFoundException(string iconName) : base("Icon for unlock machine dialog not found: " + iconName)
            {
            }
        }
        private IAssetLoadingService _assetLoadingService;
        private IGameActivationService _gameActivationService;
        private IGameActivationModel _gameActivationModel;
        private IUIIrisService _irisService;
        private CoroutineProxy _coroutineProxy;
        private IMillionaireMachineService _mmService;
        private IGrandUser _user;
        private IOrchestrator _orchestrator;
        private INavigationService _navigator;
        private SignalBus _bus;

        [Inject]
        private void Init(IAssetLoadingService assetLoadingService, IGameActivationService gameActivationService, IGameActivationModel gameActivationModel,
            IUIIrisService irisService, CoroutineProxy coroutineProxy, IMillionaireMachineService mmService, IGrandUser user, IOrchestrator orchestrator, INavigationService navigator,
            SignalBus bus)
        {
            _assetLoadingService = assetLoadingService;
            _gameActivationService = gameActivationService;
            _gameActivationModel = gameActivationModel;
            _irisService = irisService;
            _coroutineProxy = coroutineProxy;
            _mmService = mmService;
            _user = user;
            _orchestrator = orchestrator;
            _navigator = navigator;
            _bus = bus;
        }

        public override void RegisterView(UnlockedGamePopupView view)
        {
            base.RegisterView(view);
            view.OnGameSKUSet += OnGameSKUSet;
            view.OnPlayGameEvent += ViewOnOnPlayGameEvent;
            view.OnPlayLater += ViewOnPlayLaterClicked;
            // The shown signal fires at registration time.
            _bus.Fire(new LevelUpScreenShownSignal());
        }

        private void ViewOnOnPlayGameEvent(string gameID, string machineSku)
        {
            RalteroLog.LeaveBreadcrumbTrail("");
            _bus.Fire(new LevelUpPlayGameSignal());
            // Runs the play sequence on the injected CoroutineProxy.
            _coroutineProxy.StartCoroutine(StartPlayGame(gameID, machineSku));
        }

        private void ViewOnPlayLaterClicked()
        {
            _bus.Fire(new LevelUpPlayLaterSignal());
        }

        private IEnumerator StartPlayGame(string gameID, string machineSku)
        {
            RalteroLog.LeaveBreadcrumbTrail("");
            // Both close before the wait, so the game starts loading only after the popup's
            // closing delay.
            _irisService.Close();
            view.StartClosePopup();
            yield return new UnityEngine.WaitForSeconds(view.TimeUntilStartGame);

            // Any SKU other than the MillionaireMachine SKU is unlocked for the user and loaded by
            // ID, tagged with the unlock-popup source.
            if (machineSku != _mmService.MachineSku)
            {
                _user.UnlockMachine(machineSku);
                _gameActivationService.LoadGame(gameID, "unlock_game_popup", -1);
            }
            else
            {
                // Subscribing before firing the trigger lets the handler catch the dashboard
                // arrival; the handler removes itself once it sees it.
                _navigator.LocationChanged += OnGameLocationChanged;
                // Stores the current game's ID in the session under mm_from_where before leaving
                // it.
                _user.SetSessionValue("mm_from_where", _gameActivationModel.GameId);
                _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL);
            }
        }

        private void OnGameLocationChanged(string previous, string current)
        {
            // Other location changes are ignored and leave the subscription in place.
            if (current == GrandState.DASHBOARD)
            {
                _navigator.LocationChanged -= OnGameLocationChanged;
                // Searches the loaded scene; if no lobby controller exists, nothing is pressed.
                WinomaticLobbyController winomatic = Object.FindObjectOfType<WinomaticLobbyController>();
                if (winomatic != null)
                {
                    winomatic.OnWinomaticButtonPressed();
                }
            }
        }

        private void OnGameSKUSet(string gameSKU)
        {
            string iconName = iconPrefix + gameSKU;
            // A missing asset is logged and the icon is left unchanged.
            if (_assetLoadingService.AssetExists(iconName))
            {
                // The sprite arrives through a callback and is set on the view at that point.
                _assetLoadingService.Instantiate<UnityEngine.Sprite>(iconName, (UnityEngine.Sprite sp) =>
                {
                    view.SetGameIcon(sp);
                });
            }
            else
            {
                RalteroLog.LogHandledException(new IconNotFoundException(iconName));
            }
        }

        /// <summary>
        /// Removes the SKU and play handlers that RegisterView added.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            view.OnGameSKUSet -= OnGameSKUSet;
            view.OnPlayGameEvent -= ViewOnOnPlayGameEvent;
        }
    }
}
