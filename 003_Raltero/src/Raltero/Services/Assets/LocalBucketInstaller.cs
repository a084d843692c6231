/*
 * Binds ILocalBucketUrlProvider to a provider that reads a bucket URL from a JSON file in
 * StreamingAssets.
 */
using UnityEngine;
using Zenject;
using Raltero;
using Frame.AssetLoading;
using System;
using ProjectUtility.Environment;
using System.IO;

namespace Raltero.Services.Assets
{
	public class LocalBucketInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
            // AsSingle shares one provider, but that provider rereads the file on every
            // GetLocalBucketUrl call.
            Container.Bind<ILocalBucketUrlProvider>().To<LocalBucketUrlProvider>().AsSingle();
        }
    }

    public class LocalBucketUrlProvider : ILocalBucketUrlProvider
	{
        public string GetLocalBucketUrl()
        {
            LocalBucketUrlConfig config;
            string configPath = Application.streamingAssetsPath + "/customAssetLoadingConfig.json";
            // JsonUtility fills public fields by name, so the file's key must be BucketUrl. A
            // missing file makes ReadAllText throw.
            config = JsonUtility.FromJson<LocalBucketUrlConfig>(File.ReadAllText(configPath));
            return config?.BucketUrl;
        }
	}

    [Serializable]
    public class LocalBucketUrlConfig
    {
        public string BucketUrl;
    }
}
