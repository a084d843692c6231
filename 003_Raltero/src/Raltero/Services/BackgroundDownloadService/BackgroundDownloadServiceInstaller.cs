/*
 * Binds IBackgroundDownloadService as a non-lazy singleton built from these inspector settings.
 * The service is therefore created during installation, and its lifecycle event subscriptions take
 * effect then.
 */
using Zenject;

namespace Raltero.Services.BackgroundDownloadService
{
    public class BackgroundDownloadServiceInstaller : MonoInstaller
    {
        public string MachineProgressionsMap = "global-gc3";
        public string[] HighPriorityBundles;
        public string FeatureEnabledKey = "backgroundDownloads.isEnabled";

        public float ReconnectionTime = 5f;
        public int MaxRetriesPerBundle = 5;

        public override void InstallBindings()
        {
            // WithArguments supplies the constructor's plain values, and the container resolves
            // the service dependencies.
            Container.Bind<IBackgroundDownloadService>().To<BackgroundDownloadService>().AsSingle()
                .WithArguments(MachineProgressionsMap, HighPriorityBundles, ReconnectionTime, MaxRetriesPerBundle,
                    FeatureEnabledKey).NonLazy();
        }
    }
}
