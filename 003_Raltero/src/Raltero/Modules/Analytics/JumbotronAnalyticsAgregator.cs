/*
 * Converts jumbotron signals into JUMBOTRON analytics events: trigger, show, swipe, close, button
 * click and announcement configuration failure. Each handler starts from the general datapoints
 * only, with no balance, progression or location data. It then adds the campaign id as popup_id
 * and, for some events, a ui_element. The subscriptions made in the constructor route each signal
 * type to one handler.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;
using Frame;
namespace Raltero.Modules.Analytics
{
    public class JumbotronAnalyticsAgregator
    {
        private readonly SignalBus _bus;
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private const string JumbotronEventGroup = "JUMBOTRON";
        
        public JumbotronAnalyticsAgregator(
			SignalBus bus,
			GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
			IAnalyticsService analyticsService)
		{
			_bus = bus;
			_generalDataAggregator = generalDataAnalyticsAggregator;
			_analyticsService = analyticsService;

			_bus.Subscribe<JumbotronTriggerSignal>(JumbotronTriggered);
			_bus.Subscribe<JumbotronShowSignal>(JumbotronShow);
			_bus.Subscribe<JumbotronSwipeSignal>(JumbotronSwipe);
			_bus.Subscribe<JumbotronClosedSignal>(JumbotronClosed);
			_bus.Subscribe<JumbotronButtonClickedSignal>(JumbotronButtonClicked);
			// Announcement configuration failures are reported under the jumbotron event group.
			_bus.Subscribe<AnnouncementConfigFailSignal>(JumbotronConfigFail);
			
		}

        private void JumbotronConfigFail(AnnouncementConfigFailSignal signal)
        {
            // GetGeneralDatapoints returns a new dictionary, so the keys added here stay local to
            // this event.
            Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
            dataPoints.Add("popup_id", signal.CampaignId);
            dataPoints.Add("ui_element", signal.uiElement);
            
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "CONFIGURATION", "FAIL", dataPoints));
        }


        private void JumbotronTriggered(JumbotronTriggerSignal signal)
		{
			Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
			dataPoints.Add("popup_id", signal.CampaignId);

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "TRIGGER", null, dataPoints));
		}
		
		private void JumbotronShow(JumbotronShowSignal signal)
		{
			Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
			dataPoints.Add("popup_id", signal.CampaignId);

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "SHOW", null, dataPoints));
		}
		
		private void JumbotronSwipe(JumbotronSwipeSignal signal)
		{
			Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
			// The swipe's action id is sent as ui_element, and the event goes out as CLICK with no
			// action. This keeps it apart from the BUTTON CLICK event.
			dataPoints.Add("ui_element", signal.ActionID);
			dataPoints.Add("popup_id", signal.CampaignId);

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "CLICK", null, dataPoints));
		}
		
		private void JumbotronClosed(JumbotronClosedSignal signal)
		{
			Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
			dataPoints.Add("popup_id", signal.CampaignId);
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "CLOSE", null, dataPoints));
		}
		
		private void JumbotronButtonClicked(JumbotronButtonClickedSignal signal)
		{
			Dictionary<string, object> dataPoints = _generalDataAggregator.GetGeneralDatapoints();
			dataPoints.Add("popup_id", signal.CampaignId);
			// The button name, not an action id, identifies the element for button clicks.
			dataPoints.Add("ui_element", signal.buttonName);
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(JumbotronEventGroup, "BUTTON", "CLICK", dataPoints));
		}
    }
}
