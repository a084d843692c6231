/*
 * Wires a slot game to mock platform services so it can run against them.
 * ContainerMockMonoInstaller sits in the scene and exposes the starting balance, folder, toolbar
 * flag and game provider in the inspector. It installs ContainerMockInstaller with those values
 * and passes itself along. ContainerMockInstaller binds user, screen, Seam, authentication,
 * network, toolbar, timing and progressive jackpot mocks as singletons, and it picks the init and
 * spin mocks by game provider. It also declares the jackpot signals and binds each analytics event
 * type to an instance built with a no-op or debug callback.
 */
using System.Collections.Generic;
using Frame.Authentication;
using Frame.ScreenManagement;
using Frame.UserModel;
using UnityEngine;
using Raltero.Services.Assets;
using Raltero.Common.Utils;
using Raltero.Modules.Games;
using Raltero.Modules.Games.Mocks;
using Raltero.Services.ProgressiveJackpot;
using Seam.SDK.Core;
using Raltero.Services.NetworkServices;
using Raltero.Services.NetworkServices.Mocks;
using Raltero.Services.ScreenManagerService;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.Slots.GameFeatures.Features.GameReconnection;
using Raltero.Slots.Services.BetConfig;
using Zenject;
using Modules.Game.Scripts.App;
using Seam.SDK;
using Raltero.Services.NetworkServices.Mocks;
using Raltero.Slots.Services.BetConfig;
using Raltero.Slots.Bets;
using Modules.Game.Scripts.App;
using UnityEngine.Assertions;
using GameProvider = Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage.GameProvider;

namespace SlotsProductionKit.Platform.Packages
{
    /// <summary>
    /// A scene component whose public fields are set in the inspector and copied into
    /// ContainerMockInstaller when Zenject installs bindings.
    /// </summary>
    public class ContainerMockMonoInstaller : MonoInstaller
    {
        /// <summary>
        /// In addition to modifying the balance here, you can also change it on the RALTERO Container game object in the scene
        /// </summary>
        public long InitialBalance = 1000000;
        /// <summary>
        /// Forwarded into ContainerMockInstaller's _gameRelativeFolder.
        /// </summary>
        public string gameRelativeFolder = "";

        /// <summary>
        /// Ends up as the constructor argument of InGameToolbarService.
        /// </summary>
        public bool toolbarHasBalanceWidget;

        /// <summary>
        /// Decides which init and spin request mocks get bound: Pelvonia selects the High5 mocks,
        /// and any other value selects the default ones.
        /// </summary>
        public GameProvider GameProvider;

        public override void InstallBindings()
        {
            // Zenject matches these extra arguments to constructor parameters by type. Because
            // long, string, bool, GameProvider and this component are all different types, each
            // lands on its own parameter. Passing this hands the scene component to CoroutineProxy
            // later.
            Container.Install<ContainerMockInstaller>(new object[] { InitialBalance, gameRelativeFolder, toolbarHasBalanceWidget, GameProvider, this});
        }
    }


    /// <summary>
    /// A plain installer that does the actual binding, built by Zenject from the values the mono
    /// installer forwards.
    /// </summary>
    public class ContainerMockInstaller : Installer
    {
        private bool _toolbarHasBalanceWidget;
        private long _initialBalance;
        private string _initJson;
        private List<string> _spinResultsJson;
        public string _gameRelativeFolder = "";

        /// <summary>
        /// The scene component that created this installer, which is later handed to
        /// CoroutineProxy.
        /// </summary>
        ContainerMockMonoInstaller containerMockMono;
        public GameProvider GameProvider;

        public ContainerMockInstaller(long initialBalance, string gameRelativeFolder, bool toolbarHasBalanceWidget,
            GameProvider gameProvider, ContainerMockMonoInstaller inContainerMockMono)
        {
            _initialBalance = initialBalance;
            _gameRelativeFolder = gameRelativeFolder;
            _toolbarHasBalanceWidget = toolbarHasBalanceWidget;
            GameProvider = gameProvider;
            containerMockMono = inContainerMockMono;
        }

