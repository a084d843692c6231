/*
 * Turns a deep link's key/value data into a DeepLinkModel and acts on it by firing the matching
 * signal, or, for one type, an orchestrator trigger. A link runs either at once through
 * ExecuteDeepLink or later: StoreDeepLink parks the parsed link and ExecutePendingLink runs it and
 * then clears it. The parked link sits in a static field, so all instances share it and only the
 * latest successfully parsed link is kept. Every execution path either passes the completion
 * callback on to the fired signal or calls it directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Raltero.WelveTro;
using Raltero.Services.AppCommands;
using Zenject;
using Frame.Orchestration;
using Raltero.Modules.Hud;

namespace Raltero.Services.DeepLinks
{
	public class DeepLinkService : IDeepLinkService
	{
		/// <summary>
		/// CreateLinkModel reads these keys: Type names the enum member, and Value carries the
		/// optional payload.
		/// </summary>
		public const string DeepLinkTypeKey = "Type";
		public const string DeepLinkValueKey = "Value";
		private const string OpenStoreDeepLinkAnalytic = "instant_purchase";

		/// <summary>
		/// Type strings are matched against these names ignoring case, so "openurl" parses as
		/// OpenURL. Enum.TryParse also accepts numeric strings: "4" parses as OpenStore, and a
		/// number with no member, such as "42", still parses and ends up in Execute's default
		/// branch.
		/// </summary>
		public enum DeepLinkType
		{
			Purchase = 0,
			OpenURL,
			OpenGame,
			OpenSubLobby,
			OpenStore,
			RateUs,
			Update,
			Redeem,
			OpenMillionaireMachine
		}

		private SignalBus _bus;
		private IOrchestrator _orchestrator;
		private IHudController _hudController;

		/// <summary>
		/// Null means nothing is pending, which is exactly what AreLinksPending reports.
		/// </summary>
		private static DeepLinkModel pendingLink;

		[Inject]
		public void Init(SignalBus bus, IOrchestrator orchestrator, IHudController hudController)
		{
			_bus = bus;
			_orchestrator = orchestrator;
			_hudController = hudController;
		}

		/// <summary>
		/// Data that fails to parse leaves any earlier pending link in place, while a valid link
		/// replaces it.
		/// </summary>
		public void StoreDeepLink(Dictionary<string, string> deepLinkData, DeepLinkSource source, string sourceName, int campaignId)
		{
			Frame.Logger.RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\buildagent\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Assets\\Modules\\DeepLinks\\Scripts\\App\\DeepLinkService.cs", methodname: "StoreDeepLink");
			DeepLinkModel model = CreateLinkModel(deepLinkData, source, sourceName, campaignId);
			if (model != null)
			{
				pendingLink = model;
			}

		}

		private DeepLinkModel CreateLinkModel(Dictionary<string, string> deepLinkData, DeepLinkSource source, string sourceName, int campaignId)
		{
			if (!deepLinkData.ContainsKey(DeepLinkTypeKey))
			{

				Frame.Logger.RalteroLog.LogError("Unable to register deep link. Parameter \"" + DeepLinkTypeKey + "\" not found");
				return null;
			}

			DeepLinkType deepLinkType;

			if (!Enum.TryParse<DeepLinkType>(deepLinkData[DeepLinkTypeKey], true, out deepLinkType))
			{
				Frame.Logger.RalteroLog.LogError("Unknown deep link type " + deepLinkData[DeepLinkTypeKey] + " provided");
				return null;
			}

			// Links without a Value key get an empty payload rather than null.
			string payload = string.Empty;
			if (deepLinkData.ContainsKey(DeepLinkValueKey))
			{
				payload = deepLinkData[DeepLinkValueKey];
			}

			return new DeepLinkModel(deepLinkType, payload, source, sourceName, campaignId);
		}

		public bool AreLinksPending { get { return pendingLink != null; } }

		/// <summary>
		/// With nothing pending, the callback runs at once so the caller can continue its flow.
		/// </summary>
		public void ExecutePendingLink(Action onCompletedCallback)
		{
			Frame.Logger.RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\buildagent\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Assets\\Modules\\DeepLinks\\Scripts\\App\\DeepLinkService.cs", methodname: "ExecutePendingLink");
			if (pendingLink == null)
			{
				if (onCompletedCallback != null)
				{
					onCompletedCallback();
				}
				return;
			}
			Execute(pendingLink, onCompletedCallback);
			// Clearing after execution stops a later call from running the same link a second
			// time.
			pendingLink = null;
		}

		/// <summary>
		/// Runs the link immediately and leaves the pending slot alone. Data that fails to parse
		/// still invokes the callback, so the caller is not left waiting.
		/// </summary>
		public void ExecuteDeepLink(Dictionary<string, string> deepLinkData, Action onCompletedCallback, DeepLinkSource source, string sourceName, int campaignId)
		{
			DeepLinkModel model = CreateLinkModel(deepLinkData, source, sourceName, campaignId);
			if(model != null)
			{
				Execute(model, onCompletedCallback);
			}
			else
			{
				if (onCompletedCallback != null)
				{
					onCompletedCallback();
				}
			}
		}

		/// <summary>
		/// Most branches hand the callback to the fired signal, which leaves calling it to that
		/// signal's handler. The OpenMillionaireMachine branch and the default branch call it here
		/// instead.
		/// </summary>
		private void Execute(DeepLinkModel link, Action onCompletedCallback = null)
		{
			switch (link.LinkType)
			{
				case DeepLinkType.OpenURL:
					_bus.Fire(new OpenURLSignal(link.Payload, onCompletedCallback));
					break;
				// RateUs and Update lead to the same store signal and ignore the payload.
				case DeepLinkType.RateUs:
				case DeepLinkType.Update:
					_bus.Fire(new OpenNativeStoreSignal(onCompletedCallback));
					break;
				// Purchase and Redeem also forward the link's source, source name and campaign id.
				case DeepLinkType.Purchase:
					_bus.Fire(new PurchaseProductSignal(link.Payload, onCompletedCallback, link.Source, link.SourceName, link.CampaignId));
					break;
				case DeepLinkType.OpenGame:
					_bus.Fire(new OpenGameSignal(link.Payload, onCompletedCallback));
					break;
				case DeepLinkType.OpenStore:
					_bus.Fire(new OpenStoreSignal(onCompletedCallback));
					break;
				case DeepLinkType.OpenSubLobby:
					_bus.Fire(new OpenSubLobbySignal(link.Payload, onCompletedCallback));
					break;
				case DeepLinkType.Redeem:
					_bus.Fire(new RedeemGiftSignal(link.Payload, link.Source, link.SourceName, link.CampaignId, onCompletedCallback));
					break;
				// This branch completes right after starting the load and showing the HUD.
				case DeepLinkType.OpenMillionaireMachine:
					_orchestrator.Fire(GrandTrigger.LOAD_MILLIONAIRE_MACHINE);
					_hudController.Show();
					if (onCompletedCallback != null)
					{
						onCompletedCallback();
					}
					break;
				// Reached by parsed values with no case above, such as an out-of-range number; the
				// callback still runs.
				default:
					if (onCompletedCallback != null)
					{
						onCompletedCallback();
					}
					break;
			}
		}
		
	}
}
