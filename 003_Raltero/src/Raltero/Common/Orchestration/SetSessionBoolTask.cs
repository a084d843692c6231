/*
 * Orchestration task that writes a fixed bool into the injected user's session under a key, then
 * completes.
 */
using Frame.Orchestration;
using Raltero.Modules.GrandUsers;
using Zenject;

namespace Raltero.Common.Orchestration {
    public class SetSessionBoolTask : TimedAbstractTask, IAbortable  {
        private string _key;
        private bool _value;
        [Inject]
        private IGrandUser _user;

        public SetSessionBoolTask(string key, bool value) {
            _key = key;
            _value = value;
        }

        public override void Execute() {
            base.Execute();
            _user.SetSessionValue(_key, _value);
            Complete();
        }

        /// <summary>
        /// Aborting only completes the task; Abort itself writes no session value.
        /// </summary>
        public void Abort() {
            this.Complete();
        }
    }
}
