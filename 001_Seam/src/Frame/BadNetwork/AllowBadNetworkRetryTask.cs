/*
 * A single-step orchestration task: Execute sets the bad-network service's WaitAndRetry flag to
 * the value fixed at construction and completes straight away.
 */
using Frame.Orchestration;

namespace Frame.BadNetwork
{
    /// <summary>
    /// Switches the bad-network wait-and-retry behaviour on or off, then completes at once.
    /// </summary>
    public class AllowBadNetworkRetryTask : TimedAbstractTask, IAbortable
    {
        private readonly IBadNetworkService _badNetworkService;
        private readonly bool _allow;

        public AllowBadNetworkRetryTask(IBadNetworkService badNetworkService, bool allow)
        {
            _badNetworkService = badNetworkService;
            _allow = allow;
        }

        public override void Execute()
        {
            base.Execute();
            _badNetworkService.WaitAndRetry = _allow;
            Complete();
        }

        /// <summary>
        /// Abort completes without touching the flag, so an abort before Execute leaves
        /// WaitAndRetry as it was.
        /// </summary>
        public void Abort()
        {
            Complete();
        }
    }
}
