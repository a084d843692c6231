/*
 * Zenject installer that registers the transition sound clips from the serialized map, then binds
 * one GameTransitionsContainerPM under all its interfaces and itself, so the view and the tasks
 * share one instance.
 */
namespace Raltero.Slots.RichesOfEgypt.Transitions {
    using Audio;
    using UnityEngine;
    using Zenject;

    public class GameTransitionsInstaller : MonoInstaller {
        [SerializeField]
        [EnumSFX(typeof(TransitionAudio))]
        private AudioClipMap sounds;

        public override void InstallBindings() {
            RegisterSounds();
            Container.BindInterfacesAndSelfTo<GameTransitionsContainerPM>().AsSingle();
        }

        private void RegisterSounds() {
            AudioMapUtils.InstallAudio(Container, sounds.GetValues<TransitionAudio>());
        }
    }
}
