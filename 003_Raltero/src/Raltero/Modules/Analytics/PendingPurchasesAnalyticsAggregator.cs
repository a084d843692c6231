/*
 * Reports pending-purchase begin, fail, completion and cancel signals as analytics events in the
 * "STARTUP" group under the shared purchase event code. Each handler rebuilds the signal type that
 * PurchaseAnalyticsAggregator expects and takes back its product and timing datapoints. It then
 * places them after the general, balance, progression and app-location datapoints. Because the
 * purchase aggregator is shared, BEGIN here replaces the last product and start time that other
 * purchase flows also read.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Purchases;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class PendingPurchasesAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly PurchaseAnalyticsAggregator _purchaseAnalyticsAggregator;
        
        private const string StartupPurchaseGroup = "STARTUP";
        
        public PendingPurchasesAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService, PurchaseAnalyticsAggregator purchaseAnalyticsAggregator)
        {
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _bus = bus;
            _analyticsService = analyticsService;
            _purchaseAnalyticsAggregator = purchaseAnalyticsAggregator;
            _bus.Subscribe<PendingPurchaseBeginSignal>(PurchaseBegin);
            _bus.Subscribe<PendingPurchaseFailedSignal>(PurchaseFail);
            _bus.Subscribe<PendingPurchaseCompletedSignal>(PurchaseComplete);
            _bus.Subscribe<PendingPurchaseCancelledSignal>(PurchaseCancelled);
        }

        private void PurchaseBegin(PendingPurchaseBeginSignal signal)
        {
            // Only the product is copied into the new begin signal; this call stores it as the
            // shared last product and starts the load timer.
            var purchaseDatapoints = _purchaseAnalyticsAggregator.PurchaseBegin(new PurchaseBeginSignal()
            {
                Product = signal.Product
            });
            Dictionary<string, object> datapoints = AnalyticDataUtils.ConcatData(GetPendingPurchaseDataPoints(), purchaseDatapoints);
            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(StartupPurchaseGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "BEGIN", datapoints));
        }

        private void PurchaseFail(PendingPurchaseFailedSignal signal)
        {
            // The failure is reported against the product from the most recent PurchaseBegin on
            // the shared aggregator, whichever flow started it.
            var purchaseDatapoints = _purchaseAnalyticsAggregator.PurchaseFail(new PurchaseFailSignal()
            {
                ErrorDescription = signal.ErrorDescription,
                ErrorCode = signal.ErrorCode
            });
            Dictionary<string, object> datapoints = AnalyticDataUtils.ConcatData(GetPendingPurchaseDataPoints(), purchaseDatapoints);
            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(StartupPurchaseGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "FAIL", datapoints));
        }

        private void PurchaseComplete(PendingPurchaseCompletedSignal signal)
        {
            // The overload that takes a product is used because the completed signal names its own
            // product, so the event does not depend on which purchase began last. load_ms still
            // counts from the last begin. Only TransactionId is copied into the new signal, so
            // tokens and medallions are not taken from the completed signal.
            var purchaseDatapoints = _purchaseAnalyticsAggregator.PurchaseSuccess(signal.Product, new PurchaseSuccessSignal()
            {
                TransactionId = signal.TransactionId
            });
            Dictionary<string, object> datapoints = AnalyticDataUtils.ConcatData(GetPendingPurchaseDataPoints(), purchaseDatapoints);

            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(StartupPurchaseGroup,_purchaseAnalyticsAggregator.PurchaseEventCode, "SUCCESS", datapoints));
        }

        private void PurchaseCancelled(PendingPurchaseCancelledSignal signal)
        {
            var purchaseDatapoints = _purchaseAnalyticsAggregator.PurchaseCancelled();
            // General datapoints come first in the merge and purchase datapoints second, the same
            // order as in the other handlers.
            Dictionary<string, object> datapoints = AnalyticDataUtils.ConcatData(GetPendingPurchaseDataPoints(), purchaseDatapoints);
            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(StartupPurchaseGroup, _purchaseAnalyticsAggregator.PurchaseEventCode, "CANCEL", datapoints));
        }

        /// <summary>
        /// Built fresh on each call, so every event carries the current balances and location.
        /// </summary>
        private Dictionary<string, object> GetPendingPurchaseDataPoints()
        {
            return AnalyticDataUtils.ConcatData(_generalDataAggregator.GetGeneralDatapoints(), _generalDataAggregator.GetBalanceDatapoints(), _generalDataAggregator.GetProgressionDatapoints(), _generalDataAggregator.GetAppLocationDataPoints());
        }
    }
}
