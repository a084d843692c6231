/*
 * Timed task subclass that only stores, in a field, the deep link service passed to its
 * constructor.
 */
using Zenject;
using Raltero.Services.DeepLinks;
using Raltero.Services.AppCommands;
using Frame.Orchestration;
using UnityEngine;

namespace Raltero.Services.DeepLinks
{
	public class PendingDeepLinkTask : TimedAbstractTask
	{
		IDeepLinkService deepLinkService;

		public PendingDeepLinkTask(IDeepLinkService deepLinkService) 
		{
			this.deepLinkService = deepLinkService;
		}
	}
}
