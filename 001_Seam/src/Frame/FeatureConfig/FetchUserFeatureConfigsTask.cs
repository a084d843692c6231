/*
 * A registered task that fetches per-user feature configs with the current session token and
 * completes when they arrive. On failure it aborts the injected IAbortable rather than completing
 * itself. Calling Abort on this task completes it, so it can serve as another task's abort target.
 */
using Frame.Authentication;
using Frame.BadNetwork;
using Zenject;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.FeatureConfig
{
    [Task("FetchUserFeatureConfigs", "Frame.FeatureConfig")]
    public class FetchUserFeatureConfigsTask : TimedAbstractTask, IAbortable
    {
        private IFeatureConfigFetchService _featureConfigService;
        private IAuthenticationService _userService;
        private IAbortable _abortOnFailure;
        private DiContainer _container;

        [Inject]
        private void Init(IFeatureConfigFetchService featureConfigService, 
            IAuthenticationService userService,
            IAbortable abortOnFailure)
        {
            _featureConfigService = featureConfigService;
            _userService = userService;
            _abortOnFailure = abortOnFailure;
        }

        public override void Execute()
        {
            base.Execute();

            // With no valid session nothing is requested, and this method does not call Complete.
            if (_userService.CurrentSession.IsValid)
                _featureConfigService.FetchUserConfigValuesForCurrentUserAsync(_userService.CurrentSession.SessionToken, Complete,
                    seamResponse => _abortOnFailure?.Abort());
        }

        public void Abort()
        {
            Complete();
        }
    }
}
