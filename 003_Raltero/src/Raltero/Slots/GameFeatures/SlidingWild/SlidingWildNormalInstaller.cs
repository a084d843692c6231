using Raltero.Slots.Audio;
using Zenject;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    // requires the data container passed in through construction, then bind it. 
    public class SlidingWildNormalInstaller : Installer
    {
        SlidingWildConfigVO config;

        public SlidingWildNormalInstaller(SlidingWildConfigVO configVo)

        {
            this.config = configVo;
        }

        public override void InstallBindings()
        {
            // Every consumer of SlidingWildVO in this container receives this one instance.
            Container.Bind<SlidingWildVO>().FromInstance(config.slidingWildVO); // takes your instance and slides it into across the DI map
            Container.BindInterfacesTo<SlidingWildContainerPM>().AsSingle();    // bind the interface to Sliding Wild container as a single

            AudioMapUtils.InstallAudio(Container, config.audioClipMap.GetValues<SlidingWildSFX>());  // configure the audio      
        }
    }
}
