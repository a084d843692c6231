/*
 * An orchestration task registered as "UnloadBundle" that asks the asset service to unload one
 * bundle and completes within the same Execute call. Its second parameter chooses whether objects
 * already loaded from the bundle are unloaded as well.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.AssetLoading
{
    [Task("UnloadBundle", "Frame.AssetLoading")]
    [Parameter("Bundle ID", typeof(string), Index = 1)]
    [Parameter("Unload all loaded objects", typeof(bool), Index = 2)]
    public class UnloadBundleTask : TimedAbstractTask
    {
        private readonly IAssetLoadingService _assetService;
        private readonly string _bundleId;
        private readonly bool _unloadAllLoadedObjects;

        public UnloadBundleTask(IAssetLoadingService assetService, string bundleId, bool UnloadAllLoadedObjects = false)
        {
            _assetService = assetService;
            _bundleId = bundleId;
            _unloadAllLoadedObjects = UnloadAllLoadedObjects;
        }

        public override void Execute()
        {
            base.Execute();
            _assetService.UnloadBundle(_bundleId, _unloadAllLoadedObjects);
            // Completion does not wait on anything after the unload call.
            Complete();
        }
    }
}
