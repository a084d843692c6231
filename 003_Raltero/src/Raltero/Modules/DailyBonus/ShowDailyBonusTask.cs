/*
 * Orchestration task that shows the daily bonus popup when the feature is active and the bonus is
 * ready. It shows a spinner, then fetches the config and then the bonus in sequence, and either
 * failure goes to ShowErrorPopup. When the bonus is not ready, it records that in the session and
 * completes. Otherwise it opens the modal popup, fires the triggered signal and completes only
 * when the service reports that the bonus was collected.
 */
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.GrandUsers;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.DailyBonus
{
    public partial class ShowDailyBonusTask : TimedAbstractTask
    {
        [Inject] private IDailyBonusService _dailyBonusService;
        [Inject] private IPopupService _popupService;
        [Inject] private IScreenManager _screenManager;
        [Inject] private SignalBus _bus;
        [Inject] private IGrandUser _user;

        private const string DailyBonusReadySessionKey = "DailyBonusWasReady"; 

        public override void Execute()
        {
            base.Execute();
            if (!_dailyBonusService.IsActive)
            {
                Complete();
                return;
            }
            _screenManager.ShowSpinner("PLEASE WAIT...");
            
            _dailyBonusService.GetDailyBonusConfig(FetchDailyBonus, ShowErrorPopup);
        }

        private void FetchDailyBonus()
        {
            _dailyBonusService.FetchDailyBonus(OnDailyBonusReady, ShowErrorPopup);
        }

        private void OnDailyBonusReady()
        {
            _screenManager.HideSpinner();
            // The session value is stored before the Ready check, so both the ready and the
            // not-ready outcomes are recorded.
            _user.SetSessionValue(DailyBonusReadySessionKey, _dailyBonusService.DailyBonus.Ready);
            if (!_dailyBonusService.DailyBonus.Ready)
            {
                Complete();
                return;
            }
            // CompleteTask unsubscribes itself, so each run completes only once.
            _dailyBonusService.OnDailyBonusCollected += CompleteTask;
            _popupService.ShowModalScreen("DailyBonus_popup");
            _bus.Fire(new DailyBonusTriggeredSignal
            {
                LoginStreak = _dailyBonusService.DailyBonus.Streak
            });
        }
        
        private void CompleteTask()
        {
            _dailyBonusService.OnDailyBonusCollected -= CompleteTask;
            Complete();
        }
    }
}
