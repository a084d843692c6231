/*
 * Condition that reads a feature-config flag by key each time it is checked, with no caching.
 */
using Frame.Orchestration;
using Frame.FeatureConfig;
using Zenject;

namespace Raltero.Common.Orchestration {
    public class IsFeatureEnabledCondition : ICondition {
        [Inject]
        private IFeatureConfigModel _featureConfig;

        private string _key;

        public IsFeatureEnabledCondition(string key) {
            _key = key;

        }

        public bool isMet() {
            bool isEnabled;
            // A key that is missing or cannot be read as a bool counts as disabled, so isMet
            // returns false instead of failing.
            if (_featureConfig.TryGetConfigValueAsBool(_key, out isEnabled)) {
                return isEnabled;
            }
            return false;
        }
    }
}
