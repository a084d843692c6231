/*
 * Orchestration task that runs the base Execute, then clears the injected user's session data and
 * completes at once.
 */
using Frame.Orchestration;
using Raltero.Modules.GrandUsers;
using Zenject;

namespace Raltero.Common.Orchestration {
    public class ClearSessionDataTask: TimedAbstractTask {
        [Inject]
        private IGrandUser _user;

        public override void Execute() {
            base.Execute();
            _user.ClearSessionData();
            Complete();
        }
    }
}
