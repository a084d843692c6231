/*
 * Turns Winners Rush signals from the SignalBus into analytics events in the WINNERSRUSH group.
 * The constructor subscribes seven handlers. The trigger handler builds its data from
 * GetWinnersRushDataPoints; every other handler starts from GetCommonDataPoints, which adds the
 * six values of the signal's WinnersRushCommonData. Three fields carry state between events. The
 * trigger stored on TRIGGER is sent as trigger on every later event. The time stamped on TRIGGER
 * yields load_ms on ENTER. The tab from ENTER or SCREEN SHOW is reused as ui_element on
 * CHANGESCREEN and CLOSE. CLOSE clears the trigger and the tab.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class WinnersRushAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Null until the first trigger and empty after a close, so events sent in those states
        /// report trigger as null or empty.
        /// </summary>
        private string _lastTrigger;
        /// <summary>
        /// Set only by WinnersRushTriggered and never reset, so a second display without a new
        /// trigger measures from the same trigger time.
        /// </summary>
        private float _loadingTimeSeconds = 0;
        private string _currentTab;
        private long _totalPoints = 0;
        
        private const string WinnersRushEventGroup = "WINNERSRUSH";

        public WinnersRushAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService)
        {
            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;

            _bus.Subscribe<WinnersRushTriggeredSignal>(WinnersRushTriggered);
            _bus.Subscribe<WinnersRushDisplayedSignal>(WinnersRushDisplayed);
            _bus.Subscribe<WinnersRushFinishedSignal>(WinnersRushFinished);
            _bus.Subscribe<WinnersRushRewardedSignal>(WinnersRushRewarded);
            _bus.Subscribe<WinnersRushScreenChangedSignal>(WinnersRushScreenChanged);
            _bus.Subscribe<WinnersRushScreenShownSignal>(WinnersRushScreenShown);
            _bus.Subscribe<WinnersRushClosedSignal>(WinnersRushClosed);
        }

        private void WinnersRushTriggered(WinnersRushTriggeredSignal signal)
        {
            // Stored before the data points are built, because GetWinnersRushDataPoints reads this
            // field for the trigger key.
            _lastTrigger = signal.Trigger;
            _loadingTimeSeconds = Time.realtimeSinceStartup;

            // The trigger event carries no common data; only ui_element from From is added on top
            // of the base set.
            var appDetailsObj = GetWinnersRushDataPoints();
            appDetailsObj.Add("ui_element", signal.From);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "TRIGGER", null, appDetailsObj));
        }
        
        private void WinnersRushDisplayed(WinnersRushDisplayedSignal signal)
        {
            // Example: triggered at 3.0 s and displayed at 4.25 s gives 1.25 s times 1000, floored
            // to 1250 ms.
            var loadedInTimeMilliSeconds = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            // Saved so that later screen-change and close events can name the tab even though
            // their signals do not carry it.
            _currentTab = signal.Tab;

            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            appDetailsObj.Add("ui_element", _currentTab);
            appDetailsObj.Add("load_ms", loadedInTimeMilliSeconds);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "ENTER", null, appDetailsObj));
        }

        private void WinnersRushFinished(WinnersRushFinishedSignal signal)
        {
            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "FINISH", null, appDetailsObj));
        }

        private void WinnersRushRewarded(WinnersRushRewardedSignal signal)
        {
            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            // Here ui_element is a fixed label rather than the current tab.
            appDetailsObj.Add("ui_element", "winner_rush_collect");
            appDetailsObj.Add("coins_gained", signal.TokensGained);
            appDetailsObj.Add("mmachine_gained", signal.MedallionsGained);
            appDetailsObj.Add("reward_date", signal.RewardDate);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "REWARD", null, appDetailsObj));
        }
        
        private void WinnersRushScreenChanged(WinnersRushScreenChangedSignal signal)
        {
            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            // Uses the tab stored by the last display or screen-shown event, which is null if
            // neither has arrived yet.
            appDetailsObj.Add("ui_element", _currentTab);
            appDetailsObj.Add("outstanding_prizes", signal.OutstandingPrizes);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "CHANGESCREEN", null, appDetailsObj));
        }
        
        private void WinnersRushScreenShown(WinnersRushScreenShownSignal signal)
        {
            _currentTab = signal.Tab;
            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            
            appDetailsObj.Add("ui_element", _currentTab);
            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "SCREEN", "SHOW", appDetailsObj));
        }
        
        private void WinnersRushClosed(WinnersRushClosedSignal signal)
        {
            var appDetailsObj = GetCommonDataPoints(signal.CommonData);
            appDetailsObj.Add("ui_element", _currentTab);
            // Sent before the clearing below, so the close event still carries the trigger and the
            // tab.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(WinnersRushEventGroup, "CLOSE", null, appDetailsObj));

            // After clearing, any event sent before the next trigger reports an empty trigger and
            // tab.
            _lastTrigger = "";
            _currentTab = "";
        }

        private Dictionary<string, object> GetWinnersRushDataPoints()
        {
            var returnValue = new Dictionary<string, object>
            {
                {"trigger", _lastTrigger}
            };

            returnValue = AnalyticDataUtils.ConcatData(returnValue,
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints());
            return returnValue;
        }

        private Dictionary<string, object> GetCommonDataPoints(WinnersRushCommonData commonData)
        {
            var returnValue = GetWinnersRushDataPoints();
            // Each Add throws on an existing key, so these six keys must not already come from the
            // merged general data. A null commonData throws before any of them is added, and then
            // no event is sent.
            returnValue.Add("timer_left_ms", commonData.TimeLeft);
            returnValue.Add("tier", commonData.Tier);
            returnValue.Add("rank", commonData.Rank);
            returnValue.Add("points", commonData.Points);
            returnValue.Add("total_points", commonData.TotalPoints);
            returnValue.Add("max_prize", commonData.MaxPrize);

            return returnValue;
        }
    }
}
