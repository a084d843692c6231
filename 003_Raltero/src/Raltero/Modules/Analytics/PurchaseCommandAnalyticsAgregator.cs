/*
 * Turns the four purchase-command outcome signals (begin, fail, complete and cancelled) into
 * analytics events. The constructor subscribes one handler per signal on the bus. Each handler
 * asks the shared PurchaseAnalyticsAggregator for the purchase fields, puts campaign and general
 * player data in front of them, adds the button name and sends one AnalyticSignal. The event group
 * comes from the signal's deep-link source, and the event code is the purchase aggregator's
 * PurchaseEventCode. No state is kept between events, so the handlers do not depend on arriving in
 * any order.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Listens to PurchaseCommand signals and sends them to Analytics.
    /// </summary>
    public class PurchaseCommandAnalyticsAgregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly PurchaseAnalyticsAggregator _purchaseAnalyticsAggregator;

        /// <summary>
        /// Event-group names returned by GetEventGroupString; POPUP is also the fallback for any
        /// source that has no case of its own.
        /// </summary>
        private const string SourceSwrve = "POPUP";
        private const string SourceJumbotron = "JUMBOTRON";
        private const string SourcePush = "PUSHNOTIFICATION";
        /// <summary>
        /// Key under which every purchase event carries the signal's CampaignId.
        /// </summary>
        private const string CampaignId = "popup_id";

        public PurchaseCommandAnalyticsAgregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
                                            IAnalyticsService analyticsService, PurchaseAnalyticsAggregator purchaseAnalyticsAggregator)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _bus = bus;
            _analyticsService = analyticsService;
            _purchaseAnalyticsAggregator = purchaseAnalyticsAggregator;

            // Subscriptions start only when the container builds this object, so a signal raised
            // before then is not reported.
            _bus.Subscribe<PurchaseCommandBeginSignal>(PurchaseBegin);
            _bus.Subscribe<PurchaseCommandFailSignal>(PurchaseFail);
            _bus.Subscribe<PurchaseCommandCompleteSignal>(PurchaseComplete);
            _bus.Subscribe<PurchaseCommandCancelledSignal>(PurchaseCancelled);
        }

        private void PurchaseBegin(PurchaseCommandBeginSignal signal)
        {
            // The purchase aggregator builds the stage-specific fields, and the stage name passed
            // to AnalyticSignal below (BEGIN) must match the aggregator method called here.
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseBegin(signal.PurchaseSignal);
            // Campaign and general context come first and the purchase fields second; ui_element
            // is added after the merge, so neither part may already contain that key.
            var data = AnalyticDataUtils.ConcatData(GetSwrveDatapoints(signal), purchaseDataPoints);
            data.Add("ui_element", signal.ButtonName);

            var analyticSignal = new AnalyticSignal(GetEventGroupString(signal.Source), _purchaseAnalyticsAggregator.PurchaseEventCode, "BEGIN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PurchaseFail(PurchaseCommandFailSignal signal)
        {
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseFail(signal.PurchaseSignal);
            var data = AnalyticDataUtils.ConcatData(GetSwrveDatapoints(signal), purchaseDataPoints);
            data.Add("ui_element", signal.ButtonName);

            var analyticSignal = new AnalyticSignal(GetEventGroupString(signal.Source), _purchaseAnalyticsAggregator.PurchaseEventCode, "FAIL", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PurchaseComplete(PurchaseCommandCompleteSignal signal)
        {
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseSuccess(signal.PurchaseSignal);
            var data = AnalyticDataUtils.ConcatData(GetSwrveDatapoints(signal), purchaseDataPoints);
            data.Add("ui_element", signal.ButtonName);

            var analyticSignal = new AnalyticSignal(GetEventGroupString(signal.Source), _purchaseAnalyticsAggregator.PurchaseEventCode, "SUCCESS", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PurchaseCancelled(PurchaseCommandCancelledSignal signal)
        {
            // Unlike the other three stages, cancellation passes no signal payload to the purchase
            // aggregator.
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseCancelled();
            var data = AnalyticDataUtils.ConcatData(GetSwrveDatapoints(signal), purchaseDataPoints);
            data.Add("ui_element", signal.ButtonName);

            var analyticSignal = new AnalyticSignal(GetEventGroupString(signal.Source), _purchaseAnalyticsAggregator.PurchaseEventCode, "CANCEL", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        /// <summary>
        /// Builds the shared context for every purchase event: popup_id from the signal, followed
        /// by general, balance, progression and app-location data, which are requested from the
        /// general aggregator again on each call.
        /// </summary>
        private Dictionary<string, object> GetSwrveDatapoints(PurchaseCommandBaseSignal signal)
        {
            var data = new Dictionary<string, object>
            {
                {CampaignId, signal.CampaignId}
            };

            data = AnalyticDataUtils.ConcatData(data,
                                                _generalDataAggregator.GetGeneralDatapoints(),
                                                _generalDataAggregator.GetBalanceDatapoints(),
                                                _generalDataAggregator.GetProgressionDatapoints(),
                                                _generalDataAggregator.GetAppLocationDataPoints());

            return data;
        }

        /// <summary>
        /// Maps the deep-link source to an event group. For example, Jumbotron gives JUMBOTRON and
        /// PushNotification gives PUSHNOTIFICATION, while PromoPopup, AppInternal or any other
        /// value gives POPUP, so a new enum member lands in POPUP unless a case is added.
        /// </summary>
        private string GetEventGroupString(Services.DeepLinks.DeepLinkSource source)
        {
            switch (source)
            {
                case Services.DeepLinks.DeepLinkSource.Jumbotron:
                    return SourceJumbotron;

                case Services.DeepLinks.DeepLinkSource.PromoPopup:
                case Services.DeepLinks.DeepLinkSource.AppInternal:
                    return SourceSwrve;

                case Services.DeepLinks.DeepLinkSource.PushNotification:
                    return SourcePush;

                default:
                    return SourceSwrve;
            }
        }
    }
}
