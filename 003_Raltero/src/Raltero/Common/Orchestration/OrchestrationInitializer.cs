/*
 * Builds the app's top-level state machine and the task graphs that each state runs. Initialize
 * fires a start signal and configures every state on the injected AppOrchestrator with its
 * permitted and ignored triggers. Only after that does it fire START_BOOTSTRAP, so bootstrap's
 * entry sequence starts with the whole graph in place. Each state's entry or exit runs a
 * TaskSequence whose tasks come from the Zenject container through the Create helpers, which also
 * register them with one shared timing monitor. Tasks move the machine on by firing triggers, and
 * many fetch tasks send failures to one shared retry dialog that re-runs every recorded failure.
 */
namespace Raltero.Common.Orchestration
{
    using Frame.BadNetwork;
    using Frame.Device;
    using Frame.Services.CashOut;
    using Frame.Services.Tokenization;
    using Raltero.Modules.Analytics;
    using Raltero.Modules.Purchases;
    using Frame.FeatureConfig;
    using Frame.Inventory;
    using Frame;
    using Raltero;
    using Frame.Analytics;
    using Frame.Authentication;
    using Frame.AudioManager;
    using Frame.Balance;
    using Frame.AssetLoading;
    using Frame.Lifecycle;
    using Raltero.Common.Analytics;
    using Raltero.WelveTro;
    using Raltero.Modules.Audio;
    using Raltero.Modules.Games;
    using Raltero.Modules.HourlyBonus;
    using Raltero.Modules.Hud;
    using Raltero.Modules.Inventory;
    using Raltero.Modules.LoadingScreen;
    using Raltero.Modules.Messaging;
    using Raltero.Modules.Messaging.Analytics;
    using Raltero.Modules.Navigation;
    using Raltero.Modules.Promotions;
    using Raltero.Modules.Sublobby;
    using Frame.Logger;
    using Frame.Orchestration;
    using Frame.Orchestration.Tasks;
    using Frame.Progressions;
    using Frame.ScreenManagement;
    using Frame.Widgets;
    using Raltero.Modules.Messaging.Announcements;
    using Raltero.Modules.UI.LoginScreen;
    using Stateless;
    using System.Collections.Generic;
    using Frame.Authentication.Analytics;
    using Utils.FTUEs;
    using Raltero.Modules.GrandUsers;
    using Frame.WebSlots;
    using Raltero.Modules.FX;
    using Raltero.Modules.FreeMedallions;
    using Raltero.Modules.Legal;
    using Raltero.Modules.Ads;
    using Raltero.Modules.MillionaireMachine;
    using Raltero.Modules.WinnersRush;
    using Raltero.Services.DeepLinks;
    using Raltero.Modules.Settings;
    using Raltero.Modules.UI.Iris;
    using Raltero.Modules.DailyBonus;
    using Raltero.Modules.ForceUpgrade;
    using Raltero.Modules.PrepackagedBundles;
    using RALTERO.Modules.HostNotifications;
    using Zenject;

    /// <summary>
    /// Zenject calls Initialize through IInitializable after the container is built. The
    /// constructor only stores dependencies and creates the monitor, so the orchestrator has no
    /// states until Initialize runs.
    /// </summary>
    public class OrchestrationInitializer : IInitializable
    {
        /// <summary>
        /// The state machine being configured. Every Configure call in this class targets it, and
        /// task completion handlers and FireTriggerTask instances fire triggers on it to move
        /// between states.
        /// </summary>
        private Frame.Orchestration.AppOrchestrator _orchestrator;

        /// <summary>
        /// Source of every task, sequence and condition built here. The failure handlers also
        /// resolve their popup, screen and iris services from it at the moment a failure happens.
        /// </summary>
        private DiContainer _container;

        /// <summary>
        /// Sends app-level signals out (app started, bundles downloaded, lobby shown, startup
        /// complete) and carries the logout signal in.
        /// </summary>
        private readonly SignalBus _bus;

        /// <summary>
        /// Tasks waiting to be re-run from the retry dialog, keyed by the task's ToString. A task
        /// that fails twice before the player presses OK is stored once. The dictionary is emptied
        /// only after a retry pass in which no task failed again.
        /// </summary>
        private readonly Dictionary<string, ITask> _failedTasks = new Dictionary<string, ITask>();

        /// <summary>
        /// Shared by all states. Every task and sequence made through the Create helpers registers
        /// here. The sublobby and game loading states reset it on entry, and the arrival states log
        /// its report.
        /// </summary>
        private TaskTimmingMonitor _monitor;

        /// <summary>
        /// True while the retry dialog is open. It keeps a burst of failures from stacking dialogs,
        /// and tells the retry loop that a re-run task failed again.
        /// </summary>
        private bool _errorPopupShown;

        /// <summary>
        /// True until the first legal sequence in DASHBOARD completes. It gates the one-time
        /// lobby-shown and startup-complete signals and the bootstrap timing report.
        /// </summary>
        private bool _initialBoot = true;

        private float _dashboardLoadingSeconds;

        public OrchestrationInitializer(Frame.Orchestration.AppOrchestrator orchestrator, DiContainer container, SignalBus bus)
        {
            _orchestrator = orchestrator;
            _container = container;
            _bus = bus;
            // One monitor per initializer. Every Create helper registers into it, so it has to
            // exist before Initialize starts building tasks.
            _monitor = new TaskTimmingMonitor();
        }

        public void Initialize()
        {
            // Fired before any state is configured, so subscribers see it ahead of the first
            // transition.
            _bus.Fire(new AppStartedSignal());
            // Registered first so that even the INIT to BOOTSTRAP transition is logged.
            _orchestrator.OnTransitioned(
                transition => RalteroLog.LogDebug($"App FSM transition {transition.Source} > {transition.Destination}")
            );

            // INIT only permits START_BOOTSTRAP, so this is the only way out of it.
            _orchestrator.Configure(GrandState.INIT)
                .Permit(GrandTrigger.START_BOOTSTRAP, GrandState.BOOTSTRAP);

            // Subscribes the logout signal before the states exist. Firing LOGOUT moves the
            // machine only in states that permit it below.
            MapSignals();

            // All of these must run before the trigger below. Each one builds its tasks and
            // registers entry and exit handlers. Bootstrap's sequence later fires LOAD_DASHBOARD,
            // which needs LOADING_DASHBOARD to be configured already.
            ConfigureBootstrapState();
            ConfigureLoadingDashboardState();
            ConfigureLoadingDashboardInternalState();
            ConfigureDashboardState();
            ConfigureLogoutState();
            ConfigureLoadingSublobbyState();
            ConfigureSublobbyState();
            ConfigureLoadingGameState();
            ConfigureGameState();
            ConfigureReloadAppState();
            ConfigureLoadingMillionaireMachineState();
            ConfigureMillionaireMachineState();

            // Entering BOOTSTRAP starts its sequence from the OnEntry handler. From here on the
            // machine advances only through triggers fired by tasks, completion handlers and the
            // logout signal.
            _orchestrator.Fire(GrandTrigger.START_BOOTSTRAP, "Initialization");
        }

        private void MapSignals()
        {
            // LOGOUT is permitted or ignored in every state this class configures except INIT,
            // LOADING_SUBLOBBY and LOADING_MILLIONAIRE_MACHINE.
            _bus.Subscribe<UserLogOutSignal>(() => _orchestrator.Fire(GrandTrigger.LOGOUT));
        }

