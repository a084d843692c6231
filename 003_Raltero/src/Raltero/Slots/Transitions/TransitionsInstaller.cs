/*
 * Zenject installer for game transitions: it binds one GameTransitionPM, installs the transition
 * audio clips, and exposes selected PM methods as delegate types. Each delegate is built from the
 * resolved PM, so all of them act on the same single instance and its shared audio state.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Transitions.MainAnimatorTransitions;
using Zenject;
using static Raltero.Slots.Audio.AudioMapUtils;

namespace Raltero.Slots.Transitions
{
    public class TransitionsInstaller : Installer
    {
        private AudioClipMap sounds;

        public TransitionsInstaller(AudioClipMap sounds)
        {
            this.sounds = sounds;
        }

        public override void InstallBindings()
        {
            BindGameTransitionPM();
            BindAudio();
            BindDelegates();
        }

        protected void BindGameTransitionPM()
        {
            // AsSingle makes every interface, every delegate and the PM itself resolve to one
            // instance.
            Container.BindInterfacesAndSelfTo<GameTransitionPM>().AsSingle();
        }

        private void BindAudio()
        {
            // Installs the clips of the map keyed by the GameTransitionSFX values.
            InstallAudio(Container, sounds.GetValues<GameTransitionSFX>());
        }

        private void BindDelegates()
        {
            // Each getter resolves the PM on demand and wraps one of its methods in the matching
            // delegate type.
            Container.Bind<PlayFreespinsIntroTransition>()
                .FromResolveGetter((GameTransitionPM pm) =>
                    new PlayFreespinsIntroTransition(pm.FreeSpinsPlayIntroTransition));

            Container.Bind<PlayFreespinsBackgroundMusic>()
                .FromResolveGetter((GameTransitionPM pm) =>
                    new PlayFreespinsBackgroundMusic(pm.FreespinsIntroCompleted));

            Container.Bind<PlayFreeSpinsOutroTransition>().FromResolveGetter((GameTransitionPM pm) =>
                new PlayFreeSpinsOutroTransition(pm.FreeSpinsPlayOutroTransition));

            Container.Bind<PlayBackgroundMusic>().FromResolveGetter((GameTransitionPM pm) =>
                new PlayBackgroundMusic(pm.PlayBackgroundMusic));

            Container.Bind<StopBackgroundMusic>().FromResolveGetter((GameTransitionPM pm) =>
                new StopBackgroundMusic(pm.StopBackgroundMusic));
        }
    }
}
