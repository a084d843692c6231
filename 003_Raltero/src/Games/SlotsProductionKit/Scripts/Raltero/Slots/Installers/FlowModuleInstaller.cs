/*
 * Zenject installer for the flow module. It installs the free-spins features and main animator
 * transitions sub-installers and binds the main animator custom events model. It binds the bonus
 * wheel and the free-spins selector only when their flags are set. The Inspector fields below are
 * handed into those bindings, so each optional config is read only when its flag is ticked.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Data;
using Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Model;
using Raltero.Slots.GameFeatures.Freespins.Wheel;
using Raltero.Slots.Installers;
using Raltero.Slots.Transitions;
using Raltero.Slots.Transitions.MainAnimatorTransitions;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;

namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("Flow")]
    public class FlowModuleInstaller : SPKConfigurationInstaller
    {
        [EnumSFX(typeof(GameTransitionSFX))] 
        public AudioClipMap sounds;
        
        public FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo;
        
        public BonusWheelConfigurationVO BonusWheelConfiguration;
        
        public FreespinsSelectorConfigurationVO freespinsSelectorConfiguration;

        /// <summary>
        /// Defaults to false, so BonusWheelConfiguration is not bound unless this is ticked.
        /// </summary>
        public bool hasBonusWheel = false;
        
        public bool hasFreespinsSelector = false;

        public override void InstallBindings()
        {
            Container.Install<FreespinsFeaturesInstaller>(new object[] { freeSpinsRetriggerConfigVo });
            Container.Install<MainAnimatorTransitionsInstaller>(new object[] { sounds });
            // BindInterfacesTo with AsSingle shares one instance across every interface the model
            // implements. The animator view, the wait task and the parameter setters therefore all
            // reach the same object.
            Container.BindInterfacesTo<MainAnimatorCustomEventsModel>().AsSingle();

            if (hasBonusWheel)
            {
                BindBonusWheel();
            }
            
            if (hasFreespinsSelector)
            {
                BindFreespinsSelector();
            }
        }

        private void BindBonusWheel()
        {
            Container.Bind<IBonusWheelPM>().To<BonusWheelPM>().AsSingle();
            Container.BindInstance(BonusWheelConfiguration).AsSingle();
        }

        private void BindFreespinsSelector()
        {
            // The config goes only to this model, as an extra constructor argument; it is not
            // bound in the container.
            Container.Bind<IFreespinsSelectorModel>().To<FreespinsSelectorModel>().AsSingle()
                .WithArguments(freespinsSelectorConfiguration);
        }
    }
}
