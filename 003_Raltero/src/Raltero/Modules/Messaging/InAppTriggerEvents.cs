/*
 * Holds the event names the app raises for in-app messages and the payload keys used with the
 * store-closed events, plus a task that raises one such event. The task opens an IamEvent user
 * flow and passes the trigger name, payload, location and execution settings to the messaging
 * service. It completes when the service calls back, and aborting completes it at once.
 */
using System.Collections.Generic;
using Frame.Orchestration;
using Frame.Logger;

using UnityEngine;
using Raltero.Modules.Messaging.Swrve;
using Zenject;

/// <summary>
/// Class with string definitions for all the events trigged from inside the application
/// and consumed in the SWRVE site -> In-App messages
/// </summary>
namespace Raltero.Modules.Messaging
{
	public class InAppTriggerEvents
	{
		public const string MainLobbyEnter = "Lobby.MainLobby.Enter";
		public const string MainLobbyReached1 = "Lobby.MainLobby.Reach.1";
		public const string MainLobbyReached2 = "Lobby.MainLobby.Reach.2";
		public const string MainLobbyReached3 = "Lobby.MainLobby.Reach.3";
		public const string MainLobbyReturn = "Lobby.MainLobby.Return";
		public const string SubLobbyEnter = "Lobby.SubLobby.Enter";

		public const string DailyBonusClaimed = "Bonus.DailyBonus.Claimed";
		public const string HourlyBonusClaimed = "Bonus.HourlyBonus.Claimed";

		public const string StoreClosedFromLobby = "Store.Closed.FromLobby";
		public const string StoreClosedFromGame = "Store.Closed.FromGame";
		public const string AnnouncementsClosed = "Lobby.Announcements.Closed";

		public const string Spin = "spin";
		public const string OutOfTokens = "spin.outoftokens";
	}

	public class InappTriggerPayloadKeys
	{
		public const string StoreClosedLobbyLocation = "LobbyID";
		public const string StoreClosedGameLocation = "GameID";
	}

	public class InAppTriggerEventTask : TimedAbstractTask, IAbortable
	{
		private IMessagingService _messagingService;
		private string _triggerName;
		private Dictionary<string, string> _payload;
		private string[] _executionLocation;
		private TriggerEventExecution _executionMode;
		private int _executionModeParameters;
		
		/// <summary>
		/// Payload and execution location default to null and are passed on as given; execution
		/// mode defaults to Always, with a parameter of 0.
		/// </summary>
		public InAppTriggerEventTask(IMessagingService messagingService, string triggerName, Dictionary<string, string> payload = null, string[] executionLocation = null, TriggerEventExecution executionMode = TriggerEventExecution.Always, int triggerParameters = 0)
		{
			_messagingService = messagingService;
			_triggerName = triggerName;
			_executionMode = executionMode;
			_executionModeParameters = triggerParameters;
			_payload = payload;
			_executionLocation = executionLocation;
		}

		public override void Execute()
		{
			base.Execute();
			RalteroLog.BeginUserFlow(MessagingCrashAnalyticsFlow.IamEvent);
			// The user flow begun above is ended only in EventCompleted, which the service reaches
			// through this lambda.
			_messagingService.TriggerInappEvent(_triggerName, _payload, false, _executionLocation, _executionMode, _executionModeParameters, (status) => EventCompleted(status));
		}

		/// <summary>
		/// The status is not inspected, so any completion status ends the flow and completes the
		/// task.
		/// </summary>
		private void EventCompleted(InAppCompleteStatus status)
		{
			RalteroLog.EndUserFlow(MessagingCrashAnalyticsFlow.IamEvent);
			Complete();
		}

		/// <summary>
		/// Completes the task without waiting for the service callback and without ending the
		/// IamEvent flow.
		/// </summary>
		public void Abort()
		{
			Complete();
		}
	}
}
