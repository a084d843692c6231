/*
 * Reports the store's lifecycle as STORE analytics events: trigger, display, close, product
 * selection and the four purchase stages. Three fields carry state between signals. The expected
 * order is ShopTriggered first, which records the trigger and start time. ShopDisplayed follows
 * and measures the load time from that start, and ShopElementSelected records the tap area before
 * any purchase signal. The purchase handlers take the stage fields from the shared
 * PurchaseAnalyticsAggregator, add the timer and tap area, and merge them after the shop context
 * from GetShopDataPoints.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Listens to shop signals and sends them to Analytics.
    /// </summary>
    public class ShopAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly PurchaseAnalyticsAggregator _purchaseAnalyticsAggregator;

        /// <summary>
        /// Trigger of the most recent shop opening; it is null until the first ShopTriggered and is
        /// reused by every later event until the next one.
        /// </summary>
        private string _lastTrigger;
        /// <summary>
        /// Realtime timestamp, in seconds, of the last ShopTriggered; it is 0 until one arrives.
        /// </summary>
        private float _loadingTimeSeconds;
        /// <summary>
        /// Tap area of the latest selected product, carried into the purchase events that follow.
        /// It is null if no product has been selected yet.
        /// </summary>
        private string _lastTapArea;

        private const string StoreEventGroup = "STORE";

        public ShopAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
                                       IAnalyticsService analyticsService, PurchaseAnalyticsAggregator purchaseAnalyticsAggregator)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _bus = bus;
            _analyticsService = analyticsService;
            _purchaseAnalyticsAggregator = purchaseAnalyticsAggregator;

            _bus.Subscribe<ShopTriggeredSignal>(ShopTriggered);
            _bus.Subscribe<ShopDisplayedSignal>(ShopDisplayed);
            _bus.Subscribe<ShopClosedSignal>(ShopClosed);
            _bus.Subscribe<ShopElementSelectedSignal>(ShopElementSelected);
            _bus.Subscribe<ShopPurchaseBeginSignal>(ShopPurchaseBegin);
            _bus.Subscribe<ShopPurchaseFailSignal>(ShopPurchaseFail);
            _bus.Subscribe<ShopPurchaseCompletedSignal>(ShopPurchaseCompleted);
            _bus.Subscribe<ShopPurchaseCancelledSignal>(ShopPurchaseCancelled);
        }

        private void ShopTriggered(ShopTriggeredSignal signal)
        {
            _lastTrigger = signal.Trigger;
            // Start time for the load measurement in ShopDisplayed, so it must be set before that
            // handler runs.
            _loadingTimeSeconds = Time.realtimeSinceStartup;
            
            var data = GetShopDataPoints();

            var analyticSignal = new AnalyticSignal(StoreEventGroup, "TRIGGER", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopDisplayed()
        {
            // Elapsed time in milliseconds, rounded down. For example, a trigger at 10.2 s and
            // display at 10.7355 s give FloorToInt(535.5) = 535. With no prior trigger the start
            // is 0, so the result is the whole time since app start.
            var loadTimeMilliseconds = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);

            var data = GetShopDataPoints();
            data.Add("load_ms", loadTimeMilliseconds);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, "ENTER", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopClosed()
        {
            var data = GetShopDataPoints();

            var analyticSignal = new AnalyticSignal(StoreEventGroup, "CLOSE", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopElementSelected(ShopElementSelectedSignal signal)
        {
            _lastTapArea = signal.TapArea;
            // Product fields come from the purchase aggregator, and the row number, remaining
            // timer and tap area are added to that same dictionary before the shop context is put
            // in front of it.
            var data = _purchaseAnalyticsAggregator.GetPurchaseDataPoints(signal.Product);
            data.Add("ui_element", signal.RowNumber);

            data.Add("timer_left_ms", signal.TimeLeft);
            data.Add("tap_area", _lastTapArea);

            var concatData = AnalyticDataUtils.ConcatData(GetShopDataPoints(), data);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, "BUTTON", "CLICK", concatData);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopPurchaseBegin(ShopPurchaseBeginSignal signal)
        {
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseBegin(signal.PurchaseSignal);
            // These keys are added to the dictionary the aggregator returned, so what it returns
            // must not already contain timer_left_ms or tap_area.
            purchaseDataPoints.Add("timer_left_ms", signal.TimeLeft);
            purchaseDataPoints.Add("tap_area", _lastTapArea);

            var data = AnalyticDataUtils.ConcatData(GetShopDataPoints(), purchaseDataPoints);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "BEGIN", data);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopPurchaseFail(ShopPurchaseFailSignal signal)
        {
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseFail(signal.PurchaseSignal);
            purchaseDataPoints.Add("timer_left_ms", signal.TimeLeft);
            purchaseDataPoints.Add("tap_area", _lastTapArea);

            var data = AnalyticDataUtils.ConcatData(GetShopDataPoints(), purchaseDataPoints);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "FAIL", data);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopPurchaseCompleted(ShopPurchaseCompletedSignal signal)
        {
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseSuccess(signal.PurchaseSignal);
            purchaseDataPoints.Add("timer_left_ms", signal.TimeLeft);
            purchaseDataPoints.Add("tap_area", _lastTapArea);

            var data = AnalyticDataUtils.ConcatData(GetShopDataPoints(), purchaseDataPoints);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "SUCCESS", data);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ShopPurchaseCancelled(ShopPurchaseCancelledSignal signal)
        {
            // Cancellation passes no payload to the purchase aggregator; only the signal's timer
            // value is used.
            var purchaseDataPoints = _purchaseAnalyticsAggregator.PurchaseCancelled();
            purchaseDataPoints.Add("timer_left_ms", signal.TimeLeft);
            purchaseDataPoints.Add("tap_area", _lastTapArea);

            var data = AnalyticDataUtils.ConcatData(GetShopDataPoints(), purchaseDataPoints);

            var analyticSignal = new AnalyticSignal(StoreEventGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "CANCEL", data);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        /// <summary>
        /// Shop context for every store event: the last trigger, followed by general, balance,
        /// progression and app-location data, which are requested again on each call.
        /// </summary>
        private Dictionary<string, object> GetShopDataPoints()
        {
            var data = new Dictionary<string, object>
            {
                {"trigger", _lastTrigger}
            };

            data = AnalyticDataUtils.ConcatData(data,
                                                _generalDataAggregator.GetGeneralDatapoints(),
                                                _generalDataAggregator.GetBalanceDatapoints(),
                                                _generalDataAggregator.GetProgressionDatapoints(),
                                                _generalDataAggregator.GetAppLocationDataPoints());

            return data;
        }
    }
}
