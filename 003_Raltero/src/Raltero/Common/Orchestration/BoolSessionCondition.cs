/*
 * Orchestration condition that is met when the injected user's session bool under the key equals
 * the expected value, which defaults to true when only a key is given.
 */
using Frame.Orchestration;
using Raltero.Modules.GrandUsers;
using Zenject;

namespace Raltero.Common.Orchestration {
    public class BoolSessionCondition : ICondition {
        [Inject]
        private IGrandUser _user;

        private string _key;
        private bool _expectedValue;

        public BoolSessionCondition(string key, bool expectedValue = true) {
            _key = key;
            _expectedValue = expectedValue;
        }

        public bool isMet() {
            return _user.GetSessionValue<bool>(_key) == _expectedValue;
        }
    }
}
