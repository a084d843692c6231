/*
 * Loads a bundle only when a named feature flag is on, and otherwise completes at once. Abort, the
 * pending flag and Complete work as in the base abortable bundle task: an abort during a pending
 * load waits for the callback, and a success after an abort unloads the bundle. There are no
 * progress or status updates, and a failure with no abort leaves the task open.
 */
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Orchestration;

namespace Frame.AssetLoading
{
    public class LoadFeatureBundleTask : TimedAbstractTask, IAbortable
    {
        private readonly IAssetLoadingService _assetService;
        private readonly string _bundleId;
        private IFeatureConfigModel _networkFeatureConfig;
        private readonly string _featureName;
        private bool _bundleRequestedAndPending;
        private bool _aborted;

        public LoadFeatureBundleTask(IAssetLoadingService assetService, IFeatureConfigModel networkFeatureConfig, string bundleId, FeatureConfig.FeatureConfig featureConfig)
        {
            _assetService = assetService;
            _bundleId = bundleId;
            _networkFeatureConfig = networkFeatureConfig;
            // The feature's name is the config key read in Execute.
            _featureName = featureConfig.Name;
        }

        public override void Execute()
        {
            base.Execute();
            // Only the out value is read; when it is false the task completes without a request,
            // and Complete then sees nothing pending.
            _networkFeatureConfig.TryGetConfigValueAsBool(_featureName, out var isFeatureActivated);
            if (!isFeatureActivated)
            {
                Complete();
                return;
            }

            _bundleRequestedAndPending = true;
            _aborted = false;
            // No progress callback is passed, and a failed load completes the task only after
            // Abort, which waits for it.
            _assetService.LoadBundle(_bundleId, Complete, OnLoadFailed, null);
        }

        private void OnLoadFailed(string error)
        {
            // Cleared first, so a later Abort completes the task at once and Complete does not
            // unload a bundle that never loaded.
            _bundleRequestedAndPending = false;
            if (_aborted)
            {
                Complete();
            }
        }

        public void Abort()
        {
            _aborted = true;
            if (!_bundleRequestedAndPending)
            {
                Complete();
            }
        }

        protected override void Complete()
        {
            base.Complete();
            // A success callback that arrives after Abort unloads the bundle instead of logging
            // its load time.
            if (_aborted && _bundleRequestedAndPending)
            {
                _assetService.UnloadBundle(_bundleId, false);
            }
            else if (_bundleRequestedAndPending)
            {
                RalteroLog.LogDebug("Bundle " + _bundleId + " loaded in " + LastExecutionMiliseconds + " ms");
            }
            _bundleRequestedAndPending = false;
        }
    }
}
