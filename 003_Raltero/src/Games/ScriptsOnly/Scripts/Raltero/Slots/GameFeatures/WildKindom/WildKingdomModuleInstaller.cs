/*
 * Installer configured in the Inspector that builds one HotReelConfig from the serialized sound
 * map, hot wild symbol id and reveal patterns, and hands it to HotReelInstaller. It then binds
 * HotReelAnimatorPresenter as a single instance under its interfaces and its own type.
 */
using System.Collections.Generic;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Audio;
using Raltero.Slots.Installers;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("WildKingdom Features")]
    public class WildKingdomModuleInstaller : SPKConfigurationInstaller
    {
        [SerializeField]
        [global::Raltero.Slots.Audio.EnumSFX(typeof(HotReelAudio))]
        AudioClipMap HotReelSounds;

        [SerializeField]
        string HotWildSymbolId;

        [SerializeField]
        public List<HotReelAnimationConfig> HotWildReelReveal = new List<HotReelAnimationConfig>();

        public override void InstallBindings()
        {
            // The config is passed as a constructor argument to HotReelInstaller, which binds that
            // same instance.
            Container.Install<HotReelInstaller>(
                                        new object[] { new HotReelConfig(HotReelSounds, HotWildSymbolId, HotWildReelReveal) });
            // Binding the class itself lets the tasks inject the concrete
            // HotReelAnimatorPresenter, while the view takes the interface.
            Container.BindInterfacesAndSelfTo<HotReelAnimatorPresenter>().AsSingle();
        }
    }
}
