/*
 * Unloads a bundle only when a named feature flag is on, and completes at once either way. When
 * the flag is off the bundle is left as it is. Every path through Execute completes synchronously.
 */
using Frame.FeatureConfig;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.AssetLoading
{
    public class UnloadFeatureBundleTask : TimedAbstractTask
    {
        private readonly IAssetLoadingService _assetService;
        private readonly string _bundleId;
        private IFeatureConfigModel _networkFeatureConfig;
        private string _featureName;

        public UnloadFeatureBundleTask(IAssetLoadingService assetService, IFeatureConfigModel networkFeatureConfig, string bundleId, FeatureConfig.FeatureConfig featureConfig)
        {
            _assetService = assetService;
            _bundleId = bundleId;
            _networkFeatureConfig = networkFeatureConfig;
            _featureName = featureConfig.Name;
        }

        public override void Execute()
        {
            base.Execute();
            // Only the out value is read; a false value skips the unload.
            _networkFeatureConfig.TryGetConfigValueAsBool(_featureName, out var isFeatureActivated);
            if (!isFeatureActivated)
            {
                Complete();
                return;
            }

            // Passing false asks the service not to unload objects already loaded from the bundle.
            _assetService.UnloadBundle(_bundleId, false);
            Complete();
        }
    }
}
