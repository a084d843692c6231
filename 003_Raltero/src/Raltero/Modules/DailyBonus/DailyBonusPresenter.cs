/*
 * Connects the daily bonus popup view to the bonus service and the rest of the game. When the view
 * registers, it reads the already fetched bonus and config, fills in the streak multipliers and
 * the day-five art, and starts the wheel. On the player's first daily bonus the wheel waits for
 * the callback of the host FTUE notification. Of the view's two later events, BonusShown
 * unsubscribes both handlers, marks the bonus collected, credits the awarded tokens, may spawn a
 * medallion and fires reward analytics. A crash-analytics user flow spans registration to Dispose.
 */
using Frame.AssetLoading;
using Frame.EditorTools;
using Raltero.Modules.Analytics;
using Raltero.Modules.MillionaireMachine;
using Frame.Balance;
using Frame.Logger;
using Frame.Logger.CrashAnalytics;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Messaging;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.DailyBonus
{
    public class DailyBonusPresenter : Presenter<DailyBonusView>
    {
        /// <summary>
        /// Streak day from which the medallion reward applies and at which the displayed streak is
        /// capped.
        /// </summary>
        private const int FinalStreakDay = 5;

        private readonly IDailyBonusService _dailyBonusService;
        private readonly IBalanceModel _balanceModel;
        private readonly IMillionaireMachineService _millionaireMachineService;
        private readonly IAssetLoadingService _assetLoadingService;
        private readonly IBalanceService _balanceService;
        private readonly IHostNotificationsService _notificationsService;
        private readonly IGrandUser _user;
        private readonly SignalBus _bus;
        private readonly IMessagingService _messagingService;

        private const string HostKeyFirstDailySpin = "dailybonus_firstspin";

        public DailyBonusPresenter(IDailyBonusService dailyBonusService,
			IBalanceModel balanceModel, IMillionaireMachineService millionaireMachineService, IHostNotificationsService hostNotificationsService, IAssetLoadingService assetLoadingService, IGrandUser user, IBalanceService balanceService,
			SignalBus bus, IMessagingService messagingService)
        {
            _dailyBonusService = dailyBonusService;
            _balanceModel = balanceModel;
            _millionaireMachineService = millionaireMachineService;
            _assetLoadingService = assetLoadingService;
            _balanceService = balanceService;
            _notificationsService = hostNotificationsService;
            _user = user;
            _bus = bus;
            _messagingService = messagingService;
        }

        public override void RegisterView(DailyBonusView view)
        {
            RalteroLog.BeginUserFlow(DailyBonusCrashAnalyticsFlow.DailyBonus);
            
            base.RegisterView(view);
            
            view.BonusShown += OnBonusShown;
            view.QuickClaimClicked += OnQuickClaimed;

            var bonusDataModel = _dailyBonusService.DailyBonus;
            var configModel = _dailyBonusService.DailyBonusConfig;
            view.SetLastDay(_millionaireMachineService.MachineIsUnlocked);
            
            // DailyBonusConfig can be null or hold a null list after a failed config fetch, so
            // both are checked before the streak labels are touched.
            if (configModel?.DailyMultipliers != null)
            {
                view.UpdateStreakValues(configModel.DailyMultipliers);
            }

            // Only the displayed day is capped, e.g. a streak of 7 is shown as day 5; OnBonusShown
            // still compares the raw streak.
            var streak = Mathf.Min(bonusDataModel.Streak, FinalStreakDay);
            // The FTUE is marked complete right after the notification is queued, so later
            // openings start the wheel at once; the first time, SetBonus waits for the
            // notification's callback.
            if (_user.IsFTUEComplete("dailyBonus"))
            {
                view.SetBonus(bonusDataModel.BonusWon, bonusDataModel.AwardedBonus, streak);
            }
            else
            {
                _notificationsService.ShowNotification(HostKeyFirstDailySpin,
                    HostNotificationType.FTUE,
                    "dailyBonus",
                    delegate { view.SetBonus(bonusDataModel.BonusWon, bonusDataModel.AwardedBonus, streak); });
                _user.CompleteFTUE("dailyBonus");
            }
            
            _bus.Fire(new DailyBonusDisplayedSignal());
        }

        private void OnQuickClaimed()
        { 
            // This handler only reports the tap to analytics; crediting is left to OnBonusShown
            // once the view shows the final amount.
            _bus.Fire(new DailyBonusTapCollectSignal
            {
                TokensBaseAmount = _dailyBonusService.DailyBonus.BonusWon,
                Multiplier = _dailyBonusService.DailyBonus.Streak,
            });
        }

        private void OnBonusShown()
        {
            // Both handlers are removed first, so no quick-claim signal can follow the granted
            // reward.
            view.QuickClaimClicked -= OnQuickClaimed;
            view.BonusShown -= OnBonusShown;
            // Raises the service's collected event, which lets ShowDailyBonusTask complete, and
            // clears Ready.
            _dailyBonusService.CollectDailyBonus();
            view.TriggerTokensFx();
            // Credits AwardedBonus, not the base BonusWon, as the "token" currency.
            _balanceModel.AdjustBalance(_dailyBonusService.DailyBonus.AwardedBonus, "token");
            // Any streak of 5 or more with the machine unlocked spawns the medallion prefab; the
            // second callback moves the instance to the view's spawn transform.
            if (_millionaireMachineService.MachineIsUnlocked && _dailyBonusService.DailyBonus.Streak >= FinalStreakDay)
            {
                _assetLoadingService.InstantiatePrefab(view.AutomaticMedallionPrefab,
                    delegate(GameObject obj) { return; },
                    delegate(GameObject obj) { obj.transform.position = view.MedallionSpawnPosition.position; });
            }

            // Multiplier carries the raw streak day, the same value the quick-claim signal sends.
            _bus.Fire(new DailyBonusRewardSignal
            {
                TokensGained = _dailyBonusService.DailyBonus.AwardedBonus, MedallionsGained = 0,
                TokensBaseAmount = _dailyBonusService.DailyBonus.BonusWon,
                Multiplier = _dailyBonusService.DailyBonus.Streak,
            });
            
            _messagingService.TriggerInappEvent("Bonus.DailyBonus.Claimed");
        }
        
        /// <summary>
        /// Only ends the crash-analytics flow; the view's event handlers are removed in
        /// OnBonusShown.
        /// </summary>
        public override void Dispose()
        {
            RalteroLog.EndUserFlow(DailyBonusCrashAnalyticsFlow.DailyBonus);
        }
    }
}
