/*
 * Turns ad lifecycle signals from the SignalBus into VIDEOADS analytics events. The constructor
 * subscribes one handler for each of eight signal types. Each handler takes the general and
 * balance datapoints from GetAdsDatapoints and adds the fields its signal carries. It then passes
 * an AnalyticSignal made of group, event code, optional subcode and data to the analytics service.
 * The event codes are ENABLED, AVAILABLE, TRIGGER, SHOW (begin and fail), OPEN, CLOSE and REWARD,
 * and nothing is kept between events beyond the three injected collaborators.
 */
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Logger;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class AdsAnalyticsAggregator
    {
        readonly SignalBus _bus;
        readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Group code shared by every event this class sends; handlers differ only in event code,
        /// subcode and the extra keys they add.
        /// </summary>
        private const string AdsEventGroup = "VIDEOADS";
        private const string EnabledEventCode = "ENABLED";
        private const string AvailableEventCode = "AVAILABLE";
        private const string OpenEventCode = "OPEN";

        public AdsAnalyticsAggregator(SignalBus bus,
                                      GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
                                      IAnalyticsService analyticsService)
        {
            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;

            // Subscribing in the constructor makes the handlers live as soon as the container
            // builds this object; signals fired before that are not reported.
            _bus.Subscribe<AdsEnabledSignal>(AdsEnabled);
            _bus.Subscribe<AdsAvailableAnalyticSignal>(AdsAvailable);
            _bus.Subscribe<AdsTriggerAnalyticSignal>(AdsTrigger);
            _bus.Subscribe<AdsShowAnalyticSignal>(AdsShow);
            _bus.Subscribe<AdsOpenAnalyticSignal>(AdsOpen);
            _bus.Subscribe<AdsCloseAnalyticSignal>(AdsClose);
            _bus.Subscribe<AdsRewardAnalyticSignal>(AdsReward);
            _bus.Subscribe<AdsFailedAnalyticSignal>(AdsFailed);
        }

        void AdsEnabled(AdsEnabledSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            // ENABLED carries only the general and balance datapoints, with a null subcode.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                EnabledEventCode,
                null,
                eventData
                ));
        }

        void AdsAvailable(AdsAvailableAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            // Dictionary.Add throws ArgumentException on an existing key, so the general and
            // balance datapoints must not already hold from_where or ui_element; the same holds
            // for every key the handlers below add.
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                AvailableEventCode,
                null,
                eventData
                ));
        }

        void AdsTrigger(AdsTriggerAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            eventData.Add("trigger", signal.TriggerSource);
            // TriggerSource goes under the trigger key, and this event is always TRIGGER with
            // subcode CLICK.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                "TRIGGER",
                "CLICK",
                eventData
                ));
        }

        void AdsShow(AdsShowAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            // The show event stores Placement under the same trigger key that AdsTrigger and
            // AdsFailed fill with TriggerSource, so one key holds either value depending on the
            // event code.
            eventData.Add("trigger", signal.Placement);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                "SHOW",
                "BEGIN",
                eventData
                ));
        }

        void AdsOpen(AdsOpenAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            // OPEN, like ENABLED, adds nothing from its signal.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                OpenEventCode,
                null,
                eventData
                ));
        }

        void AdsClose(AdsCloseAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                "CLOSE",
                null,
                eventData
                ));
        }

        void AdsReward(AdsRewardAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            eventData.Add("coins_gained", signal.coinsGained);
            // The error key is added on every REWARD event, whatever value the signal's
            // ErrorMessage holds.
            eventData.Add("error", signal.ErrorMessage);
            // The subcode comes from the signal, so the one REWARD event code covers every outcome
            // the sender distinguishes by subcode.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                "REWARD",
                signal.EventSubCode,
                eventData
                ));
        }

        void AdsFailed(AdsFailedAnalyticSignal signal)
        {
            Dictionary<string, object> eventData = GetAdsDatapoints();
            eventData.Add("from_where", signal.FromWhere);
            eventData.Add("ui_element", signal.UIElement);
            eventData.Add("trigger", signal.TriggerSource);
            eventData.Add("error", signal.ErrorMessage);
            // Failures are sent as SHOW with subcode FAIL, pairing with the SHOW/BEGIN event sent
            // by AdsShow.
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                AdsEventGroup,
                "SHOW",
                "FAIL",
                eventData
                ));
        }

        /// <summary>
        /// Builds the base payload each handler extends: general datapoints first, then balance
        /// datapoints merged in by AnalyticDataUtils.ConcatData; handlers add their keys to the
        /// returned dictionary directly.
        /// </summary>
        Dictionary<string, object> GetAdsDatapoints()
        {
            Dictionary<string, object> datapoints = _generalDataAggregator.GetGeneralDatapoints();
            datapoints = AnalyticDataUtils.ConcatData(datapoints,
                _generalDataAggregator.GetBalanceDatapoints());

            return datapoints;
        }
    }
}
