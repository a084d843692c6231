/*
 * Turns millionaire machine signals from the Zenject signal bus into analytics events in the
 * "MMACHINE" group. Each event carries the machine's reward bounds, the shared general, jackpot,
 * balance, progression and app-location datapoints, and the art tier. The trigger handler captures
 * the entry source and a timestamp. The later enter, drop, reward and close events reuse them, so
 * those events describe the most recent trigger. Purchase events take their product and timing
 * data from the shared PurchaseAnalyticsAggregator and add the tap area recorded when the purchase
 * began.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.MillionaireMachine;
using UnityEngine;
using Zenject;


namespace Raltero.Modules.Analytics
{
    public class MillionaireMachineAnalyticsAggregator
    {
        /// <summary>
        /// Session key under which other code can leave the name of the screen that opened the
        /// machine; it is read and removed on each trigger.
        /// </summary>
        public const string MMFromWhere = "mm_from_where";

        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly IMillionaireMachineModel _mmModel;
        private readonly PurchaseAnalyticsAggregator _purchaseAnalyticsAggregator;
        private readonly IGrandUser _user;

        /// <summary>
        /// Realtime seconds at the last trigger; the ENTER event measures load_ms from it, so it is
        /// 0 until the first trigger.
        /// </summary>
        private float _mmRequestedTimeStamp;
        private string _fromWhere;
        private string _lastTapArea;

        private const string MMEventGroup = "MMACHINE";

        /// <summary>
        /// Holds "mm_tap" or "popup", set on each trigger; it stays empty until the first trigger
        /// and is sent as the "trigger" datapoint on every machine event.
        /// </summary>
        private string _trigger = string.Empty;

        public MillionaireMachineAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
            IAnalyticsService analyticsService, IMillionaireMachineModel mmModel, IGrandUser user,
            PurchaseAnalyticsAggregator purchaseAnalyticsAggregator)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;
            _mmModel = mmModel;
            _user = user;
            _purchaseAnalyticsAggregator = purchaseAnalyticsAggregator;
            // The handlers stay subscribed for the lifetime of this object; nothing here
            // unsubscribes them.
            bus.Subscribe<MMTriggerSignal>(MMTriggered);
            bus.Subscribe<MMEnterSignal>(MMEntered);
            bus.Subscribe<MMConfigSignal>(MMConfigured);
            bus.Subscribe<MMDropRequestedSignal>(MMDropRequested);
            bus.Subscribe<MMCollectedSignal>(MMCollected);
            bus.Subscribe<MMCloseSignal>(MMClosed);
            bus.Subscribe<MMPurchaseBeginSignal>(MMPurchaseBegin);
            bus.Subscribe<MMPurchaseSuccessSignal>(MMPurchaseSuccess);
            bus.Subscribe<MMPurchaseFailSignal>(MMPurchaseFail);
            bus.Subscribe<MMPurchaseCancelledSignal>(MMPurchaseCancelled);
        }

        private void MMTriggered(MMTriggerSignal signal)
        {
            _mmRequestedTimeStamp = Time.realtimeSinceStartup;
            _fromWhere = _user.GetSessionValue<string>(MMFromWhere);
            // Removing the key makes the source one-shot: a later trigger with no new session
            // value falls back to "lobby".
            _user.DeleteSessionValue(MMFromWhere);
            // A missing or blank source counts as a direct tap from the lobby; any other value
            // marks an opening driven by a popup.
            if (string.IsNullOrWhiteSpace(_fromWhere))
            {
                _fromWhere = "lobby";
                _trigger = "mm_tap";
            }
                
            else
                _trigger = "popup";

            var datapoints = AnalyticDataUtils.ConcatData(GetMillionaireMachineDataPoints(), GetTierAndGlobalDataPoints());
            // The indexer overwrites any "from_where" key the merged datapoints may already hold,
            // where Add would throw.
            datapoints["from_where"] = _fromWhere;
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "TRIGGER", null, datapoints));
        }

        private void MMEntered(MMEnterSignal signal)
        {
            var datapoints = GetMillionaireMachineDataPoints();
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            // Converts seconds to milliseconds: a trigger at 12.0 s and entry at 12.35 s gives
            // 350. Add throws if the merged data already has "load_ms".
            datapoints.Add("load_ms", (Time.realtimeSinceStartup - _mmRequestedTimeStamp)*1000);
            datapoints["from_where"] = _fromWhere;
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "ENTER", null, datapoints));
        }

        private void MMConfigured(MMConfigSignal signal)
        {
            var datapoints = GetMillionaireMachineDataPoints();
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            // Configuration can arrive before any trigger, so "from_where" is written only once a
            // source has been captured.
            if (!string.IsNullOrEmpty(_fromWhere))
            {
                datapoints["from_where"] = _fromWhere;
            }

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "CONFIGURATION", null, datapoints));
        }

        private void MMDropRequested(MMDropRequestedSignal signal)
        {
            var datapoints = GetMillionaireMachineDataPoints();
            // These values are fixed: every drop request is reported as a click on the collect
            // button that counts one machine use.
            datapoints.Add("ui_element", "mmachine_collect");
            datapoints.Add("mmachine_used", 1);
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints["from_where"] = _fromWhere; 
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "BUTTON", "CLICK", datapoints));
        }

        private void MMCollected(MMCollectedSignal signal)
        {
            var datapoints = GetMillionaireMachineDataPoints();
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints.Add("coins_gained", signal.CoinsRewarded);
            datapoints["from_where"] = _fromWhere;
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "REWARD", null, datapoints));
        }


        private void MMClosed(MMCloseSignal signal)
        {
            var datapoints = GetMillionaireMachineDataPoints();
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints["from_where"] = _fromWhere;
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "CLOSE", null, datapoints));
        }

        private void MMPurchaseBegin(MMPurchaseBeginSignal signal)
        {
            // Stored so the SUCCESS, FAIL and CANCEL events that follow report the same tap area
            // as the purchase that began.
            _lastTapArea = signal.TapArea;
            // This call also records the product and start time inside the shared purchase
            // aggregator, and the later purchase handlers depend on both.
            var datapoints = _purchaseAnalyticsAggregator.PurchaseBegin(signal.PurchaseBeginSignal);
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints.Add("tap_area", _lastTapArea);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "PURCHASE", "BEGIN",
                datapoints));
        }

        private void MMPurchaseSuccess(MMPurchaseSuccessSignal signal)
        {
            var datapoints = _purchaseAnalyticsAggregator.PurchaseSuccess(signal.PurchaseSuccessSignal);
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints.Add("tap_area", _lastTapArea);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "PURCHASE", "SUCCESS",
                datapoints));
        }

        private void MMPurchaseFail(MMPurchaseFailSignal signal)
        {
            var datapoints = _purchaseAnalyticsAggregator.PurchaseFail(signal.PurchaseFailSignal);
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints.Add("tap_area", _lastTapArea);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "PURCHASE", "FAIL",
                datapoints));
        }

        private void MMPurchaseCancelled(MMPurchaseCancelledSignal signal)
        {
            var datapoints = _purchaseAnalyticsAggregator.PurchaseCancelled();
            datapoints = AnalyticDataUtils.ConcatData(datapoints, GetTierAndGlobalDataPoints());
            datapoints.Add("tap_area", _lastTapArea);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(MMEventGroup, "PURCHASE", "CANCEL",
                datapoints));
        }

        /// <summary>
        /// Public so other code can include the machine data. It reads the current config on every
        /// call, so the values reflect the config at event time. Reward index 4 is sent as the
        /// maximum base prize and index 3 as the minimum, so Rewards needs at least five entries.
        /// </summary>
        public Dictionary<string, object> GetMillionaireMachineDataPoints()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("trigger", _trigger);
            data.Add("max_base_prize", _mmModel.CurrentMachineConfig.Rewards[4]);
            data.Add("min_base_prize", _mmModel.CurrentMachineConfig.Rewards[3]);
            return data;
        }

        private Dictionary<string, object> GetTierAndGlobalDataPoints()
        {
            var datapoints = AnalyticDataUtils.ConcatData(_generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetMillionaireMachineJackpotDataPoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints(), 
                _generalDataAggregator.GetAppLocationDataPoints());
            // PreviousArtTier is sent as "tier"; Add throws if the merged general datapoints
            // already hold that key.
            datapoints.Add("tier", _mmModel.PreviousArtTier);
            return datapoints;
        }
    }
}
