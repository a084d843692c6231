/*
 * Fetches common feature configs and completes on success. On failure it shows the bad-network
 * notice with Execute as the retry action, so a retry reruns the whole task, base.Execute
 * included, and the task stays incomplete until a fetch succeeds.
 */
using Frame.BadNetwork;
using Frame.Orchestration;

namespace Frame.FeatureConfig
{
    public class FetchCommonFeatureConfigsTask : TimedAbstractTask
    {
        private IFeatureConfigFetchService _featureConfigService;
        private IBadNetworkService _badNetworkService;

        public FetchCommonFeatureConfigsTask(
            IFeatureConfigFetchService featureConfigService,
            IBadNetworkService badNetworkService)
        {
            _featureConfigService = featureConfigService;
            _badNetworkService = badNetworkService;
        }

        public override void Execute()
        {
            base.Execute();

            _featureConfigService.FetchCommonFeatureConfigValuesAsync(
                Complete,
                _ => _badNetworkService.ShowBadNetworkInfo(Execute, ""));
        }
    }
}
