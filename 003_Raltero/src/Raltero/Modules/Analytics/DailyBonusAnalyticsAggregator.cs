/*
 * Turns the four daily-bonus signals from the Zenject SignalBus into DAILYBONUS analytic events:
 * TRIGGER, SHOW, BUTTON/CLICK and REWARD. Every event shares one set of datapoints, built from the
 * login streak plus the general, balance and progression data of the
 * GeneralDataAnalyticsAggregator. A trigger must arrive before the show. It stores both the streak
 * and the start time that SHOW uses to report how long the bonus took to appear.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics {

    public class DailyBonusAnalyticsAggregator {

        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Set only by the trigger signal and added to every later event. It stays 0 until the
        /// first trigger arrives.
        /// </summary>
        private int _currentLoginStreak;
        /// <summary>
        /// Realtime seconds when the bonus was triggered. SHOW subtracts it to get load_ms and then
        /// resets it to 0.
        /// </summary>
        private float _loadingTimeSeconds;

        private const string DailyBonusEventGroup = "DAILYBONUS";
        private const string LoginStreak = "login_streak";

        public DailyBonusAnalyticsAggregator(
            SignalBus bus,
            GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
            IAnalyticsService analyticsService) {

            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;

            _bus.Subscribe<DailyBonusTriggeredSignal>(DailyBonusTriggered);
            _bus.Subscribe<DailyBonusDisplayedSignal>(DailyBonusDisplayed);
            _bus.Subscribe<DailyBonusTapCollectSignal>(DailyBonusCollected);
            _bus.Subscribe<DailyBonusRewardSignal>(DailyBonusRewarded);
        }

        private void DailyBonusTriggered(DailyBonusTriggeredSignal signal) {
            _currentLoginStreak = signal.LoginStreak;
            _loadingTimeSeconds = Time.realtimeSinceStartup;
            var datapoints = GetDailyBonusDatapoints();
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(DailyBonusEventGroup, "TRIGGER", null, datapoints, false));
        }

        private void DailyBonusDisplayed() {
            // Example: a trigger at 12.5 s and a show at 13.2375 s give 0.7375 s. Times 1000 that
            // is 737.5, floored to 737 ms. If no trigger came before this show, the base is 0 and
            // the value counts from app start.
            var loadingTimeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            _loadingTimeSeconds = 0f;
            var datapoints = GetDailyBonusDatapoints();
            datapoints.Add("load_ms", loadingTimeMs);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(DailyBonusEventGroup, "SHOW", null, datapoints, false));
        }

        private void DailyBonusCollected(DailyBonusTapCollectSignal signal) {
            var datapoints = GetDailyBonusDatapoints();
            // The tap is logged as a BUTTON/CLICK event tagged with the collect element. It
            // carries the base token amount and the multiplier from the tap signal.
            datapoints.Add("ui_element", "daily_bonus_collect");
            datapoints.Add("coins_base_amount", signal.TokensBaseAmount);
            datapoints.Add("multiplier", signal.Multiplier);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(DailyBonusEventGroup, "BUTTON", "CLICK", datapoints, false));
        }

        private void DailyBonusRewarded(DailyBonusRewardSignal signal) {
            var datapoints = GetDailyBonusDatapoints();
            datapoints.Add("coins_gained", signal.TokensGained);
            datapoints.Add("mmachine_gained", signal.MedallionsGained);
            datapoints.Add("coins_base_amount", signal.TokensBaseAmount);
            datapoints.Add("multiplier", signal.Multiplier);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(DailyBonusEventGroup, "REWARD", null, datapoints, false));
        }

        /// <summary>
        /// Builds a new dictionary on each call, so each handler can add its own keys without
        /// touching other events. Dictionary.Add throws when a key is added twice, so a handler's
        /// keys must not clash with the merged data.
        /// </summary>
        private Dictionary<string, object> GetDailyBonusDatapoints() {
            var datapoints = new Dictionary<string, object> {
                {LoginStreak, _currentLoginStreak}
            };
            datapoints = AnalyticDataUtils.ConcatData(datapoints,
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return datapoints;
        }
    }

}
