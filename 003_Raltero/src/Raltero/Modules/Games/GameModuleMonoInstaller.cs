/*
 * Registers the game module's services, signals and signal handlers in the Zenject container, with
 * three Inspector values passed into the services that need them. InstallBindings binds the
 * services first, then declares the core game signals, then binds the analytics and signal-bus
 * publishers, and finally attaches commands to signals. Publisher types are bound so that
 * resolving one yields a small object wrapping a delegate. That delegate either calls a method on
 * the shared analytics service or fires a signal on the SignalBus. Several signals are declared
 * inside RegisterAnalyticsDelegates, next to the publisher that fires them.
 */
using System;
using Raltero.Modules.Games;
using Raltero.Modules.Games.Messaging;
using Raltero.Slots.Services.BetConfig;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Games
{
    public class GameModuleMonoInstaller : MonoInstaller
    {
        /// <summary>
        /// Passed to GameConfigurationHelper as its constructor argument.
        /// </summary>
        [SerializeField]
        string _machineStoreCategory;
        
        /// <summary>
        /// Passed to GameActivationService as its constructor argument.
        /// </summary>
        [SerializeField]
        string _loadGameTrigger;

        /// <summary>
        /// Passed to GameReconnectDialogService as its constructor argument.
        /// </summary>
        [SerializeField]
        float _backToLobbyTime;

        /// <summary>
        /// Signal declarations come before BindSignalCommands, so each signal a command subscribes
        /// to is already declared when the command is bound.
        /// </summary>
        public override void InstallBindings()
        {
            // One GameActivationService instance serves both interfaces, so the activation state
            // the tasks read through IGameActivationModel is the same object that registers game
            // instances.
            Container.Bind<IGameActivationService, IGameActivationModel>().To<GameActivationService>().AsSingle()
                .WithArguments(_loadGameTrigger);

            Container.Bind<global::Modules.Game.Scripts.App.IGameAnalyticsService>().To<global::Modules.Game.Scripts.App.GameAnalyticsService>().AsSingle();
            
            Container.Bind<IGameServiceProvider>().To<DefaultGameServiceProvider>().AsSingle();
            Container.Bind<IGameSlotsClaimService>().To<GameSlotsGameClaimService>().AsSingle();
            
            // A single GameServiceProxy answers both the init and spin-request interfaces. NonLazy
            // makes the container create it during install rather than on first injection.
            Container.Bind<IGameInitService, IGameSpinRequestService>().To<global::Modules.Game.Scripts.App.GameServiceProxy>().AsSingle().NonLazy();

            Container.Bind<global::Modules.Game.Scripts.App.IGameReconnectDialogService>().To<global::Modules.Game.Scripts.App.GameReconnectDialogService>().AsSingle()
                .WithArguments(_backToLobbyTime);
            
            Container.Bind<IInGameMessage>().To<InGameMessage>().AsSingle();
            // NonLazy creates the preferred-bet service at install time even if nothing injects it
            // yet.
            Container.Bind<IUserPreferredBet>().To<UserPreferredBet>().AsSingle().NonLazy();
            
            // This is a self-binding of the concrete helper, created at install with the store
            // category as its argument.
            Container.Bind<GameConfigurationHelper>().AsSingle().WithArguments(_machineStoreCategory).NonLazy();

            DeclareSignals();
            RegisterAnalyticsDelegates();

            BindSignalCommands();
        }

        void DeclareSignals()
        {
            Container.DeclareSignal<SublobbyTriggeredSignal>();
            Container.DeclareSignal<SublobbyEnteredSignal>();
            Container.DeclareSignal<SublobbyRewardSignal>();
            Container.DeclareSignal<GameTriggeredSignal>();
            Container.DeclareSignal<GameEnteredSignal>();
            Container.DeclareSignal<GameClosedSignal>();
            Container.DeclareSignal<AutoSpinsBeginSignal>();
            Container.DeclareSignal<AutoSpinsEndSignal>();
            Container.DeclareSignal<AutoSpinsCancelledSignal>();
            Container.DeclareSignal<MinigameBeginSignal>();
            Container.DeclareSignal<MinigameEndedSignal>();
            Container.DeclareSignal<MinigameExtraSignal>();
            Container.DeclareSignal<MinigameRewardSignal>();
            Container.DeclareSignal<OutOfTokensSignal>();
            Container.DeclareSignal<PaytableOpenedSignal>();
            Container.DeclareSignal<PaytableClickedSignal>();
            Container.DeclareSignal<PaytableClosedSignal>();
            Container.DeclareSignal<BetConfigurationSignal>();
            Container.DeclareSignal<BetLevelChangedSignal>();
            Container.DeclareSignal<SpinSessionCompletedSignal>();
            Container.DeclareSignal<SpinServiceErrorSignal>();
            Container.DeclareSignal<BingoGameStartedSignal>();
            Container.DeclareSignal<BingoGamePlayedSignal>();
            Container.DeclareSignal<BoostPurchaseSuccessSignal>();
            Container.DeclareSignal<BoostPurchaseBeginSignal>();
            Container.DeclareSignal<BoostPurchaseFailSignal>();
            Container.DeclareSignal<BoostPurchaseCancelSignal>();
            Container.DeclareSignal<BingoSpeedChangedSignal>();
            Container.DeclareSignal<BingoPausedSignal>();
            Container.DeclareSignal<BingoSessionStartedSignal>();
            Container.DeclareSignal<BingoResultSignal>();
            Container.DeclareSignal<BingoJackpotSignal>();
            Container.DeclareSignal<PokerRoundStartSignal>();
            Container.DeclareSignal<PokerRoundOverSignal>();
            Container.DeclareSignal<PokerDoubleGameSignal>();
            Container.DeclareSignal<PokerDoubleNoThanksSignal>();
            Container.DeclareSignal<PokerBetChangedSignal>();
            Container.DeclareSignal<PokerSpeedChangedSignal>();
            Container.DeclareSignal<SpinSuccessSignal>();
            Container.DeclareSignal<BetPlacedSignal>();
            Container.DeclareSignal<GameIdleSignal>();
            Container.DeclareSignal<BigWinSkippedSignal>();
            Container.DeclareSignal<BigWinAwardedSignal>();
            Container.DeclareSignal<SlamStopSignal>();
            Container.DeclareSignal<SideWidgetBarToggleSignal>();
            Container.DeclareSignal<DynamicMathModelSignal>();
            Container.DeclareSignal<StartingBetSignal>();
            Container.DeclareSignal<UserDataReadySignal>();
        }

        /// <summary>
        /// Handlers run when the matching signal is fired on the SignalBus.
        /// </summary>
        void BindSignalCommands()
        {
            // FromNew has the container construct the command itself, so OutOfTokensCommand needs
            // no binding of its own.
            Container.BindSignal<OutOfTokensSignal>().ToMethod<global::Modules.Game.Scripts.App.OutOfTokensCommand>((cmd, s) => cmd.Execute(s)).FromNew();
            
            // The keep-alive flag is switched off when the game goes idle and back on by a
            // successful spin. With FromResolve, both handlers act on the same resolved
            // IKeepAliveService.
            Container.BindSignal<GameIdleSignal>().ToMethod<Frame.Device.IKeepAliveService>((ka, s) => ka.KeepAlive = false).FromResolve();
            Container.BindSignal<SpinSuccessSignal>().ToMethod<Frame.Device.IKeepAliveService>((ka, s) => ka.KeepAlive = true).FromResolve();
        }

        /// <summary>
        /// Each publisher type is bound to a factory that wraps one target method. Code that
        /// resolves the publisher calls it without depending on the analytics service or the
        /// SignalBus directly.
        /// </summary>
        void RegisterAnalyticsDelegates()
        {
            MapMessageDelegate(ga => new PublishAutoSpinsStartedEvent(ga.FireAutoSpinStarted));
            MapMessageDelegate(ga => new PublishAutoSpinsDepletedEvent(ga.FireAutoSpinDepleted));
            MapMessageDelegate(ga => new PublishAutoSpinsCancelledEvent(ga.FireAutoSpinCancelled));

            MapMessageDelegate(ga => new PublishFreeSpinsStart(ga.FireFreespinsBegin));
            MapMessageDelegate(ga => new PublishFreeSpinsCompleted(ga.FireFreespinsCompleted));
            MapMessageDelegate(ga => new PublishFreeSpinsExtra(ga.FireFreespinsExtra));
            MapMessageDelegate(ga => new PublishOutOfCoinsEvent(ga.FireOutOfTokens));
            MapMessageDelegate(ga => new PublishPaytableOpenedEvent(ga.FirePaytableOpened));
            MapMessageDelegate(ga => new PublishPaytableClickedEvent(ga.FirePaytableClicked));
            MapMessageDelegate(ga => new PublishPaytableClosedEvent(ga.FirePaytableClosed));
            MapMessageDelegate(ga => new PublishBetConfiguration(ga.FireBetConfigurationReceived));
            MapMessageDelegate(ga => new PublishBetLevelChangedEvent(ga.FireBetChanged));
            MapMessageDelegate(ga => new PublishSpinServiceErrorEvent(ga.FireSpinServiceFailed));
            MapMessageDelegate(ga => new PublishMinigameBeginEvent(ga.FireMinigameBegin));
            MapMessageDelegate(ga => new PublishBetZoneUpdatedEvent(ga.FireBetZoneUpdated));
            MapMessageDelegate(ga => new PublishMinigameEndedEvent(ga.FireMinigameEnded));
            MapMessageDelegate(ga => new PublishMinigameExtraEvent(ga.FireMinigameExtra));
            MapMessageDelegate(ga => new PublishSpinEvent(ga.FireSpinSuccess));
            MapMessageDelegate(ga => new PublishBetPlacedEvent(ga.FireBetPlaced));
            MapMessageDelegate(ga => new GameIdleEvent(ga.FireGameBackToIdle));
            MapMessageDelegate(ga => new PublishBigWinSkippedEvent(ga.FireFanfareSkipped));
            MapMessageDelegate(ga => new PublishBigWinAwardedEvent(ga.FireBigWinAwarded));
            MapMessageDelegate(ga => new PublishSlamStopEvent(ga.FireSlamStopRequested));
            MapMessageDelegate(ga => new PublishGameTumblingStatusEvent(ga.FireTumblingGameStatus));
            MapMessageDelegate(ga => new PublishToggleSideWidgetBar(ga.FireToggleWidgetBar));
            MapMessageDelegate(ga => new PublishJackpotStatusSignal(ga.FireJackpotStatusUpdate));

            // It is declared here rather than in DeclareSignals, and nothing in this installer
            // fires it.
            Container.DeclareSignal<FirstSpinOfSessionSignal>();

            // Converts a bingo session start into a per-card wager. For example, 1000 tokens
            // wagered over 4 cards gives a signal carrying 250 and 4.
            RegisterMessageDelegate(mb => new PublishBingoGameStartedSignal((tokensWagered, bingoCardsPlayed) => {
                mb.Fire(new BingoSessionStartedSignal(Convert.ToInt64(tokensWagered) / bingoCardsPlayed, bingoCardsPlayed) );
            }));

            RegisterMessageDelegate(mb => new PublishBingoGamePlayedSignal((tokensWon, consecutiveBingos) => {
                // Only the tokens won are forwarded, and consecutiveBingos is not used by this
                // signal.
                mb.Fire(new BingoResultSignal(Convert.ToInt64(tokensWon)));
            }));

            // Each of the following signals is declared immediately before the publisher that
            // fires it on the SignalBus.
            Container.DeclareSignal<BonusChoiceSignal>();
            RegisterMessageDelegate(mb => new PublishBonusChoiceEvent((id, description) => { mb.Fire(new BonusChoiceSignal(id, description)); }));
            MapMessageDelegate(ga => new PublishDynamicMathModelSignal(ga.FireDynamicMathModelSignal));
            MapMessageDelegate(ga => new PublishStartingBetSignal(ga.FireStartingBetSignal));

            Container.DeclareSignal<BonusBallSignal>();
            RegisterMessageDelegate(mb => new PublishBonusBallSignal(quantity => { mb.Fire(new BonusBallSignal(quantity)); }));

            Container.DeclareSignal<BingoSignal>();
            RegisterMessageDelegate(mb => new PublishBingoSignal((bingos, megaBingos) => { mb.Fire(new BingoSignal(bingos, megaBingos)); }));

            Container.DeclareSignal<NumberDaubedSignal>();
            RegisterMessageDelegate(mb => new PublishNumberDaubedSignal(quantity => { mb.Fire(new NumberDaubedSignal(quantity)); }));
        }

        /// <summary>
        /// Binds T with no scope set, so each resolve of T looks up the analytics service and calls
        /// the getter to build the wrapper.
        /// </summary>
        void MapMessageDelegate<T>(System.Func<global::Modules.Game.Scripts.App.IGameAnalyticsService, T> registerCallback)
        {
            Container.Bind<T>().FromResolveGetter(registerCallback);
        }

        /// <summary>
        /// Works the same way as MapMessageDelegate, but the getter receives the SignalBus, so the
        /// wrapper can fire signals instead of analytics calls.
        /// </summary>
        void RegisterMessageDelegate<T>(System.Func<SignalBus, T> registerCallback)
        {
            Container.Bind<T>().FromResolveGetter(registerCallback);
        }
    }
}
