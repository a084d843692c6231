/*
 * Turns host notification signals into HOST analytics events for trigger, show and close. Show and
 * close signals may carry a comma-separated list of FTUE ids, and one event is sent per id with
 * that id as ui_element. A null or empty list sends a single event with a null ui_element. Every
 * payload starts from the balance, general and progression datapoints. Show and close events then
 * merge in the current app location. Notification types are turned into trigger names through a
 * lookup table, and the enum name is used when a type has no entry.
 */
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Device;
using Raltero.Modules.HostNotifications;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
	public class HostAnalyticsAggregator
	{
		private readonly SignalBus _bus;
		private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
		private readonly IAnalyticsService _analyticsService;

		private const string HostEventGroup = "HOST";

		/// <summary>
		/// Maps notification types to the trigger strings sent in events, and types missing here
		/// are sent as their enum name.
		/// </summary>
		private readonly Dictionary<HostNotificationType, string> NotificationTriggers =
			new Dictionary<HostNotificationType, string>()
			{
				{HostNotificationType.Test, "test"},
				{HostNotificationType.GamePreview, "game_preview"},
				{HostNotificationType.HostTap, "host_tap"},
				{HostNotificationType.HourlyBonus, "hourly_bonus"},
				{HostNotificationType.MillionaireMachine, "millionaire_machine"},
				{HostNotificationType.LevelUP, "level_up"},
				{HostNotificationType.UnlockedGameUnplayed, "unlocked_game_unplayed"},
				{HostNotificationType.FTUE, "ftue" }
			};

		public HostAnalyticsAggregator(SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
			IAnalyticsService analyticsService)
		{
			_bus = bus;
			_generalDataAggregator = generalDataAnalyticsAggregator;
			_analyticsService = analyticsService;
			
			// HostTriggered takes no parameter, so it uses the SignalBus overload that ignores the
			// signal's contents.
			_bus.Subscribe<HostTriggeredSignal>(HostTriggered);
			_bus.Subscribe<HostShownSignal>(HostShow);
			_bus.Subscribe<HostClosedSignal>(HostClosed);
		}

		private void HostTriggered()
		{
			Dictionary<string, object> dataPoints = GetHostDatapoints();
			
			// The trigger event always reports the lobby and host_tap, whatever state or signal
			// caused it.
			dataPoints.Add("from_where", "lobby");
			dataPoints.Add("trigger", "host_tap");
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HostEventGroup, "TRIGGER", null, dataPoints));
		}

		private void HostShow(HostShownSignal signal)
		{
			if (string.IsNullOrEmpty(signal.FTUEId))
			{
				SendHostShownAnalytic(signal.NotificationType, null, signal.Message);
				return;
			}
			
			// Split does not trim, so "a, b" yields "a" and " b", and "a,,b" sends an extra event
			// with an empty ui_element.
			var ftueIds = signal.FTUEId.Split(',');
			
			foreach (string ftueItem in ftueIds)
			{
				SendHostShownAnalytic(signal.NotificationType, ftueItem, signal.Message);
			}
		}

		private void SendHostShownAnalytic(HostNotificationType notificationType, string ftueID, string message)
		{
			Dictionary<string, object> dataPoints = GetHostDatapoints();
			dataPoints.Add("message", message);
			dataPoints.Add("trigger", NotificationTriggers.TryGetValue(notificationType, out string trigger) ? trigger : notificationType.ToString());
			// Reports time since app start, not a duration: 12.3456 seconds becomes
			// RoundToInt(12345.6) = 12346.
			dataPoints.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));
			dataPoints.Add("ui_element", ftueID);
			// Location datapoints are merged after the host fields, producing a new dictionary.
			dataPoints = new[] {dataPoints, _generalDataAggregator.GetAppLocationDataPoints()}.ConcatData();
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HostEventGroup, "SHOW", null, dataPoints));
		}

		private void HostClosed(HostClosedSignal signal)
		{
			if (string.IsNullOrEmpty(signal.FTUEId))
			{
				SendHostClosedAnalytic(signal.NotificationType, null);
				return;
			}
			
			var ftueIds = signal.FTUEId.Split(',');
			
			foreach (string ftueItem in ftueIds)
			{
				SendHostClosedAnalytic(signal.NotificationType, ftueItem);
			}
		}

		private void SendHostClosedAnalytic(HostNotificationType notificationType, string ftueId)
		{
			Dictionary<string, object> dataPoints = GetHostDatapoints();
			dataPoints.Add("trigger", NotificationTriggers.TryGetValue(notificationType, out string trigger) ? trigger : notificationType.ToString());
			dataPoints.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));
			dataPoints.Add("ui_element", ftueId);
			
			// Close events get the same location merge as show events.
			dataPoints = new[] {dataPoints, _generalDataAggregator.GetAppLocationDataPoints()}.ConcatData();
			
			_analyticsService.ProcessAnalyticSignal(new AnalyticSignal(HostEventGroup, "CLOSE", null, dataPoints));
		}

		private Dictionary<string, object> GetHostDatapoints()
		{
			Dictionary<string, object> datapoints = new[]
			{
				_generalDataAggregator.GetBalanceDatapoints(),
				_generalDataAggregator.GetGeneralDatapoints(),
				_generalDataAggregator.GetProgressionDatapoints()
			}.ConcatData();
			return datapoints;
		}
	}
}
