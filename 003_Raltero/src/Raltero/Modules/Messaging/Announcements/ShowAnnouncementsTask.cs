using Frame.Authentication;
using Frame.Orchestration;
using Raltero.Modules.RefreshAppService;
using Zenject;
using IUserService = Frame.Authentication.IUserService;

namespace Raltero.Modules.Messaging.Announcements
{
    /// <summary>
    /// Task used to show announcements
    /// </summary>
    public class ShowAnnouncementsTask : TimedAbstractTask
    {
        /// <summary>
        /// Defaults to one execution; an injected value can raise it.
        /// </summary>
        private int _maxNumberOfExecutions = 1;
        private IAnnouncementService _announcementService;
        private int _currentExecution;
        
        
        [Inject]
        private void Init(IAnnouncementService announcementService, IRefreshAppService refreshService, IUserService userService, int maxNumberOfExecutions = 1)
        {
            this._announcementService = announcementService;
            this._maxNumberOfExecutions = maxNumberOfExecutions;
            
            // The execution count returns to zero on app restart and after login, so announcements
            // can be shown again in a new session.
            refreshService.RestartAppTriggeredEvent += ResetExecutions;
            userService.LoginFinished += ResetExecutions;
        }

        private void ResetExecutions()
        {
            _currentExecution = 0;
        }

        /// <summary>
        /// Shows the carousel from the first valid announcement, at most the allowed number of times a
        /// session, and completes when it closes; with none to show it completes at once.
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            var first = _announcementService.GetFirstAnnouncement();
            if (first == null || _currentExecution >= _maxNumberOfExecutions)
            {
                Complete();
                return;
            }

            _currentExecution++;
            _announcementService.AnnouncementsClosedEvent += AnnouncementsClosed;
            _announcementService.ShowAnnouncements(first);
        }

        private void AnnouncementsClosed()
        {
            _announcementService.AnnouncementsClosedEvent -= AnnouncementsClosed;
            Complete();
        }
    }
}
