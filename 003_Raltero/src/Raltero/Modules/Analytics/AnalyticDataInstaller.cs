/*
 * Zenject installer that binds the analytics aggregators as eagerly created singletons and
 * declares the analytic signals. The first signal groups are declared RequireSubscriber, so
 * Zenject treats firing one with no subscriber as an error. The groups from the debug signals
 * onward use OptionalSubscriber. Only the engineering aggregator receives data from this
 * component: the state names set in the inspector.
 */
using Frame.Analytics;
using Frame.EndSessionApi;
using Raltero.Modules.Analytics.ShopLikeSignals;
using Raltero.Modules.IGameAnalytics;
using UnityEngine;
using Zenject;

#pragma warning disable 67

namespace Raltero.Modules.Analytics
{
    public class AnalyticDataInstaller : MonoInstaller
    {
        /// <summary>
        /// Groups the field under a heading in the Unity inspector. Whatever array is set there is
        /// passed to EngineeringAnalyticsAggregator during binding.
        /// </summary>
        [Header("ENGINEERING")]
        [SerializeField] private string[] _statesToBeAnalyzed;

        /// <summary>
        /// NonLazy makes each aggregator be built when the container starts rather than on first
        /// injection. A class that only reacts to signals therefore exists even if nothing injects
        /// it. AsSingle keeps that one instance for every later injection.
        /// </summary>
        public override void InstallBindings()
        {
            // Each aggregator in this block is bound to its concrete type only, so consumers must
            // ask for the class itself, not an interface.
            Container.Bind<GeneralDataAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<PendingPurchasesAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<PurchaseAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<ShopAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<DailyBonusAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<HourlyBonusAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<StartupAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<ProgressionsAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<SwrveAnalyticsAggregator>().AsSingle().NonLazy();
            // WithArguments hands the inspector array to the constructor, matched by type,
            // alongside the dependencies the container resolves itself.
            Container.Bind<EngineeringAnalyticsAggregator>().AsSingle().WithArguments(_statesToBeAnalyzed).NonLazy();
            Container.Bind<HostAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<SettingsAnalyticsAgregator>().AsSingle().NonLazy();
            Container.Bind<JumbotronAnalyticsAgregator>().AsSingle().NonLazy();
            Container.Bind<PurchaseCommandAnalyticsAgregator>().AsSingle().NonLazy();
            Container.Bind<WinnersRushAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<GiftAnalyticsAggregator>().AsSingle().NonLazy();
            Container.Bind<MultiusePopupAnalyticsAgregator>().AsSingle().NonLazy();
            // The ads aggregator is bound like the others. The ads signals are declared near the
            // end of the method with OptionalSubscriber.
            Container.Bind<AdsAnalyticsAggregator>().AsSingle().NonLazy();

            //Pending purchase
            Container.DeclareSignal<PendingPurchaseBeginSignal>().RequireSubscriber();
            // Pending purchase signals require a subscriber. Removing or disabling the class that
            // listens to them makes firing them fail under Zenject's rules.
            Container.DeclareSignal<PendingPurchaseCancelledSignal>().RequireSubscriber();
            Container.DeclareSignal<PendingPurchaseFailedSignal>().RequireSubscriber();
            Container.DeclareSignal<PendingPurchaseCompletedSignal>().RequireSubscriber();

            //Lobby
            Container.DeclareSignal<LobbyScreenShowSignal>().RequireSubscriber();

            //Analytics - Games
            Container.Bind<IGamesAnalyticsAggregator>().To<GamesAnalyticsAggregator>().AsSingle().NonLazy();
            // Unlike the games aggregator above, which is bound through IGamesAnalyticsAggregator,
            // this aggregator can only be injected by its concrete type.
            Container.Bind<MillionaireMachineAnalyticsAggregator>().AsSingle().NonLazy();
            
            // Electronic Shop 
            Container.DeclareSignal<ShopTriggeredSignal>().RequireSubscriber();
            // Shop signals cover one shop visit: trigger, display, element selection, purchase
            // begin with its fail, complete or cancel outcome, and close. Every one requires a
            // subscriber.
            Container.DeclareSignal<ShopDisplayedSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopClosedSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopElementSelectedSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopPurchaseBeginSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopPurchaseFailSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopPurchaseCompletedSignal>().RequireSubscriber();
            Container.DeclareSignal<ShopPurchaseCancelledSignal>().RequireSubscriber();

            //Daily Bonus
            Container.DeclareSignal<DailyBonusTriggeredSignal>().RequireSubscriber();
            // Daily bonus signals follow the same pattern as the groups around them. Each must
            // have a subscriber whenever it is fired.
            Container.DeclareSignal<DailyBonusDisplayedSignal>().RequireSubscriber();
            Container.DeclareSignal<DailyBonusTapCollectSignal>().RequireSubscriber();
            Container.DeclareSignal<DailyBonusRewardSignal>().RequireSubscriber();

            //Hourly bonus
            Container.DeclareSignal<HourlyBonusReadySignal>().RequireSubscriber();
            // Hourly bonus signals, including the status signal, are all required-subscriber
            // declarations.
            Container.DeclareSignal<HourlyBonusTriggeredSignal>().RequireSubscriber();
            Container.DeclareSignal<HourlyBonusEnteredSignal>().RequireSubscriber();
            Container.DeclareSignal<HourlyBonusRewardedSignal>().RequireSubscriber();
            Container.DeclareSignal<HourlyBonusStatusSignal>().RequireSubscriber();

            //Level Up
            Container.DeclareSignal<LevelUpSignal>().RequireSubscriber();
            Container.DeclareSignal<LevelUpRewardSignal>().RequireSubscriber();
            Container.DeclareSignal<LevelUpScreenShownSignal>().RequireSubscriber();
            Container.DeclareSignal<LevelUpPlayGameSignal>().RequireSubscriber();
            Container.DeclareSignal<LevelUpPlayLaterSignal>().RequireSubscriber();

            //Swrve
            Container.DeclareSignal<SwrvePopupTriggeredSignal>().RequireSubscriber();
            // Swrve signals cover popups, push opens and the startup timeout. They are
            // required-subscriber like the groups above.
            Container.DeclareSignal<SwrvePopupShownSignal>().RequireSubscriber();
            Container.DeclareSignal<SwrvePopupUserClickSignal>().RequireSubscriber();
            Container.DeclareSignal<SwrvePopupClosedSignal>().RequireSubscriber();
            Container.DeclareSignal<SwrvePushOpenedSignal>().RequireSubscriber();
            Container.DeclareSignal<SwrveStartupTimeoutSignal>().RequireSubscriber();

            //Host
            Container.DeclareSignal<HostTriggeredSignal>().RequireSubscriber();
            Container.DeclareSignal<HostShownSignal>().RequireSubscriber();
            Container.DeclareSignal<HostClosedSignal>().RequireSubscriber();

            //Settings
            Container.DeclareSignal<SettingsButtonClickedSignal>().RequireSubscriber();
            Container.DeclareSignal<SettingsScreenOpenSignal>().RequireSubscriber();
            // Declared as SettingsScreenClosed, without the Signal suffix the neighbouring types
            // use. That is the type the settings aggregator and any firing code must reference.
            Container.DeclareSignal<SettingsScreenClosed>().RequireSubscriber();

            //Jumbotron
            Container.DeclareSignal<JumbotronTriggerSignal>().RequireSubscriber();
            Container.DeclareSignal<JumbotronShowSignal>().RequireSubscriber();
            Container.DeclareSignal<JumbotronSwipeSignal>().RequireSubscriber();
            Container.DeclareSignal<JumbotronClosedSignal>().RequireSubscriber();
            Container.DeclareSignal<JumbotronButtonClickedSignal>().RequireSubscriber();

            //Announcements
            Container.DeclareSignal<AnnouncementConfigFailSignal>().RequireSubscriber();

            //Purchase command
            Container.DeclareSignal<PurchaseCommandBeginSignal>().RequireSubscriber();
            // Purchase command signals are declared separately from the shop and pending purchase
            // groups. They are required-subscriber too.
            Container.DeclareSignal<PurchaseCommandCompleteSignal>().RequireSubscriber();
            Container.DeclareSignal<PurchaseCommandFailSignal>().RequireSubscriber();
            Container.DeclareSignal<PurchaseCommandCancelledSignal>().RequireSubscriber();

            //Task
            Container.DeclareSignal<TaskStartedSignal>().RequireSubscriber();
            Container.DeclareSignal<TaskCompletedSignal>().RequireSubscriber();

            //Winners rush
            Container.DeclareSignal<WinnersRushTriggeredSignal>().RequireSubscriber();
            // Winners rush signals make up the largest required-subscriber group, covering
            // display, screen changes, reward and close.
            Container.DeclareSignal<WinnersRushDisplayedSignal>().RequireSubscriber();
            Container.DeclareSignal<WinnersRushFinishedSignal>().RequireSubscriber();
            Container.DeclareSignal<WinnersRushRewardedSignal>().RequireSubscriber();
            Container.DeclareSignal<WinnersRushScreenChangedSignal>().RequireSubscriber();
            Container.DeclareSignal<WinnersRushScreenShownSignal>().RequireSubscriber();
            Container.DeclareSignal<WinnersRushClosedSignal>().RequireSubscriber();

            //Jenkins
            Container.DeclareSignal<PurchaseSetupFailedSignal>().OptionalSubscriber();
            // From here on signals use OptionalSubscriber, so firing them with no listener is not
            // an error. This applies to the debug SUCCESS and FAIL signals and the group declared
            // with them.
            Container.DeclareSignal<DebugSuccessAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<DebugFailAnalyticSignal>().OptionalSubscriber();

            //MM
            Container.DeclareSignal<MMTriggerSignal>().OptionalSubscriber();
            // The MM signals are optional even though MillionaireMachineAnalyticsAggregator is
            // bound above.
            Container.DeclareSignal<MMEnterSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMConfigSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMDropRequestedSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMCollectedSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMCloseSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMPurchaseBeginSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMPurchaseSuccessSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMPurchaseFailSignal>().OptionalSubscriber();
            Container.DeclareSignal<MMPurchaseCancelledSignal>().OptionalSubscriber();

            // Gifting analytic events
            Container.DeclareSignal<GiftClaimedSignal>().OptionalSubscriber();
            // Gifting signals are optional, like the ads signals that follow.
            Container.DeclareSignal<GiftClaimFailedSignal>().OptionalSubscriber();

            // Ads analytic events
            Container.DeclareSignal<AdsAvailableAnalyticSignal>().OptionalSubscriber();
            // All eight ads signals are optional, so ad code can fire them whatever subscribers
            // are bound.
            Container.DeclareSignal<AdsOpenAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsEnabledSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsCloseAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsFailedAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsRewardAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsTriggerAnalyticSignal>().OptionalSubscriber();
            Container.DeclareSignal<AdsShowAnalyticSignal>().OptionalSubscriber();
        }
    }
}
