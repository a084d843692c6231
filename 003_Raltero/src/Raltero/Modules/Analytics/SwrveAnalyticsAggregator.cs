/*
 * Turns Swrve popup, push and startup-timeout signals from the Zenject SignalBus into events sent
 * through IAnalyticsService. The constructor subscribes one handler per signal type. Each handler
 * builds a data-point dictionary: a small base set merged with app-location, general, balance and
 * progression data from GeneralDataAnalyticsAggregator. It then adds event-specific keys and sends
 * the result in the POPUP or PUSHNOTIFICATION group. One field, _loadingTimeSeconds, links the
 * calls: a trigger or timeout stamps the time, and a later show or push-open turns the elapsed
 * time into load_ms and resets the field to 0.
 */
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class SwrveAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly PurchaseAnalyticsAggregator _purchaseAnalyticsAggregator;
        private readonly IOrchestrator _orchestrator;

        private const string SwrveEventGroup = "POPUP";
        private const string PushNotificationGroup = "PUSHNOTIFICATION";
        /// <summary>
        /// Holds the real time in seconds since startup at the last trigger or timeout. A value of
        /// 0 means nothing is pending, and load_ms then counts from app startup.
        /// </summary>
        private float _loadingTimeSeconds = 0;

        public SwrveAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService,
            PurchaseAnalyticsAggregator purchaseAnalyticsAggregator, IOrchestrator orchestrator)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _bus = bus;
            _analyticsService = analyticsService;
            _purchaseAnalyticsAggregator = purchaseAnalyticsAggregator;
            _orchestrator = orchestrator;

            _bus.Subscribe<SwrvePopupTriggeredSignal>(SwrvePopupTriggered);
            _bus.Subscribe<SwrvePopupShownSignal>(SwrvePopupShown);
            _bus.Subscribe<SwrvePopupUserClickSignal>(SwrveUserClick);
            _bus.Subscribe<SwrvePopupClosedSignal>(SwrvePopupClosed);
            _bus.Subscribe<SwrvePushOpenedSignal>(SwrvePushClicked);
            _bus.Subscribe<SwrveStartupTimeoutSignal>(SwrveTimeout);
        }

        private void SwrveTimeout(SwrveStartupTimeoutSignal signal)
        {
            // Stamps the start of the load measurement, so a push-open that follows reports
            // load_ms from this timeout.
            _loadingTimeSeconds = Time.realtimeSinceStartup;
            
            var timeoutDataPoints = GetTimeoutDataPoints();
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(SwrveEventGroup, "CONFIGURATION", "FAIL", timeoutDataPoints));
        }
        private void SwrvePopupTriggered(SwrvePopupTriggeredSignal signal)
        {
            // Stamps the start time that SwrvePopupShown or SwrvePushClicked later reads.
            _loadingTimeSeconds = Time.realtimeSinceStartup;
            
            var triggeredDataPoints = GetSwrveDatapoints(signal.CampaignId);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(SwrveEventGroup, "TRIGGER", null, triggeredDataPoints));
        }

        private void SwrvePopupShown(SwrvePopupShownSignal signal)
        {
            var shownDataPoints = GetSwrveDatapoints(signal.CampaignId);
            // Example: triggered at 10.25 s and shown at 10.75 s gives 0.5 s times 1000, floored
            // to 500 ms.
            var loadedInTimeMilliSeconds = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            // Reset so that a later show without a new trigger measures from startup rather than
            // from this popup's trigger.
            _loadingTimeSeconds = 0;
            // Dictionary.Add throws if the key already exists, so the merged general data must not
            // already hold load_ms.
            shownDataPoints.Add("load_ms", loadedInTimeMilliSeconds);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(SwrveEventGroup, "SHOW", null, shownDataPoints));
        }

        private void SwrveUserClick(SwrvePopupUserClickSignal signal)
        {
            var clickDataPoints = GetSwrveDatapoints(signal.CampaignId);
            // The button name goes under ui_element; like load_ms, this key must not already be
            // present after the merge.
            clickDataPoints.Add("ui_element", signal.ButtonName);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(SwrveEventGroup, "BUTTON", "CLICK", clickDataPoints));
        }

        private void SwrvePopupClosed(SwrvePopupClosedSignal signal)
        {
            var closedDataPoints = GetSwrveDatapoints(signal.CampaignId);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(SwrveEventGroup, "CLOSE", "FAIL", closedDataPoints));
        }
        
        private void SwrvePushClicked(SwrvePushOpenedSignal signal)
        {
            var pushOpenedDataPoints = GetPushDataPoints();
            // Only triggers and timeouts set the start time. If a previous show reset it to 0,
            // this measures from app startup.
            var loadedInTimeMilliSeconds = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            _loadingTimeSeconds = 0;
            pushOpenedDataPoints.Add("load_ms", loadedInTimeMilliSeconds);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(PushNotificationGroup, "SHOW", null, pushOpenedDataPoints));
        }

        private Dictionary<string, object> GetTimeoutDataPoints()
        {
            // Differs from the popup and push sets only in having no popup_id and in setting
            // trigger to timeout.
            var swrveDatapoint = new Dictionary<string, object>
            {
                {"trigger", "timeout"}
            };

            swrveDatapoint = AnalyticDataUtils.ConcatData(swrveDatapoint,
                _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return swrveDatapoint;
        }

        private Dictionary<string, object> GetSwrveDatapoints(int campaignID)
        {
            // popup_id takes the campaign id from the signal, and trigger is fixed to pop_up for
            // all four popup events.
            var swrveDatapoint = new Dictionary<string, object>
            {
                {"popup_id", campaignID},
                {"trigger", "pop_up"}
            };

            swrveDatapoint = AnalyticDataUtils.ConcatData(swrveDatapoint,
                _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return swrveDatapoint;
        }
        
        private Dictionary<string, object> GetPushDataPoints()
        {
            // Same shape as the timeout set, but with trigger set to push_notification and no
            // popup_id.
            var pushDataPoints = new Dictionary<string, object>
            {
                {"trigger", "push_notification"}
            };

            pushDataPoints = AnalyticDataUtils.ConcatData(pushDataPoints,
                _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return pushDataPoints;
        }
    }
}
