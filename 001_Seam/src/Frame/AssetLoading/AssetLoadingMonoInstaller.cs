/*
 * Chooses where asset bundles come from and registers the loading services that match that choice.
 * InstallBindings always binds a singleton image loader and the chosen BundleLoadingMode. It then
 * binds exactly one bundle URL provider and one AssetLoadingService through one of the two Bind
 * helpers. Both helpers pass the same timeout and chunk size, and differ only in the provider type
 * and the final flag: false for remote, true for streaming assets. A mode outside the three listed
 * cases binds neither a provider nor a loading service.
 */
using Frame.Logger;
using Zenject;

namespace Frame.AssetLoading
{
    public class AssetLoadingMonoInstaller : MonoInstaller
    {
        public string SEAMBundleURLFeatureFlagKey = "s3BucketUrl";
        public string SEAMContentBundleURLFeatureFlagKey = "s3ContentBucketUrl";
        public int DownloadTimeoutInSeconds = 60;
        /// <summary>
        /// 1024 * 100 = 102400 bytes per chunk, handed to AssetLoadingService together with the
        /// timeout.
        /// </summary>
        public int AssetsDownloadChunkSize = 1024 * 100; //default 100 KB (= 1024 bytes per KB * 100)

        public BundleLoadingMode LoadingMode;
        public bool ForceLocalBucketUrl;

        public override void InstallBindings()
        {
            Container.Bind<IImageLoadingService>().To<ImageLoadingService>().AsSingle();

            Container.Bind<BundleLoadingMode>().FromInstance(LoadingMode);
            
            switch (LoadingMode)
            {
                case BundleLoadingMode.FromStreamingAssets:
                    BindStreamingAssetsConfig();
                    break;

                case BundleLoadingMode.DownloadFromRemote:
                    BindRemoteAssetsConfig();
                    break;

                // Virtual mode is not served here: it logs a warning and then gets the same
                // bindings as streaming assets.
                case BundleLoadingMode.Virtual:
                    RalteroLog.LogWarning("Attempted to enter Virtual mode while on device. Falling back to Streaming Assets.");
                    BindStreamingAssetsConfig();
                    break;

                default:
                    break;
            }
        }

        private void BindRemoteAssetsConfig()
        {
            // The two feature-flag keys and ForceLocalBucketUrl are packed into one
            // FeatureConfigKeys argument for the remote provider.
            Container.Bind<IBundleURLProvider>().To<RemoteBundleURLProvider>().AsSingle()
                .WithArguments(new RemoteBundleURLProvider.FeatureConfigKeys(
                    SEAMBundleURLFeatureFlagKey,
                    SEAMContentBundleURLFeatureFlagKey,
                    ForceLocalBucketUrl
                ));
            Container.Bind<IAssetLoadingService>().To<AssetLoadingService>().AsSingle()
                .WithArguments(DownloadTimeoutInSeconds, AssetsDownloadChunkSize, false);
        }

        private void BindStreamingAssetsConfig()
        {
            Container.Bind<IBundleURLProvider>().To<StreamingAssetsBundleURLProvider>().AsSingle();
            Container.Bind<IAssetLoadingService>().To<AssetLoadingService>().AsSingle()
                .WithArguments(DownloadTimeoutInSeconds, AssetsDownloadChunkSize, true);
        }
    }
}