        public override void InstallBindings()
        {
            // BindInterfacesTo exposes the single UserModelMock through every interface it
            // implements. It starts with the fixed user id and the inspector's initial balance.
            Container.BindInterfacesTo<UserModelMock>().AsSingle().WithArguments("FAKE_USER", _initialBalance);

            // Models
            Container.Bind<Raltero.Services.ScreenManagerService.IScreenModel>().To<Raltero.Services.ScreenManagerService.Mocks.ScreenModelMock>().AsSingle();
            Container.BindInterfacesTo<Raltero.Modules.Games.GameActivationServiceMock>().AsSingle();

            // The Seam service is the real implementation rather than a mock, and it is configured
            // with the shared Seam environment.
            Container.Bind<Seam.SDK.ISeamService>().To<Seam.SDK.SeamService>().AsSingle()
                .WithArguments(SeamFeatureEnvironments.SeamEnvironment);
            Container.BindInterfacesTo<FeatureConfigModelMock>().AsSingle();
            // There are two distinct IScreenModel interfaces, one in Raltero and one in Frame, so
            // both are bound by their full names, each to its own mock.
            Container.Bind<Frame.ScreenManagement.IScreenModel>().To<Frame.ScreenManagement.Mocks.ScreenModelMock>().AsSingle();

            // Services
            if (GameProvider == GameProvider.Pelvonia)
            {
                // No IGameSlotsClaimService is bound in this branch, so nothing resolved under the
                // Pelvonia provider may depend on it.
                Container.Bind<Raltero.Modules.Games.IGameInitService>().To<GameHigh5InitServiceMock>().AsSingle();
                Container.Bind<Raltero.Modules.Games.IGameSpinRequestService>().To<Modules.Game.Scripts.App.GameHigh5SpinRequestServiceMock>().AsSingle();
            }
            else
            {
                // Every provider other than Pelvonia gets the default init and spin mocks plus a
                // claim service mock.
                Container.Bind<Raltero.Modules.Games.IGameInitService>().To<GameInitServiceMock>().AsSingle();
                Container.Bind<Raltero.Modules.Games.IGameSpinRequestService>().To<Raltero.Modules.Game.GameSpinRequestServiceMock>().AsSingle();
                Container.Bind<Raltero.Modules.Games.IGameSlotsClaimService>().To<GameSlotsGameClaimServiceMock>().AsSingle();
            }
            // The authentication mock uses the same Seam environment as the service above, with
            // debug-enabled options.
            Container.Bind<IAuthenticationService>().To<Frame.Authentication.Mocks.AuthenticationServiceMock>().AsSingle()
                .WithArguments(SeamFeatureEnvironments.SeamEnvironment, new SeamOptions().Debug(true));
            Container.Bind<INetworkUserService>().To<Raltero.Services.NetworkServices.Mocks.NetworkUserServiceMock>().AsSingle();
            Container.Bind<IUserPreferredBet>().To<UserPreferredBetMock>().AsSingle();
            Container.Bind<IGameReconnectDialogService>().To<Raltero.Modules.Games.Mocks.GameReconnectDialogServiceMock>().AsSingle();
            // Must run inside InstallBindings, since it adds bindings to the same container.
            RegisterAnalyticsDelegates();
            Container.Bind<IRalteroConfigurationProxy>().To<FakeRalteroConfigurationProxy>().AsSingle();
            Container.Bind<IReturnToDashboardDialogueService>().To<DebugReturnToDashboardDialogueService>().AsSingle();
            // The inspector flag decides whether the toolbar is built with a balance widget.
            Container.Bind<IInGameToolbarService>().To<InGameToolbarService>().AsSingle().WithArguments(_toolbarHasBalanceWidget);

            // BindInterfacesAndSelfTo makes the single CoroutineProxy resolvable both as itself
            // and through its interfaces. The scene component is its constructor argument.
            Container.BindInterfacesAndSelfTo<CoroutineProxy>().AsSingle().WithArguments(containerMockMono);
            // AsSingle gives every consumer the same timer and scheduler instance.
            Container.Bind<ThreadSafeTimer>().AsSingle();
            Container.Bind<TimeScheduler>().AsSingle();

            //Progressive
            Container.BindInterfacesAndSelfTo<NetworkProgressiveJackpotServiceMock>().AsSingle();
            // The jackpot, asset loading and feature config mocks are each one shared instance,
            // reachable as their own type and through their interfaces.
            Container.BindInterfacesAndSelfTo<ProgressiveJackpotServiceMock>().AsSingle();
            Container.BindInterfacesAndSelfTo<AssetLoadingServiceMock>().AsSingle();
            Container.BindInterfacesAndSelfTo<NetworkFeatureConfigMock>().AsSingle();

            // OptionalSubscriber lets these jackpot signals be fired when nothing subscribes to
            // them, without Zenject reporting a missing handler.
            Container.DeclareSignal<ProgressiveJackpotStatusSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotTimeoutSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotTimeoutRecoverSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotLocalWinSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotCelebrationSignal>().OptionalSubscriber();
        }

