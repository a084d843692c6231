/*
 * Connects WidgetView to the event service, navigation and tutorial notifications. RegisterView
 * subscribes to the service's popup-closed event and to location changes. It also shows the start
 * tutorial at once when the service reports FTUE. Dispose removes both subscriptions. Closing the
 * popup brings the widget back and restarts its auto-hide timer. Each arrival at the dashboard
 * queues a host notification for every tutorial step whose conditions hold and which the user has
 * not completed.
 */
using Frame.Authentication;

using Raltero.WelveTro;
using Raltero.Modules.Analytics;
using Raltero.Modules.DataPersistence;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Navigation;

using UniRx;

using UnityEngine;

namespace Raltero.Modules.WinnersRush
{
    public class WidgetPresenter : Presenter<WidgetView>
    {
        #region Non Serializable fields
        private IWinnersRushService _winnersRushService;
        private IHostNotificationsService _hostNotificationsService;
        private IGrandUser _grandUser;
        private INavigationService _navigationService;
        #endregion

        #region Constructors
        public WidgetPresenter(IWinnersRushService winnersRushService,
                               IHostNotificationsService hostNotificationsService,
                               IGrandUser grandUser,
                               INavigationService navigationService)
        {
            _winnersRushService = winnersRushService;
            _hostNotificationsService = hostNotificationsService;
            _grandUser = grandUser;
            _navigationService = navigationService;
        }
        #endregion

        #region Overriden PresenterBase methods
        public override void RegisterView(WidgetView view)
        {
            base.RegisterView(view);

            // The installer binds the service as a single instance and this presenter as
            // transient. These handlers therefore have to be removed in Dispose, or the service
            // would keep calling into a destroyed view.
            _winnersRushService.OnPopupClosed += OnPopupClosed;
            _navigationService.LocationChanged += OnLocationChanged;

            if (_winnersRushService.IsFTUE)
            {
                ShowStartFtue();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Runs after the popup opened by WidgetView.OnMoreClick closes. Clearing Hidden lets HUD
        /// show and hide requests reach the animator again. Then the toggle trigger fires and the
        /// auto-hide timer restarts in the locations that use it.
        /// </summary>
        private void OnPopupClosed()
        {
            view.Hidden = false;
            view.TriggerToggleAnim();
            view.StartTimerToHide();
        }

        /// <summary>
        /// Only arrivals at the dashboard check tutorials. The origin is not used.
        /// </summary>
        private void OnLocationChanged(string origin, string destination)
        {
            if (destination == GrandState.DASHBOARD)
            {
                CheckTutorials();
            }
        }

        /// <summary>
        /// Unlike CheckTutorials, this shows the start notification immediately instead of queueing
        /// it and points the tab arrow at the widget. It then marks the start step complete right
        /// after the show call. That is the same step CheckTutorials tests before queueing its own
        /// start notification.
        /// </summary>
        private void ShowStartFtue()
        {
            _grandUser.IsFTUEComplete(nameof(GrandFlow.winnersRushStart));
            view.SetActiveTabArrow(true);

            _hostNotificationsService.ShowNotification(view.FtueStartNotificationKey,
                                                       HostNotificationType.FTUE,
                                                       null,
                                                       null,
                                                       true,
                                                       false);
            _grandUser.CompleteFTUE(nameof(GrandFlow.winnersRushStart));
        }

        private void CheckTutorials()
        {
            // Read once so promotion and demotion use the same value. Positive queues the
            // promotion step, negative the demotion step, zero neither.
            var tierChange = _winnersRushService.GetTierChange();

            // Each queued step is marked complete only inside the callback handed to the
            // notification service, not when queued. A later arrival at the dashboard can
            // therefore queue a step again while it is still incomplete.
            if (!_grandUser.IsFTUEComplete(nameof(GrandFlow.winnersRushStart)))
            {
                view.SetActiveTabArrow(true);

                _hostNotificationsService.AddPendingNotification(view.FtueStartNotificationKey,
                                                                 HostNotificationType.FTUE,
                                                                 nameof(GrandFlow.winnersRushStart),
                                                                 () =>
                                                                 {
                                                                     _grandUser.CompleteFTUE(nameof(GrandFlow.winnersRushStart));
                                                                 });
            }

            // This step needs at least one current result. Its callback also shows the more arrow,
            // which fires the widget's toggle trigger when the animator is not in its idle state.
            if (_winnersRushService.CurrentResults.Count > 0 &&
                !_grandUser.IsFTUEComplete(nameof(GrandFlow.winnersRushEndOfEvent)))
            {
                _hostNotificationsService.AddPendingNotification(view.FtueEndOfEventNotificationKey,
                                                                 HostNotificationType.FTUE,
                                                                 nameof(GrandFlow.winnersRushEndOfEvent),
                                                                 () =>
                                                                 {
                                                                     view.SetActiveMoreArrow(true);
                                                                     _grandUser.CompleteFTUE(nameof(GrandFlow
                                                                                                        .
                                                                                                        winnersRushEndOfEvent));
                                                                 });
            }

            if (!_grandUser.IsFTUEComplete(nameof(GrandFlow.winnersRushPromotion)) &&
                tierChange > 0)
            {
                // The last argument names the new tier, built from the tier name and the plus
                // flag. For example, Gold with TrophyPlus true gives "Gold+", and Silver with it
                // false gives "Silver".
                var plus = _winnersRushService.LastFetchedData.TrophyPlus ? "+" : "";
                _hostNotificationsService.AddPendingNotification(view.FtuePromotionNotificationKey,
                                                                 HostNotificationType.FTUE,
                                                                 nameof(GrandFlow.winnersRushPromotion),
                                                                 () =>
                                                                 {
                                                                     _grandUser.CompleteFTUE(nameof(GrandFlow
                                                                                                        .
                                                                                                        winnersRushPromotion));
                                                                 },
                                                                 $"{_winnersRushService.LastFetchedData.TrophyTier}{plus}");
            }

            if (!_grandUser.IsFTUEComplete(nameof(GrandFlow.winnersRushDemotion)) &&
                tierChange < 0)
            {
                var plus = _winnersRushService.LastFetchedData.TrophyPlus ? "+" : "";
                _hostNotificationsService.AddPendingNotification(view.FtueDemotionNotificationKey,
                                                                 HostNotificationType.FTUE,
                                                                 nameof(GrandFlow.winnersRushDemotion),
                                                                 () =>
                                                                 {
                                                                     _grandUser.CompleteFTUE(nameof(GrandFlow
                                                                                                        .
                                                                                                        winnersRushDemotion));
                                                                 },
                                                                 $"{_winnersRushService.LastFetchedData.TrophyTier}{plus}");
            }
        }
        #endregion

        #region Overriden PresenterBase methods
        /// <summary>
        /// Removes the handlers added in RegisterView. WidgetView.OnDestroy calls this.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _winnersRushService.OnPopupClosed -= OnPopupClosed;
            _navigationService.LocationChanged -= OnLocationChanged;
        }
        #endregion
    }
}
