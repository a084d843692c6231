using Frame.Logger;
using Raltero.Modules.Messaging.Swrve;

namespace Raltero.Modules.Messaging
{
	public partial class SetupMessagingServiceTask
	{
		/// <summary>
		/// Setup finished or timed out: the handlers are removed, the user flow is closed and the
		/// task completes, unless Abort already completed it.
		/// </summary>
		private void SetupEnded()
		{
			CleanEvents();
			_setupStarted = false;
			RalteroLog.EndUserFlow(MessagingCrashAnalyticsFlow.MessagingSetup);

			if (!_aborted)
			{
				Complete();
			}
		}
	}
}
