/*
 * Reports the settings screen's open, button-click and close signals as SETTINGS analytics events.
 * Each handler starts from GetSettingsDataPoints (trigger, general and app-location data), adds
 * its own fields and sends one AnalyticSignal, and nothing is stored between events.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Listens to settings signals and sends them to Analytics.
    /// </summary>
    public class SettingsAnalyticsAgregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private const string SettingsEventGroup = "SETTINGS";

        public SettingsAnalyticsAgregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
                                     IAnalyticsService analyticsService)
        {
            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;

            _bus.Subscribe<SettingsScreenOpenSignal>(ScreenOpened);
            _bus.Subscribe<SettingsButtonClickedSignal>(ButtonClicked);
            _bus.Subscribe<SettingsScreenClosed>(ScreenClosed);
        }

        private void ScreenOpened(SettingsScreenOpenSignal signal)
        {
            var data = GetSettingsDataPoints(signal.Trigger);
            data.Add("ui_element", signal.ScreenID);
            // load_ms is the real time since app start, not the time taken to open this screen;
            // for example, 12.3456 s becomes RoundToInt(12345.6) = 12346.
            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));

            var analyticSignal = new AnalyticSignal(SettingsEventGroup, "SCREEN", "OPEN", data);

            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ButtonClicked(SettingsButtonClickedSignal signal)
        {
            var data = GetSettingsDataPoints(signal.Trigger);
            data.Add("ui_element", signal.ButtonID);
            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));

            var analyticSignal = new AnalyticSignal(SettingsEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        /// <summary>
        /// The close event carries no ui_element and a null subtype, so the screen ID appears only
        /// on the open event.
        /// </summary>
        private void ScreenClosed(SettingsScreenClosed signal)
        {
            var data = GetSettingsDataPoints(signal.Trigger);
            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));

            var analyticSignal = new AnalyticSignal(SettingsEventGroup, "CLOSE", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        /// <summary>
        /// Puts the signal's trigger first, then appends general and app-location data; unlike the
        /// shop and purchase events, balance and progression data are not included.
        /// </summary>
        private Dictionary<string, object> GetSettingsDataPoints(string trigger)
        {
            var data = new Dictionary<string, object>
            {
                {"trigger", trigger}
            };

            data = AnalyticDataUtils.ConcatData(data,
                                                _generalDataAggregator.GetGeneralDatapoints(),
                                                _generalDataAggregator.GetAppLocationDataPoints());
            return data;
        }
    }
}
