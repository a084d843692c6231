/*
 * Startup task that asks the messaging service to invalidate its session and completes once the
 * service raises SessionInvalidated.
 */
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Messaging
{
    /// <summary>
    /// Task used in the startup process to invalidate the current messaging session
    /// </summary>
    public class InvalidateMessagingSessionTask : TimedAbstractTask
    {
        private IMessagingService _messagingService;

        [Inject]
        private void Init(IMessagingService messagingService)
        {
            _messagingService = messagingService;
        }

        public override void Execute()
        {
            base.Execute();
            // Subscribing before the call also catches an event raised during InvalidateSession
            // itself.
            _messagingService.SessionInvalidated += SessionInvalidated;
            _messagingService.InvalidateSession();
        }

        private void SessionInvalidated()
        {
            // Unsubscribing keeps later invalidations from completing this task again.
            _messagingService.SessionInvalidated -= SessionInvalidated;
            Complete();
        }
    }
}
