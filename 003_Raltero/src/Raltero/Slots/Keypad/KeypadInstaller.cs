/*
 * Registers the keypad's presentation models and command delegates in a Zenject container, using
 * settings from a KeypadConfigurationVO passed to the constructor. InstallBindings runs in three
 * steps: the user-interaction sounds, then the base-game keypad, then the free-spins keypad. Most
 * models are bound AsSingle through their interfaces, so all consumers of those interfaces share
 * one instance. Many small delegate types are bound to lambdas that call one method on a resolved
 * executor, which lets other code show, hide, enable or disable a keypad element without depending
 * on the model type. Configuration values decide which optional or alternative models get
 * registered.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using Raltero.Slots.Keypad.BaseGame.BetPerLine;
using Raltero.Slots.Keypad.BaseGame.FastPlay;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Keypad.BaseGame.WinPanel;
using Raltero.Slots.Keypad.FreeSpins.Remaining;
using Raltero.Slots.Keypad.Freespins;
using Raltero.Slots.Keypad.Freespins.FreeSpinsButton;
using Raltero.Slots.Keypad.Freespins.Multiplier;
using Raltero.Slots.Keypad.Freespins.Remaining;
using Raltero.Slots.Keypad.Freespins.TotalWin;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad
{
    public class KeypadInstaller : Installer
    {
        private AudioClipMap sfx;
        
        /// <summary>
        /// Although this field is serialized, the constructor overwrites it, so the value that
        /// counts is the one in the configuration object.
        /// </summary>
        [SerializeField]
        [Tooltip("Defines whether the Spin, Skip and Stop buttons are locked during autoplay")]
        private bool autoplayLocksSpinButtons;
        
        public FreespinsTotalWinMode freespinsTotalWinMode;
        public KeypadModesScriptableObject _keypadModesScriptableObject;
        
        
        /// <summary>
        /// Copies every setting out of the configuration up front, and the install methods read
        /// only these copies afterwards.
        /// </summary>
        public KeypadInstaller(KeypadConfigurationVO keypadConfigurationVo)
        {
            sfx = keypadConfigurationVo.sfx;
            autoplayLocksSpinButtons = keypadConfigurationVo.autoplayLocksSpinButtons;
            freespinsTotalWinMode = keypadConfigurationVo.freespinsTotalWinMode;
            _keypadModesScriptableObject = keypadConfigurationVo.KeypadModesScriptableObject;
        }
        
        public override void InstallBindings()
        {
            // sfx is dereferenced here, so a configuration with a null sound map fails at install
            // time; the values the map holds for the UserInteractionSFX enum are what get
            // installed.
            AudioMapUtils.InstallAudio(Container, sfx.GetValues<UserInteractionSFX>());
            InstallKeypad(autoplayLocksSpinButtons);
            InstallFreeSpinsKeypad();
        }

        /// <summary>
        /// The lock flag arrives as a parameter, but the modes asset is still read from the field.
        /// </summary>
        public void InstallKeypad(bool autoplayLocksSpinButtons)
        {
            Container.BindInterfacesTo<KeypadPM>().AsSingle();
            Container.BindInterfacesTo<AutoSpinPresenter>().AsSingle();
            Container.BindInterfacesTo<AutoSpinButtonPM>().AsSingle();
            
            Container.BindInterfacesTo<BetSizePerLinePM>().AsSingle();
            Container.BindInterfacesTo<FastPlayButtonPM>().AsSingle();
            Container.BindInterfacesTo<WinPanelPM>().AsSingle();
            Container.BindInterfacesTo<WinBoxPM>().AsSingle();
            Container.BindInterfacesTo<KeypadModeSelectorPM>().AsSingle();
            // GlobalKeypadPM and the modes asset are registered only when the configuration
            // supplied an asset; with none, nothing is bound for either of them here.
            if (_keypadModesScriptableObject != null)
            {
                Container.BindInterfacesTo<GlobalKeypadPM>().AsSingle();
                Container.Bind<KeypadModesScriptableObject>().FromInstance(_keypadModesScriptableObject);
                Container.BindInstance(_keypadModesScriptableObject).WhenInjectedInto<GlobalKeypadPM>();
            }
            Container.BindInterfacesTo<SkipWinPresentationButtonPM>().AsSingle();
            Container.BindInterfacesTo<SpinButtonPM>().AsSingle();
            Container.BindInterfacesTo<StopSpinButtonPM>().AsSingle();
            
            // The same bool is scoped with WhenInjectedInto, so only the spin, stop and skip
            // button models receive it and no other bool dependency picks it up.
            Container.BindInstance(autoplayLocksSpinButtons).WhenInjectedInto<SpinButtonPM>();
            Container.BindInstance(autoplayLocksSpinButtons).WhenInjectedInto<StopSpinButtonPM>();
            Container.BindInstance(autoplayLocksSpinButtons).WhenInjectedInto<SkipWinPresentationButtonPM>();
            
            // Each delegate binding resolves the named executor interface and wraps one of its
            // methods in a parameterless lambda, so code that injects the delegate type can call
            // that method without holding a reference to the model.
            Container.Bind<ShowSpinButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Show());
            Container.Bind<HideSpinButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Hide());
            Container.Bind<EnableSpinButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Enable());
            Container.Bind<DisableSpinButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Disable());

            Container.Bind<DisableStopButton>().FromResolveGetter<IStopButtonExecutor>(pm => () => pm.Disable());
            Container.Bind<EnableStopButton>().FromResolveGetter<IStopButtonExecutor>(pm => () => pm.Enable());
            Container.Bind<ShowStopButton>().FromResolveGetter<IStopButtonExecutor>(pm => () => pm.Show());
            Container.Bind<HideStopButton>().FromResolveGetter<IStopButtonExecutor>(pm => () => pm.Hide());

            Container.Bind<DisableSkipButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Disable());
            Container.Bind<EnableSkipButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Enable());
            Container.Bind<ShowSkipButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Show());
            Container.Bind<HideSkipButton>().FromResolveGetter<ISkipWinPresentationButtonExecutor>(pm => () => pm.Hide());

            Container.Bind<HideWinPanel>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.Hide());
            Container.Bind<ShowWinPanel>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.Show());

            Container.Bind<HideAutoSpinCounter>().FromResolveGetter<IAutoSpinButtonExecutor>(pm => () => pm.HideAutoSpinCounter());
            Container.Bind<ShowAutoSpinCounter>().FromResolveGetter<IAutoSpinButtonExecutor>(pm => () => pm.ShowAutoSpinCounter());
            
            Container.Bind<ShowGoodLuckMessage>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.ShowGoodLuckMessage());
            Container.Bind<HideGoodLuckMessage>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.HideGoodLuckMessage());
            
            Container.Bind<ShowWinLabelMessage>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.ShowWinLabelMessage());
            Container.Bind<HideWinLabelMessage>().FromResolveGetter<IWinPanelExecutor>(pm => () => pm.HideWinLabelMessage());
            
            Container.Bind<ShowGoodLuckImage>().FromResolveGetter<IWinBoxExecutor>(pm => () => pm.ShowGoodLuckImage());
            Container.Bind<HideGoodLuckImage>().FromResolveGetter<IWinBoxExecutor>(pm => () => pm.HideGoodLuckImage());
        }

        public void InstallFreeSpinsKeypad()
        {
            // This is bound to itself as well as to its interfaces, because the two swap delegates
            // below resolve the concrete FreeSpinsKeypadPM type.
            Container.BindInterfacesAndSelfTo<FreeSpinsKeypadPM>().AsSingle();
            
            Container.Bind<SwapFSButtonWithFSCounter>().FromResolveGetter<FreeSpinsKeypadPM>(x => () => x.SwapFSButtonWithFSCounter());
            Container.Bind<SwapFSCounterWithFSButton>().FromResolveGetter<FreeSpinsKeypadPM>(x => () => x.SwapFGCounterWithFSButton());
            
            // Only COUNTUP selects the count-up total-win model; every other mode value falls
            // through to FreeSpinsTotalWinPM.
            switch (freespinsTotalWinMode)
            {
                case FreespinsTotalWinMode.COUNTUP:
                    Container.BindInterfacesTo<FreespinsCountupTotalWinPM>().AsSingle();
                    break;
                default:
                    Container.BindInterfacesTo<FreeSpinsTotalWinPM>().AsSingle();
                    break;
            }
            
            Container.BindInterfacesTo<FreeSpinsMultiplierPM>().AsSingle();
            
            // Each condition reads hasRetriggerFeature from FreeSpinsRetriggerConfigVO at resolve
            // time, so that type must be resolvable from the same container. The two conditions
            // are negations of each other, so for a given flag only one of these bindings is
            // active: with the flag true the retrigger model is used and the RemainingFreeSpinsPM
            // binding is ignored.
            Container.BindInterfacesAndSelfTo<RemainingFreeSpinsRetriggerPM>()
                .AsSingle()
                .When((context) => context.Container.Resolve<FreeSpinsRetriggerConfigVO>().hasRetriggerFeature);
            
            Container.BindInterfacesTo<RemainingFreeSpinsPM>()
                .AsSingle()
                .When((context) => !context.Container.Resolve<FreeSpinsRetriggerConfigVO>().hasRetriggerFeature);
            Container.BindInterfacesTo<AllWinMultiplierPM>().AsSingle();
            Container.BindInterfacesTo<FreeSpinsButtonPM>().AsSingle();
            
            // The spin-start and win-presentation-start notifications are exposed as delegates, so
            // callers can forward them to whatever implements IFreeSpinsButtonPM without a
            // reference to it.
            Container.Bind<FreeSpinsNotifySpinStart>().FromResolveGetter<IFreeSpinsButtonPM>(pm => () => pm.SpinStarted());
            Container.Bind<FreeSpinsNotifyWinPresentationStart>().FromResolveGetter<IFreeSpinsButtonPM>(pm => () => pm.WinPresentationStarted());
        }
    }
}
