using Frame.Orchestration;
using Frame.Logger;

using Raltero.Modules.Messaging.Swrve;
using Zenject;

namespace Raltero.Modules.Messaging
{
	public class SetupAnnouncementsTask : TimedAbstractTask, IAbortable
	{
		private IAnnouncementService _announcementService;

		private bool _aborted;

		private IAbortable _abortOnFailure;


		/// <summary>
		/// Initializes the class by injecting a reference to the announcement service and the task to abort on failure.
		/// </summary>
		/// <param name="announcementService">AnnouncementService reference.</param>
		/// <param name="abortOnFailure">Task aborted on failure.</param>
		[Inject]
		private void Init(IAnnouncementService announcementService, IAbortable abortOnFailure)
		{
			_announcementService = announcementService;
			_abortOnFailure = abortOnFailure;
		}

		public override void Execute()
		{
			base.Execute();
			RalteroLog.BeginUserFlow(MessagingCrashAnalyticsFlow.AnnouncementSetup);
			_announcementService.LoadAnnouncements(Complete);
		}

		/// <summary>
		/// Ends the announcement setup flow on every completion path, abort included.
		/// </summary>
		protected override void Complete()
		{
			RalteroLog.EndUserFlow(MessagingCrashAnalyticsFlow.AnnouncementSetup);
			base.Complete();
		}

		public void Abort()
		{
			Complete();
		}
	}
}
