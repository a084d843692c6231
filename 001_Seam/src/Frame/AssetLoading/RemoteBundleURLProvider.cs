/*
 * Builds and caches the remote base URLs for bundles from feature config. The main URL is the
 * configured bundles URL, or the local bucket URL when forced and available, followed by the app
 * version with build number and the platform folder. The content URL is the configured content URL
 * plus the platform folder. Each result ends in "/" and is computed once per instance, so later
 * config changes are not picked up.
 */
using System.IO;
using Frame.FeatureConfig;
using Frame.Device;
using Zenject;

namespace Frame.AssetLoading
{
    public class RemoteBundleURLProvider : IBundleURLProvider
    {
        private string _filePath;
        private string _contentFilePath;
        private readonly IFeatureConfigModel _networkFeatureConfig;
        private readonly BundleLoadingMode _loadingMode;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly FeatureConfigKeys _configKeys;
        private readonly ILocalBucketUrlProvider _localBucketUrlProvider;

        /// <summary>
        /// Null when no provider was injected, since the constructor parameter is optional.
        /// </summary>
        private string LocalBucketUrl => _localBucketUrlProvider?.GetLocalBucketUrl();

        public RemoteBundleURLProvider(IFeatureConfigModel featureConfig, BundleLoadingMode loadingMode,
            IDeviceInfoService deviceInfoService, FeatureConfigKeys configKeys,
            [InjectOptional] ILocalBucketUrlProvider localBucketUrlProvider)
        {
            _networkFeatureConfig = featureConfig;
            _loadingMode = loadingMode;
            _deviceInfoService = deviceInfoService;
            _configKeys = configKeys;
            _localBucketUrlProvider = localBucketUrlProvider;
        }

        private string GetPlatformString()
        {
            // The platform folder is fixed to "Android" for every device.
            return "Android";
        }

        public string GetBundleURL()
        {
            if (_filePath == null)
            {
                var bundlesUrl = _networkFeatureConfig.GetConfigValueString(_configKeys.MainBundlesURLKey);
                // The local bucket URL replaces the configured one only when the keys force it and
                // the provider returns a URL that is not null.
                if (_configKeys.ForceLocalBucketUrl && LocalBucketUrl != null)
                {
                    bundlesUrl = LocalBucketUrl;
                }
                // Path.Combine inserts the OS separator, so "base" and version "1.0.7" give
                // "base/1.0.7/Android/" on a system that uses "/".
                _filePath  = Path.Combine(bundlesUrl,
                    _deviceInfoService.GetDeviceInfo().AppVersionWithBuildNumber, GetPlatformString()) + "/";
            }
            return _filePath;
        }

        public string GetContentBundleURL()
        {
            // Computed on the first call and then returned from the field.
            return _contentFilePath ?? (_contentFilePath = Path.Combine(_networkFeatureConfig.GetConfigValueString(_configKeys.ContentBundlesURLKey),
                       GetPlatformString()) + "/");
        }

        public string GetVersionedContentTypeURL(string contentType, string version)
        {
            // The content URL already ends in "/", so Path.Combine adds no extra separator:
            // contentType "cards" and version "3" give "<content URL>cards/3/".
            return Path.Combine(GetContentBundleURL(), contentType, version) + "/";
        }

        /// <summary>
        /// Holds the feature-config keys to read and whether the local bucket URL takes precedence
        /// over the configured main URL.
        /// </summary>
        public class FeatureConfigKeys
        {
            public readonly string MainBundlesURLKey;
            public readonly string ContentBundlesURLKey;
            public readonly bool ForceLocalBucketUrl;

            public FeatureConfigKeys(string mainBundlesUrlKey, string contentBundlesUrlKey,
                bool forceLocalBucketUrl = false)
            {
                MainBundlesURLKey = mainBundlesUrlKey;
                ContentBundlesURLKey = contentBundlesUrlKey;
                ForceLocalBucketUrl = forceLocalBucketUrl;
            }
        }
    }
}
