/*
 * Orchestration condition that reports whether a deep link is waiting to run, or the reverse when
 * constructed with checkForNonPending set.
 */
using Zenject;
using Frame.Orchestration;

namespace Raltero.Services.DeepLinks
{
	public class DeepLinkPendingCondition : ICondition
	{
		private bool _invertedResponse;
		private IDeepLinkService _linkService;

		/// <summary>
		/// isMet reads _linkService, so this injection must run before the condition is evaluated.
		/// </summary>
		[Inject]
		void Init(IDeepLinkService linkService)
		{
			_linkService = linkService;
		}

		public DeepLinkPendingCondition(bool checkForNonPending = false)
		{
			_invertedResponse = checkForNonPending;
		}

		public bool isMet()
		{
			bool result = _linkService.AreLinksPending;
			if (!_invertedResponse)
			{
				return result;
			}
			else
			{
				return !result;
			}
		}
	}
}
