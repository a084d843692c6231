/*
 * Installs the attention feature. The MonoInstaller wraps its inspector values in an
 * AttentionConfigVO and installs AttentionInstaller with it. That installer binds one
 * AttentionAnimationModel as IAttentionAnimationModel using the symbol ID and reel list. It also
 * registers the attention clips and binds the config object.
 */
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Zenject;

namespace Raltero.Slots.GameFeatures.Attention
{
    public class AttentionMonoInstaller : MonoInstaller
    {
        [UnityEngine.SerializeField] private string freeGameSymbolID;
        [UnityEngine.SerializeField] private List<int> reels;
        [UnityEngine.SerializeField] [EnumSFX(typeof(AttentionAudio))] private AudioClipMap attentionAudio;

        public override void InstallBindings()
        {
            // Container.Install hands the VO to AttentionInstaller's constructor as its extra
            // argument.
            Container.Install<AttentionInstaller>(
                new AttentionConfigVO(freeGameSymbolID, reels, attentionAudio));
        }
    }

    public class AttentionInstaller : Installer
    {
        private string _freeGameSymbol;
        private List<int> _reels;
        private AudioClipMap _attentionAudio;
        private AttentionConfigVO _attentionConfig;
        
        public AttentionInstaller(AttentionConfigVO attentionConfigVo)
        {
            _freeGameSymbol = attentionConfigVo.freeGameSymbolID;
            _reels = attentionConfigVo.reels;
            _attentionAudio = attentionConfigVo.attentionAudio;
            _attentionConfig = attentionConfigVo;
        }

        public override void InstallBindings()
        {
            // WithArguments feeds the string and the list to the model's constructor, while
            // ISpinDataProvider arrives later through the model's [Inject] Init.
            Container.Bind<IAttentionAnimationModel>().To<AttentionAnimationModel>().AsSingle().WithArguments(_freeGameSymbol, _reels);

            // Clips are registered per AttentionAudio value, and the tasks look them up by casting
            // a reel index to that enum.
            AudioMapUtils.InstallAudio(Container, _attentionAudio.GetValues<AttentionAudio>());
            Container.Bind<AttentionConfigVO>().FromInstance(_attentionConfig);
        }
    }
}
