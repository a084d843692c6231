/*
 * Listens on the signal bus for gift claim success and failure and sends each as a REWARD
 * analytics event. The subscriptions are made in the constructor and last for the object's
 * lifetime. Each payload merges the general, location, balance and progression datapoints, then
 * adds the campaign id and UI element. The event group is picked from the deep link source that
 * delivered the gift. A failed claim adds its reason and the FAIL action.
 */
using System.Collections.Generic;
using Frame.Analytics;
using Raltero.Modules.Gift;
using Raltero.Services.DeepLinks;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
	public class GiftAnalyticsAggregator
	{
		private readonly SignalBus _bus;
		private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
		private readonly IAnalyticsService _analyticsService;
		private readonly IGiftService _giftService;
		private float _loadingTimeSeconds;

		private const string SourceSwrve = "POPUP";
		private const string SourceJumbotron = "JUMBOTRON";
		private const string SourcePush = "PUSHNOTIFICATION";
		private const string GiftFailReason = "error";
		private const string CampaignId = "popup_id";
		
		public GiftAnalyticsAggregator(
			SignalBus bus,
			GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
			IAnalyticsService analyticsService,
			IGiftService giftService)
		{
			_bus = bus;
			_generalDataAggregator = generalDataAnalyticsAggregator;
			_analyticsService = analyticsService;
			_giftService = giftService;

			_bus.Subscribe<GiftClaimedSignal>(GiftClaimed);
			_bus.Subscribe<GiftClaimFailedSignal>(GiftClaimFailed);
		}

		private void GiftClaimed(GiftClaimedSignal signal)
		{
			Dictionary<string, object> dataPoints = GetGiftDatapoints(signal);

			// Any currency other than "token" is reported under mmachine_gained.
			dataPoints.Add(signal.GiftCurrency == "token" ? "coins_gained" : "mmachine_gained", signal.GiftAmount);
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(GetEventGroupString(signal.Source), "REWARD", null, dataPoints));
		}

		private void GiftClaimFailed(GiftClaimFailedSignal signal)
		{
			Dictionary<string, object> dataPoints = GetGiftDatapoints(signal);
			dataPoints.Add(GiftFailReason, signal.Reason);
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(GetEventGroupString(signal.Source), "REWARD", "FAIL", dataPoints));
		}

		private Dictionary<string, object> GetGiftDatapoints(GiftBaseSignal signal)
		{
			// ConcatData combines the four dictionaries into one, in the listed order.
			Dictionary<string, object> datapoints = new[]
			{
				_generalDataAggregator.GetGeneralDatapoints(),
				_generalDataAggregator.GetAppLocationDataPoints(),
				_generalDataAggregator.GetBalanceDatapoints(),
				_generalDataAggregator.GetProgressionDatapoints()
			}.ConcatData();
			// Add throws ArgumentException if the merged data already holds this key.
			datapoints.Add(CampaignId, signal.CampaignId);
			datapoints.Add("ui_element", signal.SourceName);
			return datapoints;
		}
		
		private string GetEventGroupString(DeepLinkSource source)
		{
			// PromoPopup and AppInternal both map to the popup group.
			switch (source)
			{
				case DeepLinkSource.Jumbotron:
				{
					return SourceJumbotron;
				}

				case DeepLinkSource.PromoPopup:
				case DeepLinkSource.AppInternal:
				{
					return SourceSwrve;
				}

				case DeepLinkSource.PushNotification:
				{
					return SourcePush;
				}
			}
			
			// Any source not listed above also falls back to the popup group.
			return SourceSwrve;
		}
	}
}
