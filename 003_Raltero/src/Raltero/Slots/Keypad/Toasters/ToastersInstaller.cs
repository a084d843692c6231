/*
 * Wires the toaster components into Zenject. The scene-level ToastersMonoInstaller hands its
 * serialized config to ToastersInstaller, which binds that config, creates one instance each of
 * ToastersPM, WaysToasterPM and GameToasterPM, and exposes chosen PM methods as injectable
 * delegate types. Code that needs to trigger a toaster asks for such a delegate rather than the
 * PM, and every delegate of a type calls the same single instance.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.Toasters
{
    /// <summary>
    /// Parameterless delegate types that the installer binds to ToastersPM methods, which share
    /// their void, no-argument shape.
    /// </summary>
    public class ToastersDelegates
    {
        public delegate void ShowToasters();
        public delegate void ShowNormalToasters();
        public delegate void ShowFreespinsToasters();
        public delegate void HideToasters();
    }

    public class ToastersMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // The config is passed as an extra argument so Zenject can supply it to the
            // ToastersInstaller constructor.
            Container.Install<ToastersInstaller>(new object[] { toastersConfig });
        }

        public ToastersConfigVO toastersConfig;
    }

    public class ToastersInstaller : Installer
    {
        public ToastersInstaller(ToastersConfigVO toastersConfig)
        {
            this.toastersConfig = toastersConfig;
        }
        
        public override void InstallBindings()
        {
            Container.BindInstance(toastersConfig);
            // AsSingle keeps one ToastersPM per container, and BindInterfacesAndSelfTo also
            // registers it under each interface it implements, IDisposable included, so the
            // container can dispose it.
            Container.BindInterfacesAndSelfTo<ToastersPM>().AsSingle();
            // FromResolveGetter resolves that single PM and binds the delegate to its method, e.g.
            // invoking an injected ShowNormalToasters calls ShowNormalGamesToasters, which raises
            // OnShowNormalToasters.
            Container.Bind<ToastersDelegates.ShowNormalToasters>()
                .FromResolveGetter<ToastersPM>(pm => pm.ShowNormalGamesToasters);
            Container.Bind<ToastersDelegates.ShowFreespinsToasters>()
                .FromResolveGetter<ToastersPM>(pm => pm.ShowFreeGamesToasters);
            Container.Bind<ToastersDelegates.HideToasters>().FromResolveGetter<ToastersPM>(pm => pm.HideToasters);
            Container.Bind<ToastersDelegates.ShowToasters>().FromResolveGetter<ToastersPM>(pm => pm.ShowToasters);

            BindWaysToaster();
            BindGameToaster();
        }

        /// <summary>
        /// Binds the game toaster PM the same way, one delegate type per public method, so each
        /// delegate type's signature must match the method it points at.
        /// </summary>
        private void BindGameToaster()
        {
            Container.BindInterfacesAndSelfTo<GameToasterPM>().AsSingle();
            Container.Bind<ShowGameToaster>().FromResolveGetter<GameToasterPM>(pm => pm.Show);
            Container.Bind<HideGameToaster>().FromResolveGetter<GameToasterPM>(pm => pm.Hide);
            Container.Bind<ShowBonusRoundToaster>().FromResolveGetter<GameToasterPM>(pm => pm.ShowBonusRound);
            Container.Bind<ShowGameTotalWinToaster>().FromResolveGetter<GameToasterPM>(pm => pm.ShowGameTotalWin);
            Container.Bind<ShowGameOverToaster>().FromResolveGetter<GameToasterPM>(pm => pm.ShowGameOver);
            Container.Bind<ClearGameToaster>().FromResolveGetter<GameToasterPM>(pm => pm.Clear);
            Container.Bind<DisplayFreeGamesWinOnToaster>().FromResolveGetter<GameToasterPM>(pm => pm.ShowFreeGamesWin);
            Container.Bind<DisplayFreeGamesWinOnToasterWithoutAccumulation>().FromResolveGetter<GameToasterPM>(pm => pm.ShowFreeGamesWinWithoutAccumulation);
            Container.Bind<DisplayBonusRoundEndedOnGameToaster>().FromResolveGetter<GameToasterPM>(pm => pm.ShowBonusRoundEnded);
        }

        /// <summary>
        /// Same pattern for the ways toaster, whose PM also subscribes to the win-lines loop once
        /// injected.
        /// </summary>
        private void BindWaysToaster()
        {
            Container.BindInterfacesAndSelfTo<WaysToasterPM>().AsSingle();
            Container.Bind<ShowWaysToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.Show);
            Container.Bind<HideWaysToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.Hide);
            Container.Bind<ClearWaysToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ClearWaysToaster);
            Container.Bind<DisplayGameWaysOnToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowGameWays);
            Container.Bind<DisplayWinWaysOnToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowWinWays);
            Container.Bind<DisplayWinLineCountOnToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowWinLineCount);
            Container.Bind<DisplayBonusSelectOnToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowBonusSelect);
            Container.Bind<DisplayBonusRetriggerOnToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowBonusRetrigger);
            Container.Bind<DisplayBonusRoundEnded>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowBonusRoundEnded);
            Container.Bind<DisplayBonusRoundOnWaysToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowBonusRound);
            Container.Bind<DisplayFreeGamesWinOnWaysToaster>().FromResolveGetter<WaysToasterPM>(pm => pm.ShowFreeGamesWin);
        }

        public ToastersConfigVO toastersConfig;
    }
}