        /// <summary>
        /// Builds the first-run path. It shows the loading screen with progress, fetches feature
        /// configs, loads the asset bundles, runs the optional prebootstrap, force-upgrade check
        /// and legal checks, loads the dashboard screen and waits for login, then hands over to
        /// LOADING_DASHBOARD.
        /// </summary>
        private void ConfigureBootstrapState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            // In these graphs the second AddTask argument is the task a task is chained after.
            // Tasks chained after the same task, or after none, are siblings. A third argument
            // gates the task on one or more conditions.
            var bootstrapSequence = CreateSequence<ConditionalTaskSequence>("bootstrapSequence");
            // Added to bootstrapSequence as a single step, so the progress step after it waits for
            // the whole bundle chain.
            var loadAssetBundlesSequence = CreateSequence<TaskSequence>("bootstrapSequence");
            var coreBundleTask = CreateTask<UnpackPrepackagedBundlesTask>();
            // Built with true. overruleBadNetworkRetryTask is the same task type built with false,
            // and it runs once the dashboard screen has loaded.
            var retryTask = CreateTask<AllowBadNetworkRetryTask>(new object[] {true}, "allowBadNetworkRetry");
            var enableGuestIfNeededTask = CreateTask<EnableGuestModeIfNeededTask>("enableGuestIfNeeded");
            var initAudioManagerServiceTask = CreateTask<InitAudioManagerServiceTask>("audioManagerInit");
            var commonFeatureConfigTask = CreateTask<FetchCommonFeatureConfigsTask>("fetchCommonFeatureConfigs");
            // Each bundle task gets a one-element string array holding the bundle key, plus its
            // own distinct name.
            var coreBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "coreuiassets" }, "loadCoreAssetBundle");
            // Receives bootstrapSequence itself as a constructor argument through Zenject's extra
            // args.
            var forceUpgradeCheckTask = CreateTask<ForceUpgradeTask>(new[] {bootstrapSequence});
            var instantiateIrisTask = CreateTask<IrisCallTask>(new object[] { IrisMethod.Instantiate });
            var environmentBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "casino_environment" }, "loadEnvironmentAssetBundle");
            var gameIconsBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "game_icons" }, "loadGameIconsAssetBundle");
            var sublobbyHallsBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "sublobby_halls" }, "loadSublobbyHallsAssetBundle");
            var sublobbyMachineVideosBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "sublobby_machine_videos" }, "loadSublobyMachineVideosAssetBundle");
            var bingoMachinesBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "sublobby_machines_bingo" }, "loadBingoMachinesAssetBundle");
            var cardsMachinesBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "sublobby_machines_cards" }, "loadCardsMachinesAssetBundle");
            var slotsMachinesBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "sublobby_machines_slots" }, "loadSlotsMachinesAssetBundle");
            var hostNotificationsBundle = CreateTask<LoadBundleDuringInfoScreenTask>(new string[] { "host_notifications" }, "loadHostNotificationsAssetBundle");
            var retrieveLegalTermsTask = CreateTask<RetrieveLegalTermsTask>();
            // The only bootstrap task wired to OnTaskFail. Its failures reach the shared retry
            // dialog with no spinner and no iris handling.
            retrieveLegalTermsTask.OnTaskFail += x => OnInitializationTaskFail(x, false, false);
            var evaluateGdprTask = CreateTask<EvaluateGDPRTask>("evaluateGDPR");
            var evaluateTermsOfServiceTask = CreateTask<EvaluateTermsOfServiceTask>("evaluateTermsOfService");
            var optLegal = CreateTask<LegalOptTask>("legalOpt");
            var sendDeviceInfoToSeamTask = CreateTask<SendDeviceInfoToSeamTask>("sendDeviceInfoToSeam");
            var loadDashboardScreen = CreateTask<ScreenLoadTask>(new[] {"Dashboard_screen"});
            var loginTask = CreateTask<WaitForLoginTask>();
            var showLoadingScreenTask = CreateTask<ShowLoadingScreenTask>();
            // SetLocationTask is built with GrandState.LOGIN. The other states build it with their
            // own state value.
            var setLoginLocationTask = CreateTask<SetLocationTask>(new[] { GrandState.LOGIN });
            var hideLoadingScreen = CreateTask<HideLoadingScreenTask>();
            // Twelve progress steps share the name SetLoadingScreenProgressTask. Their values run
            // 0.1 and 0.2, then 0.3 through 0.9 inside the bundle chain, and 1 once the chain
            // completes.
            var updateLoadingFeedOne = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.1F }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedTwo = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.2f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedThree = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.3f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedFour = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.35f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedFive = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.4f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedSix = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.45f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedSeven = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.5f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedEight = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.6f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedNine = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.7f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedTen = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.8f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedEleven = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.9f }, nameof(SetLoadingScreenProgressTask));
            var updateLoadingFeedTwelve = CreateTask<SetLoadingScreenProgressTask>(new object[] { 1F }, nameof(SetLoadingScreenProgressTask));
            var overruleBadNetworkRetryTask = CreateTask<AllowBadNetworkRetryTask>(new object[] { false }, "overruleBadNetworkRetry");
            var prebootstrapTask = CreateTask<CompletePrebootstrapTask>();
            // A prebootstrap failure opens a help dialog instead of the retry dialog; see
            // OnPrebootstrapFailed.
            prebootstrapTask.OnFail += OnPrebootstrapFailed;
            // Reads the feature flag seamPrebootstrap.isEnabled. It gates only prebootstrapTask.
            var isPrebootstrapEnabled = CreateCondition<IsFeatureEnabledCondition>(new object[] {"seamPrebootstrap.isEnabled"});
            
            // Bundle chain: prepackaged bundles are unpacked, then coreuiassets loads. Each later
            // bundle follows the progress step before it. For example, game_icons waits for 0.35,
            // which waits for casino_environment, which waits for 0.3.
            loadAssetBundlesSequence.AddTask(coreBundleTask);
            loadAssetBundlesSequence.AddTask(coreBundle, coreBundleTask);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedThree, coreBundle);
            // Iris is instantiated right after the core UI bundle, as a sibling of the 0.3 step
            // rather than after it.
            loadAssetBundlesSequence.AddTask(instantiateIrisTask, coreBundle);
            loadAssetBundlesSequence.AddTask(environmentBundle, updateLoadingFeedThree);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedFour, environmentBundle);
            loadAssetBundlesSequence.AddTask(gameIconsBundle, updateLoadingFeedFour);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedFive, gameIconsBundle);
            loadAssetBundlesSequence.AddTask(sublobbyHallsBundle, updateLoadingFeedFive);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedSix, sublobbyHallsBundle);
            loadAssetBundlesSequence.AddTask(sublobbyMachineVideosBundle, updateLoadingFeedSix);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedSeven, sublobbyMachineVideosBundle);
            loadAssetBundlesSequence.AddTask(bingoMachinesBundle, updateLoadingFeedSeven);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedEight, bingoMachinesBundle);
            loadAssetBundlesSequence.AddTask(cardsMachinesBundle, updateLoadingFeedEight);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedNine, cardsMachinesBundle);
            loadAssetBundlesSequence.AddTask(slotsMachinesBundle, updateLoadingFeedNine);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedTen, slotsMachinesBundle);
            loadAssetBundlesSequence.AddTask(hostNotificationsBundle, updateLoadingFeedTen);
            loadAssetBundlesSequence.AddTask(updateLoadingFeedEleven, hostNotificationsBundle);

            // Main chain: each step follows the one before it. The whole bundle sequence is the
            // step after progress 0.2.
            bootstrapSequence.AddTask(retryTask);
            bootstrapSequence.AddTask(showLoadingScreenTask, retryTask);
            bootstrapSequence.AddTask(enableGuestIfNeededTask, showLoadingScreenTask);
            bootstrapSequence.AddTask(updateLoadingFeedOne, enableGuestIfNeededTask);
            bootstrapSequence.AddTask(initAudioManagerServiceTask, updateLoadingFeedOne);
            bootstrapSequence.AddTask(commonFeatureConfigTask, initAudioManagerServiceTask);
            bootstrapSequence.AddTask(updateLoadingFeedTwo, commonFeatureConfigTask);
            bootstrapSequence.AddTask(loadAssetBundlesSequence, updateLoadingFeedTwo);
            bootstrapSequence.AddTask(updateLoadingFeedTwelve, loadAssetBundlesSequence);
            // Prebootstrap runs only when the feature flag condition holds. forceUpgradeCheckTask
            // is still chained after it.
            bootstrapSequence.AddTask(prebootstrapTask, updateLoadingFeedTwelve, isPrebootstrapEnabled);
            bootstrapSequence.AddTask(forceUpgradeCheckTask, prebootstrapTask);
            // Legal terms are retrieved first, then GDPR, terms of service and the opt step run in
            // that order. Device info is sent after them.
            bootstrapSequence.AddTask(retrieveLegalTermsTask, forceUpgradeCheckTask);
            bootstrapSequence.AddTask(evaluateGdprTask, retrieveLegalTermsTask);
            bootstrapSequence.AddTask(evaluateTermsOfServiceTask, evaluateGdprTask);
            bootstrapSequence.AddTask(optLegal, evaluateTermsOfServiceTask);
            bootstrapSequence.AddTask(sendDeviceInfoToSeamTask, optLegal);
            bootstrapSequence.AddTask(loadDashboardScreen, sendDeviceInfoToSeamTask);
            // These four are all chained after the dashboard screen load, so they run as siblings.
            // The loading screen hides, bad-network retry is switched back off, the login wait
            // starts, and location is set to LOGIN.
            bootstrapSequence.AddTask(hideLoadingScreen, loadDashboardScreen);
            bootstrapSequence.AddTask(overruleBadNetworkRetryTask, loadDashboardScreen);
            bootstrapSequence.AddTask(loginTask, loadDashboardScreen);
            bootstrapSequence.AddTask(setLoginLocationTask, loadDashboardScreen);

            // Completing the bootstrap graph, which includes the login wait, is what moves the
            // machine to LOADING_DASHBOARD.
            bootstrapSequence.Completed += task =>  _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD);
            // LastExecutionMiliseconds is read when the bundle chain completes, so the signal
            // carries that chain's own run time.
            loadAssetBundlesSequence.Completed += task => _bus.Fire(new BundlesDownloadedSignal {
                DownloadDurationMs =  loadAssetBundlesSequence.LastExecutionMiliseconds
            });

            // RESTART and LOGOUT are ignored during bootstrap, so a logout signal here causes no
            // transition. The flow-begin entry handler is registered before Execute, so it runs
            // first.
            _orchestrator.Configure(GrandState.BOOTSTRAP)
                .Permit(GrandTrigger.LOAD_DASHBOARD, GrandState.LOADING_DASHBOARD)
                .Ignore(GrandTrigger.RESTART)
                .Ignore(GrandTrigger.LOGOUT)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.Bootstrap))
                .OnEntry(bootstrapSequence.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.Bootstrap));

            // Logs the assembled graph once, at configuration time, not on each run.
            RalteroLog.LogDebug(bootstrapSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds the post-login data load. It shows one spinner and runs a fan of fetches, then
        /// creates the HUD, signals that user data is ready, waits, and fires SHOW_DASHBOARD. An
        /// abort logs the player out.
        /// </summary>
        private void ConfigureLoadingDashboardState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var showLoadingSpinner = CreateTask<ShowSpinnerTask>(new[] {"DOWNLOADING ASSETS"});
            // Created with new, not CreateSequence, so it gets no Id and is not registered with
            // the timing monitor.
            var conditionalsSequence = new ConditionalTaskSequence();
            var parallelSequence = CreateSequence<ConditionalTaskSequence>("loadingDashboardSequence");

            var getSupportedGamesTask = CreateTask<GetSupportedGamesTask>();
            var playerProgressionTask = CreateTask<LoadPlayerProgressionsTask>();
            // These handlers pass true for showSpinnerOnRetry. Pressing OK on the retry dialog
            // therefore shows the spinner again before the failed fetches re-run.
            playerProgressionTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var fetchSupportedBalancesTask = CreateTask<FetchAllSupportedBalancesTask>();
            fetchSupportedBalancesTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var fetchGameConfigsTask = CreateTask<FetchGameConfigsTask>();
            fetchGameConfigsTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var fetchProgressionMapsTask = CreateTask<FetchProgressionMapsTask>();
            fetchProgressionMapsTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var fetchInventoryTask = CreateTask<FetchInventoryTask>();
            fetchInventoryTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            // FetchHourlyTask and FetchPromotionsTask get the string "false" here. The reload
            // state builds its hourly task with "true".
            var fetchHourlyTask = CreateTask<FetchHourlyTask>(new[] { "false" }, "fetchHourly");
            fetchHourlyTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var fetchPromotionsTask = CreateTask<FetchPromotionsTask>(new[] { "false" }, "fetchPromotions");
            fetchPromotionsTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var loadFreeMedallionConfigTask = CreateTask<LoadFreeMedallionConfigTask>();
            loadFreeMedallionConfigTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var initHudTask = CreateTask<InstantiateHudTask>();
            var fireShowDashboard = CreateTask<FireTriggerTask>(new object[] {GrandTrigger.SHOW_DASHBOARD});
            var setupPurchasesTask = CreateTask<GrandSetupPurchaseServiceTask>();
            setupPurchasesTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var retrieveLegalTermsTask = CreateTask<RetrieveLegalTermsTask>("RetrieveLegalTermsTask");
            retrieveLegalTermsTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var legalChecked = CreateTask<SetSessionBoolTask>(new object[] { "legalChecked", true });
            // Built with "legalChecked" and false, and it gates retrieveLegalTermsTask.
            // legalChecked sets that same session bool to true as a sibling of the retrieval, not
            // after it.
            var legalCheckValidator = CreateCondition<BoolSessionCondition>(new object[] { "legalChecked", false });
            // Messaging and announcements setup both receive the outer parallelSequence as an
            // argument.
            var setUpMessagingTask = CreateTask<SetupMessagingServiceTask>(new[] { parallelSequence });
            var setUpAnnouncementsTask = CreateTask<SetupAnnouncementsTask>(new[] { parallelSequence });
            var initMMTask = CreateTask<InitializeMMTask>("initMM");
            initMMTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var winnersRushGetResultsTask = CreateTask<WinnersRushGetResultsTask>();
            winnersRushGetResultsTask.OnTaskFail += task => OnInitializationTaskFail(task, true);
            var getAdsConfigTask = CreateTask<FetchAdsConfigTask>();
            // A WaitTask given 5F. It sits between the user-data-ready signal and SHOW_DASHBOARD.
            var waitOnCancellationTask = CreateTask<WaitTask>(new object[] { 5F });
            var triggerOnUserDataIsReady = CreateTask<TriggerUserDataIsReadyTask>();
            var hideSpinnerTask = CreateTask<HideSpinnerTask>();

            // Gates setting SecondMainLobbyLoadAfterFTUEs, a session flag that DASHBOARD later
            // reads to gate the daily bonus.
            var isSecondDashboardLoad = CreateCondition<AreFTUEsCompletedCondition>(new object[] { new List<string> { "dashboardSecond" } });
            var secondMainLobbyLoadAfterFTUE = CreateTask<SetSessionBoolTask>(new object[] { "SecondMainLobbyLoadAfterFTUEs", true });

            // Every fetch hangs off the spinner, so they start as siblings. Only announcements
            // waits, on messaging setup.
            conditionalsSequence.AddTask(showLoadingSpinner);
            conditionalsSequence.AddTask(playerProgressionTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchSupportedBalancesTask, showLoadingSpinner);
            conditionalsSequence.AddTask(getSupportedGamesTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchInventoryTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchProgressionMapsTask, showLoadingSpinner);
            conditionalsSequence.AddTask(setupPurchasesTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchGameConfigsTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchHourlyTask, showLoadingSpinner);
            conditionalsSequence.AddTask(fetchPromotionsTask, showLoadingSpinner);
            conditionalsSequence.AddTask(winnersRushGetResultsTask, showLoadingSpinner);
            conditionalsSequence.AddTask(getAdsConfigTask, showLoadingSpinner);
            conditionalsSequence.AddTask(loadFreeMedallionConfigTask, showLoadingSpinner);
            conditionalsSequence.AddTask(retrieveLegalTermsTask, showLoadingSpinner, legalCheckValidator);
            conditionalsSequence.AddTask(legalChecked, showLoadingSpinner);
            conditionalsSequence.AddTask(initMMTask, showLoadingSpinner);
            conditionalsSequence.AddTask(setUpMessagingTask, showLoadingSpinner);
            conditionalsSequence.AddTask(setUpAnnouncementsTask, setUpMessagingTask);

            // The whole fetch fan is one step. HUD creation and the optional session flag wait for
            // all of it.
            parallelSequence.AddTask(conditionalsSequence);
            parallelSequence.AddTask(secondMainLobbyLoadAfterFTUE, conditionalsSequence, new List<ICondition>{isSecondDashboardLoad});
            parallelSequence.AddTask(initHudTask, conditionalsSequence);
            parallelSequence.AddTask(hideSpinnerTask, initHudTask);
            parallelSequence.AddTask(triggerOnUserDataIsReady, hideSpinnerTask);
            parallelSequence.AddTask(waitOnCancellationTask, triggerOnUserDataIsReady);
            // SHOW_DASHBOARD is fired by a task inside the sequence, not by a Completed handler.
            parallelSequence.AddTask(fireShowDashboard, waitOnCancellationTask);

            // Abort path: logout and jackpot clearing start together, and the spinner hides after
            // logout. It reuses the hideSpinnerTask instance from the main graph.
            var logoutSequence = new TaskSequence();
            var logoutTask = CreateTask<LogoutTask>();
            var clearMMJackpotDataTask = CreateTask<ClearMMJackpotDataTask>("clearMMJackpot");
            logoutSequence.AddTask(logoutTask);
            logoutSequence.AddTask(clearMMJackpotDataTask);
            logoutSequence.AddTask(hideSpinnerTask, logoutTask);

            // Registered to run if parallelSequence is aborted.
            parallelSequence.ExecuteOnAbort(logoutSequence);

            // SHOW_MILLIONAIRE_MACHINE is ignored while loading. LOGOUT is permitted and leads to
            // the LOGOUT state.
            _orchestrator.Configure(GrandState.LOADING_DASHBOARD)
                .Permit(GrandTrigger.SHOW_DASHBOARD, GrandState.DASHBOARD)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.LoadingDashboard))
                .OnEntry(parallelSequence.Execute)
                .Ignore(GrandTrigger.SHOW_MILLIONAIRE_MACHINE)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.LoadingDashboard));

            RalteroLog.LogDebug(parallelSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds the path reached by LOAD_DASHBOARD_INTERNAL from the sublobby, game, Millionaire
        /// Machine and restart states. It stops effects, refreshes player data, loads the dashboard
        /// screen, shows it and starts lobby music.
        /// </summary>
        private void ConfigureLoadingDashboardInternalState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var conditionalsSequence = new ConditionalTaskSequence();
            var stopAllVFXTask = CreateTask<StopAllVFXTask>("Stop all VFX");
            var parallelSequence = CreateSequence<TaskSequence>("loadingDashboardInternalSequence");
            var fetchSupportedBalancesTask = CreateTask<FetchAllSupportedBalancesTask>();
            // These handlers pass toggleIris true. The iris opens when a fetch fails and closes
            // again when OK is pressed, just before the retry.
            fetchSupportedBalancesTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            // Uses FetchProgressionsTask, while the first dashboard load uses
            // LoadPlayerProgressionsTask.
            var playerProgressionTask = CreateTask<FetchProgressionsTask>();
            playerProgressionTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var fetchInventoryTask = CreateTask<FetchInventoryTask>();
            fetchInventoryTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var fetchHourlyTask = CreateTask<FetchHourlyTask>(new[] { "false" }, "fetchHourly");
            fetchHourlyTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var fetchPromotionsTask = CreateTask<FetchPromotionsTask>(new[] { "false" }, "fetchPromotions");
            fetchPromotionsTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var loadDashboardScreen = CreateTask<ScreenLoadTask>(new[] { "Dashboard_screen" });
            var fireShowDashboard = CreateTask<FireTriggerTask>(new object[] { GrandTrigger.SHOW_DASHBOARD });
            var initMMTask = CreateTask<InitializeMMTask>("initMM");
            initMMTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var playMusic = CreateTask<PlayMusicTask>(new object[] { MusicTheme.MainLobby });
            var retrieveLegalTermsTask = CreateTask<RetrieveLegalTermsTask>("RetrieveLegalTermsTask");
            retrieveLegalTermsTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var legalChecked = CreateTask<SetSessionBoolTask>(new object[] { "legalChecked", true });
            var legalCheckValidator = CreateCondition<BoolSessionCondition>(new object[] { "legalChecked", false });

            // Effects stop first, and every refresh hangs off that step as a sibling.
            conditionalsSequence.AddTask(stopAllVFXTask);
            conditionalsSequence.AddTask(fetchSupportedBalancesTask, stopAllVFXTask);
            conditionalsSequence.AddTask(playerProgressionTask, stopAllVFXTask);
            conditionalsSequence.AddTask(fetchInventoryTask, stopAllVFXTask);
            conditionalsSequence.AddTask(fetchHourlyTask, stopAllVFXTask);
            conditionalsSequence.AddTask(fetchPromotionsTask, stopAllVFXTask);
            conditionalsSequence.AddTask(retrieveLegalTermsTask, stopAllVFXTask, legalCheckValidator);
            conditionalsSequence.AddTask(legalChecked, stopAllVFXTask);
            conditionalsSequence.AddTask(initMMTask, stopAllVFXTask);

            parallelSequence.AddTask(conditionalsSequence);
            // The dashboard screen loads only after every refresh. SHOW_DASHBOARD fires next, and
            // lobby music starts last.
            parallelSequence.AddTask(loadDashboardScreen, conditionalsSequence);
            parallelSequence.AddTask(fireShowDashboard, loadDashboardScreen);
            parallelSequence.AddTask(playMusic, fireShowDashboard);

            // On abort, logout and jackpot clearing run as siblings. Unlike LOADING_DASHBOARD,
            // there is no spinner step.
            var logoutSequence = new TaskSequence();
            var logoutTask = CreateTask<LogoutTask>();
            var clearMMJackpotDataTask = CreateTask<ClearMMJackpotDataTask>("clearMMJackpot");
            logoutSequence.AddTask(logoutTask);
            logoutSequence.AddTask(clearMMJackpotDataTask);
            parallelSequence.ExecuteOnAbort(logoutSequence);

            _orchestrator.Configure(GrandState.LOADING_DASHBOARD_INTERNAL)
                .Permit(GrandTrigger.SHOW_DASHBOARD, GrandState.DASHBOARD)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Ignore(GrandTrigger.SHOW_MILLIONAIRE_MACHINE)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.LoadingDashboardInternal))
                .OnEntry(parallelSequence.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.LoadingDashboardInternal));

            RalteroLog.LogDebug(parallelSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds what runs on each dashboard entry and exit. Entry runs the legal checks, then
        /// either the first host FTUE or the post-FTUE chain of host dialogs, daily bonus, HUD,
        /// deep link and in-app events. Exit runs the cleanup.
        /// </summary>
        private void ConfigureDashboardState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var hideLoadingScreen = CreateTask<HideLoadingScreenTask>();
            var start = CreateTask<ShowDailyBonusTask>();
            var secondMainLobbyLoadAfterFTUE = CreateCondition<BoolSessionCondition>(new [] { "SecondMainLobbyLoadAfterFTUEs" });
            var sessionCheckTask = CreateTask<SetLocationTask>(new[] { GrandState.DASHBOARD });
            // Built with CreateSequence, so these unload types are TaskSequence subclasses. They
            // get an empty Id and are registered under their type names.
            var autocloseSequence = CreateSequence<UnloadAutocloseWidgetsBundlesTask>();
            var nonAutocloseSequence = CreateSequence<UnloadNonAutocloseWidgetsBundlesTask>();
            var clearMMJackpotDataTask = CreateTask<ClearMMJackpotDataTask>("clearMMJackpot");
            var showHud = CreateTask<HandleHudTask>(new object[] {true});
            // ShowAnnouncementsTask is given 1. The WaitTask below is given 3F and runs only when
            // DailyBonusWasReady holds.
            var showAnnouncements = CreateTask<ShowAnnouncementsTask>(new object[] {1});
            var waitOnCancellationTask = CreateTask<WaitTask>(new object[] {3F});

            var gdprTask = CreateTask<EvaluateGDPRTask>("evaluateGDPR");
            var sequenceTask = CreateTask<EvaluateTermsOfServiceTask>("evaluateTermsOfService");
            var optLegal = CreateTask<LegalOptTask>("legalOpt");

            var deepLinkTask = CreateTask<PendingDeepLinkTask>();

            // hasDeepLink is DeepLinkPendingCondition built with true, and noDeepLink is the one
            // built with no arguments. The graphs below use them by these names.
            var hasDeepLink = CreateCondition<DeepLinkPendingCondition>(new object[] { true });
            var noDeepLink = CreateCondition<DeepLinkPendingCondition>();
            var isDailyBonusFTUECompleted = CreateCondition<AreFTUEsCompletedCondition>(new [] { new List<string> { "dailyBonus" } });
            var dailyBonusWasReady = CreateCondition<BoolSessionCondition>(new [] { "DailyBonusWasReady" });

            var showHostDialog = CreateTask<ShowHostFirstDashboardFTUETask>(new object[] {
                "FTUE Flying chips FX",
                "dond_slots",
                1.5F
            });

            var showHostSecondDashboardFTUE = CreateTask<ShowHostSecondDashboardFTUETask>(new[] { "Sublobby tutorial" });
            var showHostUpgradedToFBFTUE = CreateTask<ShowHostUpgradedToFBFTUETask>(new[] { "FTUE Flying chips FX" });
            var showHostWatchAndEarnFTUE = CreateTask<ShowHostWatchAndEarnFTUETask>();

            var areFTUEsCompletedDashboardFirst = CreateCondition<AreFTUEsCompletedCondition>(new[] { new List<string> { "dashboardFirst" } });
            // Same FTUE id as the line before, with false added. This condition gates the host
            // dialog, and the one without false gates the post-FTUE chain.
            var areFTUEsInProgressDashboardFirst = CreateCondition<AreFTUEsCompletedCondition>(new object[] { new List<string> { "dashboardFirst" }, false });
            var areFTUEsCompletedDashboardSecond = CreateCondition<AreFTUEsCompletedCondition>(new[] { new List<string> { "dashboardSecond" } });

            // Five in-app event tasks share one shape: an event name, an empty parameter
            // dictionary, the Dashboard_screen list, an execution mode and 1. Only the return
            // event uses SkipXTimes.
            var mainLobbyEnteredTask = CreateTask<InAppTriggerEventTask>(new object[]
            {
                "Lobby.MainLobby.Enter",
                new Dictionary<string, string>(),
                new []{ "Dashboard_screen" },
                TriggerEventExecution.TriggerXTimes,
                1
            });

            var mainLobbyReachLevel1 = CreateTask<InAppTriggerEventTask>(new object[]
            {
                "Lobby.MainLobby.Reach.1",
                new Dictionary<string, string>(),
                new []{ "Dashboard_screen" },
                TriggerEventExecution.TriggerXTimes,
                1
            });

            var mainLobbyReachLevel2 = CreateTask<InAppTriggerEventTask>(new object[]
            {
                "Lobby.MainLobby.Reach.2",
                new Dictionary<string, string>(),
                new []{ "Dashboard_screen" },
                TriggerEventExecution.TriggerXTimes,
                1
            });

            var mainLobbyReachLevel3 = CreateTask<InAppTriggerEventTask>(new object[]
            {
                "Lobby.MainLobby.Reach.3",
                new Dictionary<string, string>(),
                new []{ "Dashboard_screen" },
                TriggerEventExecution.TriggerXTimes,
                1
            });

            var mainLobbyIsReturned = CreateTask<InAppTriggerEventTask>(new object[]
            {
                "Lobby.MainLobby.Return",
                new Dictionary<string, string>(),
                new []{ "Dashboard_screen" },
                TriggerEventExecution.SkipXTimes,
                1
            });

            // dashboardSequence runs on entry and contains the other two. postFTUEsSequence is
            // also the target of the abort task that runs on exit.
            var dashboardSequence = new ConditionalTaskSequence();
            var postFTUEsSequence = new ConditionalTaskSequence();
            var gdprSequence = new TaskSequence();

            // Fires the lobby-shown signal only while _initialBoot is true. Later entries hide the
            // loading screen without it.
            hideLoadingScreen.Completed += task =>
            {
                if (!_initialBoot)
                {
                    return;
                }

                _bus.Fire(new LobbyScreenShowSignal());
            };

            // The first completion clears _initialBoot, so this handler and the one above fire
            // their signals once per initializer. The first completion also logs the bootstrap
            // timing report.
            gdprSequence.Completed += task =>
            {
                if (!_initialBoot)
                {
                    return;
                }

                _initialBoot = false;
                _bus.Fire(new StartupCompletesSignal { DestinationScreen = "lobby" });
                RalteroLog.LogDebug(_monitor.GenerateRapport("Bootstrap loading times rapport"));
            };

            // Hides the loading screen, then runs GDPR, terms of service and the opt step one
            // after another. The hide step completes, and its handler fires, before this sequence
            // completes.
            gdprSequence.AddTask(hideLoadingScreen);
            gdprSequence.AddTask(gdprTask, hideLoadingScreen);
            gdprSequence.AddTask(sequenceTask, gdprTask);
            gdprSequence.AddTask(optLegal, sequenceTask);

            // showHostUpgradedToFBFTUE starts the chain with no condition. The steps after it are
            // gated by FTUE, deep link and session conditions.
            postFTUEsSequence.AddTask(showHostUpgradedToFBFTUE);
            // Runs only when all three conditions hold: the dailyBonus FTUE is completed,
            // hasDeepLink holds, and the dashboardSecond FTUE is completed.
            postFTUEsSequence.AddTask(mainLobbyEnteredTask, showHostUpgradedToFBFTUE, new List<ICondition> {isDailyBonusFTUECompleted, hasDeepLink, areFTUEsCompletedDashboardSecond });
            postFTUEsSequence.AddTask(showHostSecondDashboardFTUE, mainLobbyEnteredTask);
            postFTUEsSequence.AddTask(showHostWatchAndEarnFTUE, showHostSecondDashboardFTUE);
            // Daily bonus is gated by hasDeepLink, the completed dashboardSecond FTUE, and the
            // SecondMainLobbyLoadAfterFTUEs flag set by the loading or reload states.
            postFTUEsSequence.AddTask(start, showHostWatchAndEarnFTUE, new List<ICondition> {hasDeepLink, areFTUEsCompletedDashboardSecond, secondMainLobbyLoadAfterFTUE });
            postFTUEsSequence.AddTask(showHud, start);
            // Runs the wait, then sets the location, then shows announcements. The wait runs only
            // if DailyBonusWasReady holds, and announcements only under hasDeepLink.
            postFTUEsSequence.AddTask(waitOnCancellationTask, showHud, dailyBonusWasReady);
            postFTUEsSequence.AddTask(sessionCheckTask, waitOnCancellationTask);
            postFTUEsSequence.AddTask(showAnnouncements, sessionCheckTask, hasDeepLink);
            // Deep link handling hangs off showHud, gated by noDeepLink, as a sibling of the wait
            // chain.
            postFTUEsSequence.AddTask(deepLinkTask, showHud, noDeepLink);

            // Event chain: reach levels 1, 2 and 3 in order, then the return event.
            var all = new TaskSequence();

            all.AddTask(mainLobbyReachLevel1);
            all.AddTask(mainLobbyReachLevel2, mainLobbyReachLevel1);
            all.AddTask(mainLobbyReachLevel3, mainLobbyReachLevel2);
            all.AddTask(mainLobbyIsReturned, mainLobbyReachLevel3);

            // The event chain follows the deep link task and is gated by the completed dailyBonus
            // FTUE and hasDeepLink.
            postFTUEsSequence.AddTask(all, deepLinkTask, new List<ICondition>{isDailyBonusFTUECompleted, hasDeepLink});

            // After the legal sequence, the host dialog and the post-FTUE chain are siblings under
            // opposite forms of the dashboardFirst condition. Autoclose widget unloading has no
            // predecessor.
            dashboardSequence.AddTask(gdprSequence);
            dashboardSequence.AddTask(showHostDialog, gdprSequence, areFTUEsInProgressDashboardFirst);
            dashboardSequence.AddTask(postFTUEsSequence, gdprSequence, areFTUEsCompletedDashboardFirst);
            dashboardSequence.AddTask(autocloseSequence);

            // Built with postFTUEsSequence as its target.
            var abortPostFTUEsTask = CreateTask<AbortSequenceTask>(new[] { postFTUEsSequence });

            // Runs on exit. The abort task is gated only by the dashboardFirst condition. Widget
            // unloading and jackpot clearing have no predecessor.
            var processDashboardShow = new ConditionalTaskSequence();

            processDashboardShow.AddTask(abortPostFTUEsTask, areFTUEsCompletedDashboardFirst);
            processDashboardShow.AddTask(nonAutocloseSequence);
            processDashboardShow.AddTask(clearMMJackpotDataTask);

            // DASHBOARD permits game, sublobby, Millionaire Machine, logout and restart. Its exit
            // handlers run before the destination state's entry handlers.
            _orchestrator.Configure(GrandState.DASHBOARD)
                .Permit(GrandTrigger.LOAD_GAME, GrandState.LOADING_GAME)
                .Permit(GrandTrigger.LOAD_SUBLOBBY, GrandState.LOADING_SUBLOBBY)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.RESTART, GrandState.RESTART)
                .Permit(GrandTrigger.LOAD_MILLIONAIRE_MACHINE, GrandState.LOADING_MILLIONAIRE_MACHINE)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.Dashboard))
                .OnEntry(dashboardSequence.Execute)
                .OnExit(processDashboardShow.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.Dashboard));

            RalteroLog.LogDebug(dashboardSequence.GetSequenceTree());
            RalteroLog.LogDebug(processDashboardShow.GetSequenceTree());
        }

        /// <summary>
        /// Builds the Millionaire Machine load. It stops music and effects, closes the iris, loads
        /// widget bundles, initialises MM, loads its bundle and screen, then fires
        /// SHOW_MILLIONAIRE_MACHINE. An abort returns to the internal dashboard load.
        /// </summary>
        private void ConfigureLoadingMillionaireMachineState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var preLoadMMSequence = new TaskSequence();
            var loadMMSequence = CreateSequence<TaskSequence>("loadingMillionaireMachineSequence");
            var stopMusicTask = CreateTask<StopMusicTask>();
            // Built with IrisMethod.Close. The MILLIONAIRE_MACHINE state opens the iris again on
            // entry.
            var irisOpenTask = CreateTask<IrisCallTask>(new object[] { IrisMethod.Close });
            var fetchPromotionsTask = CreateTask<FetchPromotionsTask>(new[] { "false" }, "fetchPromotions");
            // Promotion failures use the default handler arguments. initMM failures toggle the
            // iris around the retry.
            fetchPromotionsTask.OnTaskFail += task => OnInitializationTaskFail(task);
            var initMMTask = CreateTask<InitializeMMTask>("initMM");
            initMMTask.OnTaskFail += task => OnInitializationTaskFail(task, false, true);
            var clearMMJackpotDataTask = CreateTask<ClearMMJackpotDataTask>("clearMMJackpot");
            // Receives the "millionaire_machine_game" key and loadMMSequence itself as constructor
            // arguments.
            var loadMMAssetBundle = CreateTask<LoadBundleWithRetryOrCancelTask>(new object[]{"millionaire_machine_game", loadMMSequence}, "loadMMAssetBundle");
            var loadMMScreen = CreateTask<ScreenLoadTask>(new[] { "MillionaireMachine_screen" });
            var fireMMScreen = CreateTask<FireTriggerTask>(new object[] { GrandTrigger.SHOW_MILLIONAIRE_MACHINE });
            var stopAllVFXTask = CreateTask<StopAllVFXTask>("Stop all VFX");
            var loadWidgetsGameBundles = CreateSequence<LoadWidgetsBundlesTask>();

            // Music stop and the iris call start together, and effects stop after the music.
            preLoadMMSequence.AddTask(stopMusicTask);
            preLoadMMSequence.AddTask(irisOpenTask);
            preLoadMMSequence.AddTask(stopAllVFXTask, stopMusicTask);

            loadMMSequence.AddTask(preLoadMMSequence);
            loadMMSequence.AddTask(loadWidgetsGameBundles, preLoadMMSequence);
            loadMMSequence.AddTask(initMMTask, loadWidgetsGameBundles);
            loadMMSequence.AddTask(loadMMAssetBundle, initMMTask);
            loadMMSequence.AddTask(loadMMScreen, loadMMAssetBundle);
            // The promotions fetch and SHOW_MILLIONAIRE_MACHINE both follow the screen load, and
            // neither waits on the other.
            loadMMSequence.AddTask(fetchPromotionsTask, loadMMScreen);
            loadMMSequence.AddTask(fireMMScreen, loadMMScreen);

            // Abort path: lobby music and jackpot clearing start together. LOAD_DASHBOARD_INTERNAL
            // fires after the music task.
            var dashboardPlayMusicSequence = new TaskSequence();
            var playMusicTask = CreateTask<PlayMusicTask>(new object[] { MusicTheme.MainLobby });
            var loadingDashboardTask = CreateTask<FireTriggerTask>(new object[]{GrandTrigger.LOAD_DASHBOARD_INTERNAL});
            dashboardPlayMusicSequence.AddTask(playMusicTask);
            dashboardPlayMusicSequence.AddTask(clearMMJackpotDataTask);
            dashboardPlayMusicSequence.AddTask(loadingDashboardTask, playMusicTask);

            loadMMSequence.ExecuteOnAbort(dashboardPlayMusicSequence);

            // Only SHOW_MILLIONAIRE_MACHINE and LOAD_DASHBOARD_INTERNAL are configured for this
            // state.
            _orchestrator.Configure(GrandState.LOADING_MILLIONAIRE_MACHINE)
                .Permit(GrandTrigger.SHOW_MILLIONAIRE_MACHINE, GrandState.MILLIONAIRE_MACHINE)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.LoadingMillionaireMachine))
                .OnEntry(loadMMSequence.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.LoadingMillionaireMachine));

            RalteroLog.LogDebug(loadMMSequence.GetSequenceTree());
        }

        /// <summary>
        /// Entry opens the iris, then unloads autoclose widget bundles and sets the location. Exit
        /// unloads non-autoclose widgets and the MM bundle and clears jackpot data.
        /// </summary>
        private void ConfigureMillionaireMachineState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var show = new TaskSequence();
            var hide = new TaskSequence();
            var irisOpenTask = CreateTask<IrisCallTask>(new object[] { IrisMethod.Open });
            var autocloseSequence = CreateSequence<UnloadAutocloseWidgetsBundlesTask>();
            var setLocationTask = CreateTask<SetLocationTask>(new[] { GrandState.MILLIONAIRE_MACHINE });
            var nonAutocloseSequence = CreateSequence<UnloadNonAutocloseWidgetsBundlesTask>();
            var unloadMMAssetBundle = CreateTask<UnloadBundleTask>(new[]{"millionaire_machine_game"}, "unloadMMAssetBundle");
            var clearMMJackpotDataTask = CreateTask<ClearMMJackpotDataTask>("clearMMJackpot");

            show.AddTask(irisOpenTask);
            show.AddTask(autocloseSequence, irisOpenTask);
            show.AddTask(setLocationTask, irisOpenTask);

            // The three exit steps have no predecessor, so they start together.
            hide.AddTask(nonAutocloseSequence);
            hide.AddTask(unloadMMAssetBundle);
            hide.AddTask(clearMMJackpotDataTask);

            _orchestrator.Configure(GrandState.MILLIONAIRE_MACHINE)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.RESTART, GrandState.RESTART)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.MillionaireMachine))
                .OnEntry(show.Execute)
                .OnExit(hide.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.MillionaireMachine));

            RalteroLog.LogDebug(show.GetSequenceTree());
            RalteroLog.LogDebug(hide.GetSequenceTree());
        }

        /// <summary>
        /// Builds logout. It stops effects, hides the HUD, reloads the dashboard screen and clears
        /// the loading screen and spinner. It then drops the messaging session and session data,
        /// waits for login, and hands back to LOADING_DASHBOARD.
        /// </summary>
        private void ConfigureLogoutState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var parallelSequence = new TaskSequence();
            var stopAllVFXTask = CreateTask<StopAllVFXTask>("Stop all VFX");
            var hideHud = CreateTask<HandleHudTask>(new object[] { false });
            var loadDashboardScreen = CreateTask<ScreenLoadTask>(new string[] { "Dashboard_screen" });
            var hideLoadingScreen = CreateTask<HideLoadingScreenTask>();
            var hideSpinnerTask = CreateTask<HideSpinnerTask>();
            var cleanMessaging = CreateTask<InvalidateMessagingSessionTask>();
            var clearSessionTask = CreateTask<ClearSessionDataTask>();
            var loginTask = CreateTask<WaitForLoginTask>();
            var setLoginLocationTask = CreateTask<SetLocationTask>(new[] { GrandState.LOGIN });

            parallelSequence.AddTask(stopAllVFXTask);
            parallelSequence.AddTask(hideHud, stopAllVFXTask);
            parallelSequence.AddTask(loadDashboardScreen, stopAllVFXTask);
            parallelSequence.AddTask(hideLoadingScreen, loadDashboardScreen);
            parallelSequence.AddTask(hideSpinnerTask, loadDashboardScreen);
            // Messaging is invalidated only after the loading screen hides. Session clearing, the
            // login wait and the LOGIN location then start together.
            parallelSequence.AddTask(cleanMessaging, hideLoadingScreen);
            parallelSequence.AddTask(clearSessionTask, cleanMessaging);
            parallelSequence.AddTask(loginTask, cleanMessaging);
            parallelSequence.AddTask(setLoginLocationTask, cleanMessaging);

            // Completion includes the login wait, so LOAD_DASHBOARD follows the next login and
            // repeats the post-login data load.
            parallelSequence.Completed += task => _orchestrator.Fire(GrandTrigger.LOAD_DASHBOARD);

            // LOGOUT and RESTART are ignored, so repeated signals during logout cause no
            // transition.
            _orchestrator.Configure(GrandState.LOGOUT)
                .Permit(GrandTrigger.LOAD_DASHBOARD, GrandState.LOADING_DASHBOARD)
                .Ignore(GrandTrigger.RESTART)
                .Ignore(GrandTrigger.LOGOUT)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.Logout))
                .OnEntry(parallelSequence.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.Logout));

            RalteroLog.LogDebug(parallelSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds RESTART. It clears the session and swaps the spinner for the loading screen, then
        /// refetches feature configs with a force-upgrade check. Next it refreshes hourly and game
        /// configs, rebuilds messaging, and fires LOAD_DASHBOARD_INTERNAL. An abort runs a logout
        /// task.
        /// </summary>
        private void ConfigureReloadAppState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var conditionalsSequence = new ConditionalTaskSequence();
            var hideSpinnerTask = CreateTask<HideSpinnerTask>();
            var clearSessionTask = CreateTask<ClearSessionDataTask>();
            var showLoadingScreenTask = CreateTask<ShowLoadingScreenTask>();
            var commonFeatureConfigTask = CreateTask<FetchCommonFeatureConfigsOnReloadTask>("fetchCommonFeatureConfigsOnReload");
            commonFeatureConfigTask.OnTaskFail += task => OnInitializationTaskFail(task);
            // The force-upgrade and user feature config tasks receive conditionalsSequence as an
            // argument.
            var forceUpgradeCheckTask = CreateTask<ForceUpgradeTask>(new[] {conditionalsSequence});
            // Fetches game configs. Failures go to the retry handler with default arguments.
            var fetchSupportedBalancesTask =  CreateTask<FetchGameConfigsTask>();
            fetchSupportedBalancesTask.OnTaskFail += task => OnInitializationTaskFail(task);
            var getCustomFeatureConfigTask = CreateTask<FetchUserFeatureConfigsTask>(new object[] { conditionalsSequence }, "fetchUserFeatureConfigTaskOnReload");
            var fetchHourlyTask = CreateTask<FetchHourlyTask>(new[] { "true" }, "fetchHourly");
            fetchHourlyTask.OnTaskFail += task => OnInitializationTaskFail(task);
            // The old messaging session is invalidated before a new one is set up, and
            // announcements follow.
            var cleanMessaging = CreateTask<InvalidateMessagingSessionTask>(nameof(InvalidateMessagingSessionTask));
            var setUpMessagingTask = CreateTask<SetupMessagingServiceTask>(new[] { conditionalsSequence });
            var setUpAnnouncementsTask = CreateTask<SetupAnnouncementsTask>(new[] { conditionalsSequence });
            var secondMainLobbyLoadAfterFTUE = CreateTask<SetSessionBoolTask>(new object[] { "SecondMainLobbyLoadAfterFTUEs", true });
            var isSecondDashboardLoad = CreateCondition<AreFTUEsCompletedCondition>(new [] { new List<string> { "dashboardSecond" } });
            var fireShowLobby = CreateTask<FireTriggerTask>(new object[] {GrandTrigger.LOAD_DASHBOARD_INTERNAL});

            // Strict chain: each step follows the one before. The only exception is the session
            // flag, a conditional sibling of the final trigger.
            conditionalsSequence.AddTask(clearSessionTask);
            conditionalsSequence.AddTask(hideSpinnerTask, clearSessionTask);
            conditionalsSequence.AddTask(showLoadingScreenTask, hideSpinnerTask);
            conditionalsSequence.AddTask(commonFeatureConfigTask, showLoadingScreenTask);
            conditionalsSequence.AddTask(forceUpgradeCheckTask, commonFeatureConfigTask);
            conditionalsSequence.AddTask(getCustomFeatureConfigTask, forceUpgradeCheckTask);
            conditionalsSequence.AddTask(fetchHourlyTask, getCustomFeatureConfigTask);
            conditionalsSequence.AddTask(fetchSupportedBalancesTask, fetchHourlyTask);
            conditionalsSequence.AddTask(cleanMessaging, fetchSupportedBalancesTask);
            conditionalsSequence.AddTask(setUpMessagingTask, cleanMessaging);
            conditionalsSequence.AddTask(setUpAnnouncementsTask, setUpMessagingTask);
            conditionalsSequence.AddTask(secondMainLobbyLoadAfterFTUE, setUpAnnouncementsTask, isSecondDashboardLoad);
            conditionalsSequence.AddTask(fireShowLobby, setUpAnnouncementsTask);

            var logoutTask = CreateTask<LogoutTask>();

            // Only the logout task runs on abort, and no trigger is fired from here.
            conditionalsSequence.ExecuteOnAbort(logoutTask);

            // RESTART is ignored here, so a second restart request causes no transition while one
            // is running.
            _orchestrator.Configure(GrandState.RESTART)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Ignore(GrandTrigger.RESTART)
                .OnEntry(a => RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.Reload))
                .OnEntry(conditionalsSequence.Execute)
                .OnExit(a => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.Reload));

            RalteroLog.LogDebug(conditionalsSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds the sublobby load. It sets progress 0.3, 0.6, 0.9 and 1 around the screen load,
        /// sublobby instantiation and data refresh. An abort fires LOAD_DASHBOARD_INTERNAL.
        /// </summary>
        private void ConfigureLoadingSublobbyState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var loadingSublobbySequence = CreateSequence<TaskSequence>("loadingSublobbySequence");
            var stopMusicTask = CreateTask<StopMusicTask>();
            var stopAllVFXTask = CreateTask<StopAllVFXTask>("Stop all VFX");
            var changeActivationStateLoadingTask = CreateTask<ChangeSublobbyActivationStateTask>(new object[] { SublobbyActivationState.Loading } );
            var fetchSupportedBalancesTask = CreateTask<FetchAllSupportedBalancesTask>();
            fetchSupportedBalancesTask.OnTaskFail += task => OnInitializationTaskFail(task);
            var loadSublobbyScreen = CreateTask<ScreenLoadTask>(new[] { "Sublobby_screen" });
            var instantiateSublobby = CreateTask<InstantiateSublobbyTask>();
            var fetchPromotionsTask = CreateTask<FetchPromotionsTask>(new [] { "false" }, "fetchPromotions");
            fetchPromotionsTask.OnTaskFail += task => OnInitializationTaskFail(task);
            var setLoadingProgress30 = CreateTask<SetLoadingScreenProgressTask>(new object[] {0.3F});
            var setLoadingProgress60 = CreateTask<SetLoadingScreenProgressTask>(new object[] {0.6F});
            var setLoadingProgress90 = CreateTask<SetLoadingScreenProgressTask>(new object[] {0.9F});
            var setLoadingProgress100 = CreateTask<SetLoadingScreenProgressTask>(new object[] {1F});
            var fireDashboardInternalTask = CreateTask<FireTriggerTask>(new object[] { GrandTrigger.SHOW_SUBLOBBY });
            var fireLoadDashboardInternalTask = CreateTask<FireTriggerTask>(new object[] { GrandTrigger.LOAD_DASHBOARD_INTERNAL });

            // Music stop and the Loading activation state start together. Everything else follows
            // the effects stop in one chain.
            loadingSublobbySequence.AddTask(stopMusicTask);
            loadingSublobbySequence.AddTask(changeActivationStateLoadingTask);
            loadingSublobbySequence.AddTask(stopAllVFXTask, stopMusicTask);
            loadingSublobbySequence.AddTask(setLoadingProgress30, stopAllVFXTask);
            loadingSublobbySequence.AddTask(loadSublobbyScreen, setLoadingProgress30);
            loadingSublobbySequence.AddTask(setLoadingProgress60, loadSublobbyScreen);
            loadingSublobbySequence.AddTask(instantiateSublobby, setLoadingProgress60);
            loadingSublobbySequence.AddTask(setLoadingProgress90, instantiateSublobby);
            loadingSublobbySequence.AddTask(fetchSupportedBalancesTask, setLoadingProgress90);
            loadingSublobbySequence.AddTask(fetchPromotionsTask, fetchSupportedBalancesTask);
            loadingSublobbySequence.AddTask(setLoadingProgress100, fetchPromotionsTask);
            // Fires SHOW_SUBLOBBY only after balances and promotions are refreshed and progress is
            // set to 1.
            loadingSublobbySequence.AddTask(fireDashboardInternalTask, setLoadingProgress100);

            loadingSublobbySequence.ExecuteOnAbort(fireLoadDashboardInternalTask);

            // LOAD_GAME is ignored while the sublobby is loading.
            _orchestrator.Configure(GrandState.LOADING_SUBLOBBY)
                .Permit(GrandTrigger.SHOW_SUBLOBBY, GrandState.SUBLOBBY)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Ignore(GrandTrigger.LOAD_GAME)
                .OnEntry(sm =>
                {
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.LoadSublobby);
                    // The monitor is reset before the sequence starts, and SUBLOBBY logs its
                    // report on entry.
                    _monitor.Reset();
                    loadingSublobbySequence.Execute();
                })
                .OnExit(sm =>
                {
                    // An exit to SUBLOBBY ends the flow as a success. Any other exit, such as the
                    // abort path to LOADING_DASHBOARD_INTERNAL, marks it failed.
                    if (sm.Destination == GrandState.SUBLOBBY)
                    {
                        RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.LoadSublobby);
                        return;
                    }
                    RalteroLog.FailUserFlow(OrchestrationCrashAnalyticsFlow.LoadSublobby);
                });

            RalteroLog.LogDebug(loadingSublobbySequence.GetSequenceTree());
        }

        /// <summary>
        /// Entry runs two tasks directly, logs the timing report and starts the session flow. Exit
        /// ends that flow and starts a dispose flow, which ends when the dispose sequence
        /// completes.
        /// </summary>
        private void ConfigureSublobbyState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var exitSublobbySequence = new TaskSequence();
            var updateActivationStateStarted = CreateTask<ChangeSublobbyActivationStateTask>(new object[] { SublobbyActivationState.Started } );
            var setSublobbyLocationTask = CreateTask<SetLocationTask>(new [] { GrandState.SUBLOBBY });
            var disposeSublobbyInstance = CreateTask<DisposeSublobbyInstanceTask>();
            var updateActivationStateNotRequested = CreateTask<ChangeSublobbyActivationStateTask>(new object[] { SublobbyActivationState.NotRequested } );

            // The instance is disposed first, then the activation state returns to NotRequested.
            exitSublobbySequence.AddTask(disposeSublobbyInstance);
            exitSublobbySequence.AddTask(updateActivationStateNotRequested, disposeSublobbyInstance);

            exitSublobbySequence.Completed += task => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.SublobbyDispose);

            _orchestrator.Configure(GrandState.SUBLOBBY)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Permit(GrandTrigger.LOAD_GAME, GrandState.LOADING_GAME)
                .Permit(GrandTrigger.LOAD_SUBLOBBY, GrandState.LOADING_SUBLOBBY)
                .Permit(GrandTrigger.LOAD_MILLIONAIRE_MACHINE, GrandState.LOADING_MILLIONAIRE_MACHINE)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.RESTART, GrandState.RESTART)
                .OnEntry(sm =>
                {
                    // Executed directly rather than through a sequence, on every entry.
                    updateActivationStateStarted.Execute();
                    setSublobbyLocationTask.Execute();
                    RalteroLog.LogDebug(_monitor.GenerateRapport("Sublobby loading times rapport"));
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.SublobbySession);
                })
                .OnExit(sm =>
                {
                    RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.SublobbySession);
                    // The dispose flow begins here. exitSublobbySequence's Completed handler ends
                    // it, not this exit handler.
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.SublobbyDispose);
                    exitSublobbySequence.Execute();
                });

            RalteroLog.LogDebug(exitSublobbySequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds the game load. Three roots start together: stop music, set Loading, and wait for
        /// Started. The asset chain runs from the loading screen. The final progress, the hide and
        /// SHOW_GAME all wait on the game reaching Started.
        /// </summary>
        private void ConfigureLoadingGameState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var loadingGameSequence = CreateSequence<TaskSequence>("loadingGameSequence");
            var stopMusicTask = CreateTask<StopMusicTask>();
            var stopAllVFXTask = CreateTask<StopAllVFXTask>("Stop all VFX");
            var loadingScreenTask = CreateTask<ShowLoadingScreenTask>();
            var updatedIrisAction = CreateTask<IrisCallTask>(new object[] { IrisMethod.Hide });
            var updateLoadingFeedThree = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.3F });
            var updateLoadingFeedSix = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.6F });
            var updateLoadingFeedNine = CreateTask<SetLoadingScreenProgressTask>(new object[] { 0.9F });
            var updateLoadingFeedTwelve = CreateTask<SetLoadingScreenProgressTask>(new object[] { 1F });
            var assetSPKBundleTask = CreateTask<LoadBundleWithRetryOrCancelTask>(new object[]{"spkcommonassets", loadingGameSequence}, "loadSPKCommonAssetBundle");
            var loadGameAssetsTask = CreateTask<LoadGameAssetsTask>(new [] {loadingGameSequence});
            var initActivationLoadingTask = CreateTask<ChangeGameActivationStateTask>(new object[] { GameActivationState.Loading });
            var loadGameScreen = CreateTask<ScreenLoadTask>(new[] { "Game_screen" });
            var instantiateGameTask = CreateTask<InstantiateGameTask>();
            var syncActivationTask = CreateTask<WaitForGameStateTask>(new object[] { GameActivationState.Started});
            var hideLoadingScreenTask = CreateTask<HideLoadingScreenTask>();
            var updateIrisTask = CreateTask<IrisCallTask>(new object[] { IrisMethod.Open });
            var fireShowGameTask = CreateTask<FireTriggerTask>(new  object[]{GrandTrigger.SHOW_GAME});

            loadingGameSequence.AddTask(stopMusicTask);
            loadingGameSequence.AddTask(initActivationLoadingTask);
            // Has no predecessor, so it starts at once and waits for GameActivationState.Started.
            // Progress 1 hangs only off this task, not off instantiateGameTask.
            loadingGameSequence.AddTask(syncActivationTask);
            loadingGameSequence.AddTask(stopAllVFXTask, stopMusicTask);
            loadingGameSequence.AddTask(loadingScreenTask, stopAllVFXTask);
            // After the loading screen, the spkcommonassets bundle and an iris Hide call run as
            // siblings. Game assets and progress 0.3 follow the bundle.
            loadingGameSequence.AddTask(assetSPKBundleTask, loadingScreenTask);
            loadingGameSequence.AddTask(updatedIrisAction, loadingScreenTask);
            loadingGameSequence.AddTask(loadGameAssetsTask, assetSPKBundleTask);
            loadingGameSequence.AddTask(updateLoadingFeedThree, assetSPKBundleTask);
            loadingGameSequence.AddTask(loadGameScreen, loadGameAssetsTask);
            loadingGameSequence.AddTask(updateLoadingFeedSix, loadGameAssetsTask);
            loadingGameSequence.AddTask(instantiateGameTask, loadGameScreen);
            loadingGameSequence.AddTask(updateLoadingFeedNine, loadGameScreen);
            loadingGameSequence.AddTask(updateLoadingFeedTwelve, syncActivationTask);
            // The loading screen hide and the iris Open call follow progress 1. SHOW_GAME waits
            // for the hide.
            loadingGameSequence.AddTask(hideLoadingScreenTask, updateLoadingFeedTwelve);
            loadingGameSequence.AddTask(updateIrisTask, updateLoadingFeedTwelve);
            loadingGameSequence.AddTask(fireShowGameTask, hideLoadingScreenTask);

            // Abort chain: activation reset, lobby music, LOAD_DASHBOARD_INTERNAL, then the
            // loading screen hide. The hide uses the same task instance as the main graph.
            var abortSequence = new TaskSequence();
            var playMusicTask = CreateTask<PlayMusicTask>(new object[] { MusicTheme.MainLobby });
            var fireDashboardTask = CreateTask<FireTriggerTask>(new object[]{ GrandTrigger.LOAD_DASHBOARD_INTERNAL });
            var resetActivationLoadingTask = CreateTask<ChangeGameActivationStateTask>(new object[] { GameActivationState.NotRequested });
            abortSequence.AddTask(resetActivationLoadingTask);
            abortSequence.AddTask(playMusicTask, resetActivationLoadingTask);
            abortSequence.AddTask(fireDashboardTask, playMusicTask);
            abortSequence.AddTask(hideLoadingScreenTask, fireDashboardTask);

            loadingGameSequence.ExecuteOnAbort(abortSequence);

            // LOGOUT, RESTART and LOAD_SUBLOBBY are all permitted while the game is loading.
            _orchestrator.Configure(GrandState.LOADING_GAME)
                .Permit(GrandTrigger.SHOW_GAME, GrandState.GAME)
                .Permit(GrandTrigger.LOAD_SUBLOBBY, GrandState.LOADING_SUBLOBBY)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.RESTART, GrandState.RESTART)
                .OnEntry(sm =>
                {
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.LoadGame);
                    _monitor.Reset();
                    loadingGameSequence.Execute();
                })
                .OnExit(sm =>
                {
                    // Same success and failure split as the sublobby load: only an exit to GAME
                    // ends the flow as a success.
                    if (sm.Destination == GrandState.GAME)
                    {
                        RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.LoadGame);
                        return;
                    }
                    RalteroLog.FailUserFlow(OrchestrationCrashAnalyticsFlow.LoadGame);
                });

            RalteroLog.LogDebug(loadingGameSequence.GetSequenceTree());
            RalteroLog.LogDebug(abortSequence.GetSequenceTree());
        }

        /// <summary>
        /// Entry shows the HUD and sets location GAME directly. Exit disposes the game, then resets
        /// activation, unloads assets and restarts lobby music as siblings.
        /// </summary>
        private void ConfigureGameState()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            var exitGameSequence = new TaskSequence();
            var disposeGameInstanceTask = CreateTask<DisposeGameInstanceTask>();
            var unloadGameAssetsTask = CreateTask<UnloadGameAssetsTask>();
            var playMusicTask = CreateTask<PlayMusicTask>(new object[] { MusicTheme.MainLobby });
            var setGameLocationTask = CreateTask<SetLocationTask>(new [] { GrandState.GAME });
            var showHud = CreateTask<HandleHudTask>(new object[] {true});
            var updateActivationStateNotRequested = CreateTask<ChangeGameActivationStateTask>(new object[] { GameActivationState.NotRequested } );

            exitGameSequence.AddTask(disposeGameInstanceTask);
            exitGameSequence.AddTask(updateActivationStateNotRequested, disposeGameInstanceTask);
            exitGameSequence.AddTask(unloadGameAssetsTask, disposeGameInstanceTask);
            exitGameSequence.AddTask(playMusicTask, disposeGameInstanceTask);

            // Ends the dispose flow that the exit handler begins.
            exitGameSequence.Completed += task => RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.GameDispose);

            // LOAD_GAME from GAME re-enters LOADING_GAME, and this state's exit sequence starts
            // first.
            _orchestrator.Configure(GrandState.GAME)
                .Permit(GrandTrigger.LOAD_DASHBOARD_INTERNAL, GrandState.LOADING_DASHBOARD_INTERNAL)
                .Permit(GrandTrigger.LOAD_MILLIONAIRE_MACHINE, GrandState.LOADING_MILLIONAIRE_MACHINE)
                .Permit(GrandTrigger.LOAD_SUBLOBBY, GrandState.LOADING_SUBLOBBY)
                .Permit(GrandTrigger.LOAD_GAME, GrandState.LOADING_GAME)
                .Permit(GrandTrigger.LOGOUT, GrandState.LOGOUT)
                .Permit(GrandTrigger.RESTART, GrandState.RESTART)
                .OnEntry(sm =>
                {
                    showHud.Execute();
                    setGameLocationTask.Execute();
                    RalteroLog.LogDebug(_monitor.GenerateRapport("Game loading times rapport"));
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.GameSession);
                })
                .OnExit(sm =>
                {
                    RalteroLog.EndUserFlow(OrchestrationCrashAnalyticsFlow.GameSession);
                    RalteroLog.BeginUserFlow(OrchestrationCrashAnalyticsFlow.GameDispose);
                    exitGameSequence.Execute();
                });

            RalteroLog.LogDebug(exitGameSequence.GetSequenceTree());
        }

        /// <summary>
        /// Builds a task through Zenject and names it after its type unless a name is given. It
        /// registers the task with the monitor under that name. Several tasks share one name, for
        /// example all twelve bootstrap progress steps.
        /// </summary>
        private T CreateTask<T>(string name = null) where T : TimedAbstractTask
        {
            var task = _container.Instantiate<T>();
            task.Name = name ?? typeof(T).Name;
            _monitor.RegisterTask(task.Name, task);
            return task;
        }

        /// <summary>
        /// The given name becomes the Id, with an empty Id as the default, and Name is not set. For
        /// example, CreateSequence&lt;UnloadAutocloseWidgetsBundlesTask&gt;() gets Id "" and is
        /// registered under "UnloadAutocloseWidgetsBundlesTask".
        /// </summary>
        private T CreateSequence<T>(string name = null) where T : TaskSequence
        {
            var seq = _container.Instantiate<T>();
            seq.Id = name ?? "";
            _monitor.RegisterTask(name ?? typeof(T).Name, seq);
            return seq;
        }

        /// <summary>
        /// Extra args go to Zenject's Instantiate, which matches them to constructor parameters by
        /// type. For example, a progress task receives the boxed float 0.3F.
        /// </summary>
        private T CreateTask<T>(IEnumerable<object> extraArgs, string name = null) where T : TimedAbstractTask
        {
            var task = _container.Instantiate<T>(extraArgs);
            task.Name = name ?? typeof(T).Name;
            _monitor.RegisterTask(task.Name, task);
            return task;
        }

        /// <summary>
        /// Conditions are neither named nor registered with the monitor.
        /// </summary>
        private T CreateCondition<T>() where T : ICondition
        {
            var task = _container.Instantiate<T>();
            return task;
        }

        /// <summary>
        /// Same as above, with extra constructor args such as a session key and a bool.
        /// </summary>
        private T CreateCondition<T>(IEnumerable<object> extraArgs) where T : ICondition
        {
            var task = _container.Instantiate<T>(extraArgs);
            return task;
        }

        /// <summary>
        /// Shows one help dialog whose callback opens the bootstrap help form with the error
        /// message. The task is not added to the retry list.
        /// </summary>
        private void OnPrebootstrapFailed(int errorCode, string errorMessage)
        {
            // Both services are resolved from the container when the failure happens.
            var wufooHelper = _container.Resolve<IWufooHelper>();
            var popupService = _container.Resolve<IPopupService>();
            popupService.ShowMessageDialog("Initialization failed",
                "We couldn't initialize your account data. Please, fill the help form.",
                "Help", null, null, false, false, false, () => wufooHelper.OpenBootstrapHelpUrl(false, errorMessage), false);
        }

        /// <summary>
        /// Shared retry handler. It records the failed task, opens at most one retry dialog at a
        /// time, and on OK re-runs every recorded task.
        /// </summary>
        private void OnInitializationTaskFail(ITask task, bool showSpinnerOnRetry = false, bool toggleIris = false)
        {
            var screenManager = _container.Resolve<IScreenManager>();
            var popupService = _container.Resolve<IPopupService>();
            var iris = _container.Resolve<IUIIrisService>();
            // With toggleIris, the iris opens on failure and closes again on OK.
            if (toggleIris)
            {
                iris.Open();
            }

            // Keyed by ToString, so repeated failures of one task add it only once.
            if (!_failedTasks.ContainsKey(task.ToString()))
            {
                _failedTasks.Add(task.ToString(), task);
            }

            // While a dialog is open, further failures are only recorded, and the same OK press
            // retries them.
            if (!_errorPopupShown)
            {
                _errorPopupShown = true;

                popupService.ShowMessageDialog("Oops",
                    "We couldn't connect to our servers, please try again.",
                    "OK", () =>
                    {
                        // Cleared before retrying, so a task that fails again during Execute can
                        // open a new dialog and set the flag.
                        _errorPopupShown = false;

                        if (showSpinnerOnRetry)
                        {
                            screenManager.ShowSpinner("DOWNLOADING ASSETS");
                        }

                        if (toggleIris)
                        {
                            iris.Close();
                        }

                        // Example: tasks A and B are recorded, and OK re-runs A. If A fails again
                        // inside Execute, the handler reopens the dialog and the loop breaks
                        // before B, so both stay recorded for the next OK.
                        foreach (var failedTask in _failedTasks)
                        {
                            failedTask.Value.Execute();

                            if (_errorPopupShown)
                            {
                                break;
                            }
                        }

                        // Cleared only when no re-run reopened the dialog. A task that fails after
                        // this point is added again by its handler.
                        if (!_errorPopupShown)
                        {
                            _failedTasks.Clear();
                        }
                    },
                    null, false, false, true, null, true);
            }
        }
    }
}
