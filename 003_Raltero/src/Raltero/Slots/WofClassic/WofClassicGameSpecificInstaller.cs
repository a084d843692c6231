/*
 * Registers the game-specific Zenject bindings. These are the prize wheel configuration asset as
 * an instance, one shared prize wheel model, the prize wheel presenter, the payline map presenter
 * and the win line details looper.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Bets.SlotGame.Features.Index;
using Raltero.Slots.Keypad.BaseGame.PayAllWins.SymbolAction;
using Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.SpinService.Tasks;
using Raltero.Slots.WofClassic.CelebrationPhase;
using Raltero.Slots.WofClassic.Features.PrizeWheel;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Slots.WofClassic.Keypad.BaseGame.Win.Tasks;
using Raltero.Slots.WofClassic.Paylines;
using Raltero.Slots.WofClassic.Paylines.Views;
using Raltero.Slots.WofClassic.Reels.Conditions;
using Raltero.Slots.WofClassic.Services.SpinService.Response.SymbolActions;
using Raltero.Slots.WofClassic.Services.SpinService.Tasks;
using Raltero.Slots.WofClassic.SrdbugHandlers;
using UnityEngine;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Data;

namespace Raltero.Slots.WofClassic
{
    public class WofClassicGameSpecificInstaller : SPKConfigurationInstaller
    {
        public PrizeWheelConfiguration PrizeWheelConfiguration;
        
        public override void InstallBindings()
        {
            // Binds the asset assigned in the inspector on this installer.
            Container.Bind<PrizeWheelConfiguration>().FromInstance(PrizeWheelConfiguration);
            Container.Bind<IPrizeWheelModel>().To<PrizeWheelModel>().AsSingle();
            
            // BindInterfacesAndSelfTo exposes one instance under all its interfaces. Views that
            // inject IPrizeWheelPresenter and tasks that inject IPrizeWheelExecutor therefore
            // share the same presenter.
            Container.BindInterfacesAndSelfTo<PrizeWheelPresenter>().AsSingle();
            
            // The same applies here: the view registers through IPaylineMapPresenter on the
            // instance that tasks query through IPaylineMapExecutor.
            Container.BindInterfacesAndSelfTo<PaylineMapPresenter>().AsSingle();
            Container.Bind<IWinLineDetailsLooper>().To<WinLineDetailsLooper>().AsSingle();
        }
    }
}
