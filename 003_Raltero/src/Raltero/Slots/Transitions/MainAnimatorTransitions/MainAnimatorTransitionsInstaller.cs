/*
 * Zenject installer that binds the main-animator transitions model as one shared instance under
 * its interfaces and its own type. It then binds one delegate type per transition, each built by
 * resolving that same instance and wrapping one of its Trigger methods, so callers can start a
 * transition without holding the model. Last, it installs the transition sounds taken from the
 * injected audio map.
 */
using Raltero.Slots.Audio;
using Zenject;
using SmartMath.Between.Sugar;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    public class MainAnimatorTransitionsInstaller : Installer
    {
        /// <summary>
        /// The audio map comes from whoever constructs the installer; it is read only in
        /// InstallBindings.
        /// </summary>
        private AudioClipMap _sounds;

        public MainAnimatorTransitionsInstaller(AudioClipMap sounds)
        {
            _sounds = sounds;
        }
        public override void InstallBindings()
        {
            // AsSingle makes every FromResolveGetter below wrap the same instance that the view
            // receives through IMainAnimatorTransitionsPM.
            Container.BindInterfacesAndSelfTo<MainAnimatorTransitionsPM>().AsSingle();

            // View-PM binding for Idle

            Container.Bind<TriggerIdleAnim>().FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerIdleAnim(x.TriggerIdle));

            // View-PM binding for Game 
            Container.Bind<TriggerGameIntroAnim>().FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerGameIntroAnim(x.TriggerGameIntro));
            // View-PM binding for Anticipation
            Container.Bind<TriggerBackgroundAnticipationAnim>()
                .FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerBackgroundAnticipationAnim(x.TriggerAnticipation));

            // View-PM binding for Bonus
            Container.Bind<TriggerFreeSpinsBonusAnim>()
                .FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerFreeSpinsBonusAnim(x.TriggerFreeSpinsBonus));

            // View-PM binding for Free Spins outro
            Container.Bind<TriggerFreeSpinsOutroAnim>()
                .FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerFreeSpinsOutroAnim(x.TriggerFreeSpinsOutro));
            
            // View-PM binding for Free Spins intro
            Container.Bind<TriggerFreeSpinsIntroAnim>()
                .FromResolveGetter<MainAnimatorTransitionsPM>(x => new TriggerFreeSpinsIntroAnim(x.TriggerFreeSpinsIntro));


            // Only the GameTransitionSFX entries of the map are installed here.
            AudioMapUtils.InstallAudio(Container, _sounds.GetValues<GameTransitionSFX>());
        }
    }
}
