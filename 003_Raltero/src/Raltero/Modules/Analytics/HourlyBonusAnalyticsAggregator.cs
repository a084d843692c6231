/*
 * Reports the free chips bonus flow as FREECHIPS analytics events: ready and status timeouts,
 * trigger, enter and reward. The trigger handler records the start time and trigger name. Enter
 * measures load time from that start time and then resets it. Reward clears the stored trigger.
 * Every payload carries the last trigger together with the general, balance, progression, location
 * and jackpot datapoints.
 */
using System.Collections.Generic;
using Frame.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
	public class HourlyBonusAnalyticsAggregator
	{
		private readonly SignalBus _bus;
		private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
		private readonly IAnalyticsService _analyticsService;
		/// <summary>
		/// Null before the first trigger, and "" after a reward until the next trigger.
		/// </summary>
		private string _lastTrigger;
		/// <summary>
		/// Seconds since startup at the last trigger, or 0 after an enter event has consumed it.
		/// </summary>
		private float _loadingTimeSeconds;

		private const string HourlyBonusEventGroup = "FREECHIPS";

		public HourlyBonusAnalyticsAggregator(
			SignalBus bus,
			GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
			IAnalyticsService analyticsService)
		{
			_bus = bus;
			_generalDataAggregator = generalDataAnalyticsAggregator;
			_analyticsService = analyticsService;

			_bus.Subscribe<HourlyBonusReadySignal>(HourlyBonusReady);
			_bus.Subscribe<HourlyBonusTriggeredSignal>(HourlyBonusTriggered);
			_bus.Subscribe<HourlyBonusEnteredSignal>(HourlyBonusEntered);
			_bus.Subscribe<HourlyBonusRewardedSignal>(HourlyBonusRewarded);
			_bus.Subscribe<HourlyBonusStatusSignal>(HourlyBonusStatus);
		}

		private void HourlyBonusReady()
		{
			Dictionary<string, object> dataPoints = GetHourlyBonusDatapoints();

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HourlyBonusEventGroup, "TIMEOUT", "READY", dataPoints, false));
		}

		private void HourlyBonusTriggered(HourlyBonusTriggeredSignal signal)
		{
			_loadingTimeSeconds = Time.realtimeSinceStartup;
			_lastTrigger = signal.Trigger;

			Dictionary<string, object> dataPoints = GetHourlyBonusDatapoints();

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HourlyBonusEventGroup, "TRIGGER", null, dataPoints));
		}

		private void HourlyBonusEntered()
		{
			// With a trigger at 100.5 s and an enter at 101.75 s, this gives 1.25 × 1000 = 1250.
			// Without a prior trigger the start is 0, so the value is the time since app start.
			int loadMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
			// Resetting means a second enter without a new trigger measures from app start.
			_loadingTimeSeconds = 0;
			Dictionary<string, object> dataPoints = GetHourlyBonusDatapoints();

			dataPoints.Add("load_ms", loadMs);
			dataPoints.Add("ui_element", "free_chips_collect");
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HourlyBonusEventGroup, "ENTER", "OPEN", dataPoints));
		}

		private void HourlyBonusRewarded(HourlyBonusRewardedSignal signal)
		{
			Dictionary<string, object> dataPoints = GetHourlyBonusDatapoints();

			dataPoints.Add("coins_gained", signal.TokensGained);
			dataPoints.Add("mmachine_gained", signal.MedallionsGained);
			dataPoints.Add("coins_base_amount", signal.TokensBaseAmount);
			dataPoints.Add("multiplier", signal.Multiplier);
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HourlyBonusEventGroup, "REWARD", null, dataPoints));

			// Clearing here makes events after the reward report an empty trigger until the next
			// trigger signal.
			_lastTrigger = "";
		}
		
		private void HourlyBonusStatus()
		{
	
			Dictionary<string, object> dataPoints = GetHourlyBonusDatapoints();

			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HourlyBonusEventGroup, "TIMEOUT", "STATUS", dataPoints));
		}


		private Dictionary<string, object> GetHourlyBonusDatapoints()
		{
			Dictionary<string, object> datapoints = new[]
			{
				new Dictionary<string, object> {{"trigger", _lastTrigger}},
				_generalDataAggregator.GetGeneralDatapoints(),
				_generalDataAggregator.GetBalanceDatapoints(),
				_generalDataAggregator.GetProgressionDatapoints(),
				_generalDataAggregator.GetAppLocationDataPoints(),
				_generalDataAggregator.GetMillionaireMachineJackpotDataPoints()
			}.ConcatData();
			return datapoints;
		}
	}
}