        /// <summary>
        /// Binds every analytics event type so that resolving it yields an instance built around a
        /// callback. Most callbacks do nothing. Out-of-coins opens a debug dialogue, and bonus
        /// choice, spin service error and spin events write to the Unity log.
        /// </summary>
        private void RegisterAnalyticsDelegates()
        {
            // The SignalBus argument p is ignored by every factory. No scope is set, so Zenject's
            // default transient scope builds a new event object on each resolve.
            RegisterMessageDelegate<Raltero.Modules.Games.GameIdleEvent>(p => new Raltero.Modules.Games.GameIdleEvent(() => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishMinigameBeginEvent>(p => new Raltero.Modules.Games.PublishMinigameBeginEvent((string feature, int bet) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishMinigameEndedEvent>(p => new Raltero.Modules.Games.PublishMinigameEndedEvent((string feature, long tokensWon, long tokensUsed) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishBetConfiguration>(p => new Raltero.Modules.Games.PublishBetConfiguration((long minBet, long defaultBet, long maxBet, List<int> availableBets, long baseBet) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishFreeSpinsStart>(p => new Raltero.Modules.Games.PublishFreeSpinsStart((int numFreeSpins) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishFreeSpinsCompleted>(p => new Raltero.Modules.Games.PublishFreeSpinsCompleted((long totalWin, long bet) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishFreeSpinsExtra>(p => new Raltero.Modules.Games.PublishFreeSpinsExtra((int numFreeSpinsExtra) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishBetLevelChangedEvent>(p => new Raltero.Modules.Games.PublishBetLevelChangedEvent((long totalbet, int activePaylines) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishAutoSpinsStartedEvent>(p => new Raltero.Modules.Games.PublishAutoSpinsStartedEvent((int numSpinsRequested) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishAutoSpinsDepletedEvent>(p => new Raltero.Modules.Games.PublishAutoSpinsDepletedEvent((int totalAutoSpins) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishAutoSpinsCancelledEvent>(p => new Raltero.Modules.Games.PublishAutoSpinsCancelledEvent((int spinsPerformedBeforeCancelling) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishPaytableOpenedEvent>(p => new Raltero.Modules.Games.PublishPaytableOpenedEvent(() => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishPaytableClosedEvent>(p => new Raltero.Modules.Games.PublishPaytableClosedEvent(() => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishBigWinSkippedEvent>(p => new Raltero.Modules.Games.PublishBigWinSkippedEvent(() => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishBigWinAwardedEvent>(p => new Raltero.Modules.Games.PublishBigWinAwardedEvent((long bet, long win, string nameOfTier) => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishSlamStopEvent>(p => new Raltero.Modules.Games.PublishSlamStopEvent(() => { }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishFirstSpinOfSessionEvent>(p => new Raltero.Modules.Games.PublishFirstSpinOfSessionEvent((long totalBet) => { }));
            // Each out-of-coins event creates a fresh GameObject carrying a
            // DebugOutOfCoinsDialogue. Nothing in this method removes it.
            RegisterMessageDelegate<Raltero.Modules.Games.PublishOutOfCoinsEvent>(p => new Raltero.Modules.Games.PublishOutOfCoinsEvent((long totalBet, long userTokenBalance) =>
            {
                GameObject outOfCoinsDebugger = new GameObject();
                DebugOutOfCoinsDialogue outOfCoinsDialogue = outOfCoinsDebugger.AddComponent<DebugOutOfCoinsDialogue>();
                // IBalanceModel is resolved only when Retry is pressed, so it must be bound by
                // then. Each press adds 2000 tokens.
                outOfCoinsDialogue.RetryPressed += () => Container.Resolve<IBalanceModel>().AddToBalance(2000, BalanceType.token);
            }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishBonusChoiceEvent>(p => new Raltero.Modules.Games.PublishBonusChoiceEvent((int id, string description) =>
            {
                // Logs the chosen bonus id and its description.
                Debug.Log("[Analytics] Bonus choice happend : " + id + " " + description);
            }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishSpinServiceErrorEvent>(p => new Raltero.Modules.Games.PublishSpinServiceErrorEvent((int statusCode, string errorMsg) =>
            {
                // Logs the HTTP status code and message of a failed spin request.
                Debug.Log("Http Error Status Code:" + statusCode + " Message:" + errorMsg);
            }));
            RegisterMessageDelegate<Raltero.Modules.Games.PublishSpinEvent>(p => new Raltero.Modules.Games.PublishSpinEvent((long totalBet, long win, GameSpinType spinType, BigWinType bigWinType, bool triggersFreespins) =>
            {
                // Logs every spin with its bet, win, spin type, big win tier and free spin
                // trigger.
                Debug.Log($"[Analytics] Publish spin event: totalBet: {totalBet} win: {win} spinType: {spinType} bigWinType: {bigWinType} triggersFreespins: {triggersFreespins}");
            }));
        }

        /// <summary>
        /// Shared helper that registers one event type T by way of a factory taking the SignalBus.
        /// </summary>
        private void RegisterMessageDelegate<T>(System.Func<SignalBus, T> registerCallback)
        {
            // FromResolveGetter resolves SignalBus from the container and passes it to the
            // callback. A SignalBus must therefore be bound in this container or a parent, or
            // resolving T fails.
            Container.Bind<T>().FromResolveGetter<SignalBus>(registerCallback);
        }
    }
}
