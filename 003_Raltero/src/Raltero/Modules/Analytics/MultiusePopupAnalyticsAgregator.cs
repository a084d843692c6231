/*
 * Reports the multi-use popup's show, button-click and close signals as "POPUP" analytics events.
 * Every event carries a fixed popup id and trigger, the popup message, and the general, balance,
 * progression and app-location datapoints. Clicks add the button name and SHOW adds a load time.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class MultiusePopupAnalyticsAgregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;

        private const string PopupEventGroup = "POPUP";

        /// <summary>
        /// Reference time for SHOW's load_ms; PopupShown resets it to 0 after each use, so each
        /// show measures from whatever value it holds.
        /// </summary>
        private float _loadingTimeSeconds;
        
        public MultiusePopupAnalyticsAgregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _bus = bus;
            _analyticsService = analyticsService;
            _bus.Subscribe<MultiusePopupShowSignal>(PopupShown);
            _bus.Subscribe<MultiusePopupButtonClickedSignal>(UserClick);
            _bus.Subscribe<MultiusePopupClosedSignal>(PopupClosed);
        }

        private void PopupShown(MultiusePopupShowSignal signal)
        {
            Dictionary<string, object> datapoints = GetDatapoints(signal.message);

            // Elapsed realtime becomes whole milliseconds, rounded down: 0.1234 s gives 123.
            int timeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            _loadingTimeSeconds = 0;

            datapoints.Add("load_ms", timeMs);


            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(PopupEventGroup, "SHOW", null, datapoints));
        }

        private void UserClick(MultiusePopupButtonClickedSignal signal)
        {
            Dictionary<string, object> datapoints = GetDatapoints(signal.message);
            datapoints.Add("ui_element", signal.buttonName);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(PopupEventGroup, "BUTTON", "CLICK",
                datapoints));
        }

        private void PopupClosed(MultiusePopupClosedSignal signal)
        {
            Dictionary<string, object> datapoints = GetDatapoints(signal.message);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(PopupEventGroup, "CLOSE", "CLOSE",
                datapoints));
        }

        private Dictionary<string, object> GetDatapoints(string message)
        {
            // The message is passed through as given; the other two values are the same for every
            // popup event.
            Dictionary<string, object> datapoints = new Dictionary<string, object>()
            {
                {"popup_id", "popup_dialog"},
                {"trigger", "internal_call"},
                {"message", message}
            };
            // The popup's own keys come first in the merge, followed by the app location, general,
            // balance and progression datapoints.
            datapoints = AnalyticDataUtils.ConcatData(datapoints, _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetGeneralDatapoints(), _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return datapoints;
        }
    }
}
