/*
 * Drives the sublobby screen. When the view registers, it opens the iris, subscribes to the view's
 * events, starts a crash-analytics user flow and fetches the machine list. On success the machines
 * go to the view and an in-app messaging event fires with the sublobby id. On failure the flow is
 * marked failed and a dialog sends the player back to the dashboard. A machine click closes the
 * iris toward the tile, stops further tile spawning, hides the HUD and then loads the game, while
 * an unlocked machine is recorded on the user.
 */
using System.Collections.Generic;
using Frame.Logger;
using Frame.Orchestration;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.WelveTro;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Hud;
using Raltero.Modules.Messaging;
using Raltero.Modules.UI.Iris;
using Raltero.Services.Experimentation.Models;
using UnityEngine;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyPresenter : Presenter<SublobbyView>
    {
        private readonly ISublobbyActivationService _sublobbyService;
        private readonly ISublobbyActivationModel _sublobbyModel;
        private readonly IPopupService _popupService;
        private readonly IGameActivationModel _gameModel;
        private readonly IGameActivationService _gameService;
        private readonly IHudController _hudController;
        private readonly IOrchestrator _orchestrator;
        private readonly IMessagingService _messagingService;
        private readonly List<IStoreProduct> _shopProducts;
        private IGrandUser _user;
        private IUIIrisService _iris;

        public SublobbyPresenter(ISublobbyActivationService sublobbyService,
                                 ISublobbyActivationModel sublobbyModel,
                                 IPopupService popupService,
                                 IOrchestrator orchestrator,
                                 IGameActivationModel gameModel,
                                 IGameActivationService gameService,
                                 IGrandUser user,
                                 IHudController hudController,
                                 IUIIrisService iris,
                                 IMessagingService messagingService)
        {
            this._sublobbyService = sublobbyService;
            this._sublobbyModel = sublobbyModel;
            this._popupService = popupService;
            this._gameModel = gameModel;
            this._orchestrator = orchestrator;
            this._gameService = gameService;
            this._user = user;
            this._hudController = hudController;
            this._iris = iris;
            this._messagingService = messagingService;
        }

        public override void RegisterView(SublobbyView view)
        {
            // Leaves a breadcrumb naming this method for crash reports.
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: @"C:\ciagent\workspace\WelveTro_release_3.1.0\WelveTro3_0\Assets\Modules\Sublobby\Scripts\App\SublobbyPresenter.cs", methodname: "RegisterView");
            this._iris.Open();
            // The view field used later in CheckIfIsGameAvailable and Dispose is not declared here
            // and comes from the base class.
            base.RegisterView(view);
            view.OnGameRequested += OnGameRequested;
            view.OnMachineUnlockedEvent += OnGameUnlocked;
            view.OnMachineClickedEvent += OnMachineClicked;

            RalteroLog.BeginUserFlow(SublobbyCrashAnalyticsFlow.Sublobby);

            // Both callbacks capture the view passed in here, so a late response still talks to
            // this view.
            this._sublobbyService.FetchMachines(() =>
                                                {
                                                    // success
                                                    view.SetItems(this._sublobbyModel.Machines);

                                                    // Fired only after a successful fetch and keyed by
                                                    // the sublobby id from the shared activation model.
                                                    this._messagingService.TriggerInappEvent(
                                                                                             "Lobby.SubLobby.Enter",
                                                                                             new Dictionary<string, string>
                                                                                             {
                                                                                                 ["SublobbyID"] = this._sublobbyModel.SublobbyId
                                                                                             },
                                                                                             true,
                                                                                             new[] { "Sublobby_screen" });
                                                },
                                                () =>
                                                {
                                                    // error
                                                    RalteroLog.FailUserFlow(SublobbyCrashAnalyticsFlow.Sublobby);
                                                    // Dismissing the dialog fires
                                                    // LOAD_DASHBOARD_INTERNAL on the orchestrator,
                                                    // leaving the sublobby.
                                                    this._popupService.ShowMessageDialog("Oops", "We couldn't load the machines.", "OK", () =>
                                                    {
                                                        this._orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL);
                                                    });
                                                });
        }

        private void OnMachineClicked(string gameId, Vector2 screenPosition, int index)
        {
            this.CheckIfIsGameAvailable(gameId, screenPosition, index);
        }

        private void OnGameRequested(string gameId)
        { }


        /// <summary>
        /// The index is the machine's position in the model list as found by SublobbyView. It is
        /// passed to LoadGame with a source tag made of the sublobby id plus "_sublobby", so an id
        /// of "vip" gives "vip_sublobby".
        /// </summary>
        public void CheckIfIsGameAvailable(string gameId, Vector2 screenPosition, int index)
        {
            // Only the x of the viewport position is kept. y is fixed at 0.5, so the iris closes
            // toward the vertical middle of the tile's column.
            var targetPoint = new Vector2(screenPosition.x, 0.5f);
            this._iris.Close(targetPoint);
            // Tells the view to stop spawning tiles while the game loads.
            this.view.StartGame();
            // The game is loaded only once the HUD has finished hiding.
            this._hudController.Hide(() =>
            {

                this._gameService.LoadGame(gameId, _sublobbyModel.SublobbyId + "_sublobby", index);
            });
        }

        /// <summary>
        /// Called from SublobbyView.OnDestroy. It ends the user flow started in RegisterView.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.view.OnGameRequested -= OnGameRequested;
            this.view.OnMachineUnlockedEvent -= OnGameUnlocked;
            RalteroLog.EndUserFlow(SublobbyCrashAnalyticsFlow.Sublobby);
        }

        private void OnGameUnlocked(string machineSku)
        {
            // Receives the product SKU raised by a machine view and records the unlock on the
            // user.
            _user.UnlockMachine(machineSku);
        }
    }
}
