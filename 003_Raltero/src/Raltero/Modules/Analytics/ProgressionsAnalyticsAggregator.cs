/*
 * Reports level-up signals as "PROGRESSION" events with the "LEVELUP" code and SHOW, REWARD,
 * SCREEN or CLICK as the action. Every event starts from fresh general, balance, progression and
 * app-location datapoints. Level-up and reward events add a UI source derived from the progression
 * id, and the two click handlers name the chosen button.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class ProgressionsAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;

        private const string ProgressionsEventGroup = "PROGRESSION";
        private const string LevelUpEventCode = "LEVELUP";
        /// <summary>
        /// These are the progression ids that GetUISource recognises; any other id maps to an empty
        /// source.
        /// </summary>
        private const string UserProgression = "global-gc3";
        private const string MMProgression = "mm-gc3";
        
        public ProgressionsAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService)
        {
            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;
            _bus.Subscribe<LevelUpSignal>(LevelUpTriggered);
            _bus.Subscribe<LevelUpRewardSignal>(LevelUpRewardGained);
            _bus.Subscribe<LevelUpScreenShownSignal>(LevelUpScreenShown);
            _bus.Subscribe<LevelUpPlayGameSignal>(LevelUpPlayGameClicked);
            _bus.Subscribe<LevelUpPlayLaterSignal>(LevelUpPlayLaterClicked);
        }

        private void LevelUpTriggered(LevelUpSignal signal)
        {
            var datapoints = GetProgressionsDatapoints();
            datapoints.Add("ui_element", GetUISource(signal.ProgressionID) );
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(ProgressionsEventGroup, LevelUpEventCode, "SHOW", datapoints));
        }
        
        private void LevelUpRewardGained(LevelUpRewardSignal signal)
        {
            var datapoints = GetProgressionsDatapoints();
            datapoints.Add("ui_element", GetUISource(signal.ProgressionID) );
            // The gains are sent as given and are also added to the balances below.
            datapoints.Add("coins_gained", signal.TokensGained );
            datapoints.Add("mmachine_gained", signal.MedallionsGained );
            // The balance datapoints must hold boxed long values, because unboxing to long throws
            // for any other type. The reward is added, so the event shows the balance including
            // it: 1000 coins plus 250 gained reports 1250.
            datapoints["coins_balance"] = (long) datapoints["coins_balance"] + signal.TokensGained;
            // The same rule holds for medallions: "mmachine_balance" must be present and boxed as
            // long, or this line throws.
            datapoints["mmachine_balance"] = (long) datapoints["mmachine_balance"] + signal.MedallionsGained;
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(ProgressionsEventGroup, LevelUpEventCode, "REWARD", datapoints));
        }

        private void LevelUpScreenShown(LevelUpScreenShownSignal signal)
        {
            var datapoints = GetProgressionsDatapoints();
            // SCREEN carries only the shared datapoints, with no ui_element.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(ProgressionsEventGroup, LevelUpEventCode, "SCREEN", datapoints));
        }

        private void LevelUpPlayGameClicked(LevelUpPlayGameSignal signal)
        {
            var datapoints = GetProgressionsDatapoints();
            // Both buttons report the CLICK action and differ only in this ui_element value.
            datapoints.Add("ui_element", "new_machine" );
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(ProgressionsEventGroup, LevelUpEventCode, "CLICK", datapoints));
        }

        private void LevelUpPlayLaterClicked(LevelUpPlayLaterSignal signal)
        {
            var datapoints = GetProgressionsDatapoints();
            datapoints.Add("ui_element", "later" );
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(ProgressionsEventGroup, LevelUpEventCode, "CLICK", datapoints));
        }
        
        private Dictionary<string, object> GetProgressionsDatapoints()
        {
            return AnalyticDataUtils.ConcatData(_generalDataAggregator.GetGeneralDatapoints(), _generalDataAggregator.GetBalanceDatapoints(), _generalDataAggregator.GetProgressionDatapoints(), _generalDataAggregator.GetAppLocationDataPoints());
        }
        
        private string GetUISource(string progresionID)
        { 
            // A switch on strings compares by exact, case-sensitive value, so "Global-gc3" falls
            // to the default.
            switch (progresionID)
            {
                case UserProgression:
                    return "user";
                case MMProgression :
                    return "millionaire_machine";
                default:
                    return string.Empty;
            }
        }
    }
}
