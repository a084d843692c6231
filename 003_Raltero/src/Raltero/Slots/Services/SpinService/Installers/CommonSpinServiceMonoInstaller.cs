/*
 * Wires the shared spin-service configuration from scene-set values. The MonoInstaller binds the
 * GameProvider and installs a plain installer, which binds the config and a ForceReelPM built from
 * the config and the debug spin lists.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using Raltero.Slots.Debug;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Installers
{
    public class CommonSpinServiceMonoInstaller : MonoInstaller
    {
        public RemoteConfigVO config;
        public DebugSpinRequestVO[] debugSpins;
        public DebugLocalSpinVO[] debugLocalSpins;
        public GameProvider GameProvider;

        public override void InstallBindings()
        {
            // A null local-spin list becomes an empty array before it reaches ForceReelPM.
            if (debugLocalSpins == null)
            {
                debugLocalSpins = new DebugLocalSpinVO[0];
            }

            Container.Bind<GameProvider>().FromInstance(GameProvider).AsSingle();
            // Zenject matches these extra arguments to the CommonSpinServiceInstaller constructor
            // by type.
            Container.Install<CommonSpinServiceInstaller>(new object[] { config, debugSpins, debugLocalSpins });
        }
    }
    
    public class CommonSpinServiceInstaller : Installer
    {
        private RemoteConfigVO config;
        private DebugSpinRequestVO[] debugSpins;
        private DebugLocalSpinVO[] debugLocalSpins;

        public CommonSpinServiceInstaller(RemoteConfigVO config, DebugSpinRequestVO[] debugSpins, DebugLocalSpinVO[] debugLocalSpins)
        {
            this.config = config;
            this.debugLocalSpins = debugLocalSpins;
            this.debugSpins = debugSpins;
        }

        public override void InstallBindings()
        {
            Container.BindInstance(config);
            // ForceReelPM is constructed here rather than by the container, so its constructor
            // gets no injection.
            Container.Bind<IForceReelPM>().FromInstance(new ForceReelPM(config, debugSpins, debugLocalSpins));
        }
    }
}
