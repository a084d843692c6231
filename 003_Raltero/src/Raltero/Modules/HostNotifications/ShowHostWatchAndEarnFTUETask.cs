/*
 * Orchestration task for the watch-and-earn tutorial. It runs only if the "watchAndEarn" FTUE is
 * incomplete, the watchAndEarn.isEnabled flag is true, and both ads and reward videos are enabled;
 * otherwise it completes at once. A coroutine on CoroutineProxy moves the dashboard animator to
 * the bonus theater, then shows a host notification. Closing the notification marks the FTUE
 * complete, sends the dashboard back to idle and completes the task.
 */
using System.Collections;
using Frame.FeatureConfig;
using Frame.Orchestration;
using Frame.Utils;
using Raltero.Modules.Ads;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using UnityEngine;
using Zenject;

namespace RALTERO.Modules.HostNotifications
{
    public class ShowHostWatchAndEarnFTUETask : TimedAbstractTask
    {

        [Inject] private IHostNotificationsService _notificationsService;
        [Inject] private IGrandUser _user;
        [Inject] private IFeatureConfigModel _featureConfig;
        [Inject] private CoroutineProxy _coroutineProxy;
        [Inject] private IAdsService _adsService;
        
        private DashboardStateControl _dashboardControl;
        private Animator _dashboardAnimator;

        private const string bonusTheaterFTUE = "bonus_theater_available";
        private const string featureKey = "watchAndEarn.isEnabled";
        private const string bonusTheaterTrigger = "GoToBonusTheater";
        private const string returnFromBonusTheaterTrigger = "GoToIdle";
        
        public override void Execute()
        {
            base.Execute();
            
            bool isWatchAndEarnEnabled = false;
            _featureConfig.TryGetConfigValueAsBool(featureKey, out isWatchAndEarnEnabled);

            // All four conditions must hold; if any one fails, the task skips straight to
            // Complete.
            if (!_user.IsFTUEComplete("watchAndEarn") && isWatchAndEarnEnabled && _adsService.AdsDataModel.AdsEnabled
                && _adsService.AdsDataModel.RewardVideoEnabled)
            {
                _coroutineProxy.StartCoroutine(StartFTUE());
            }
            else
            {
                Complete();
            }
        }

        private IEnumerator StartFTUE()
        {
            // Expects a DashboardStateControl with an Animator in the scene. Both are looked up
            // before the first wait and reused in the close callback.
            _dashboardControl = Object.FindObjectOfType<DashboardStateControl>();
            _dashboardAnimator = _dashboardControl.GetComponent<Animator>();

            // Each of the two half-second waits spaces out the steps, so the notification appears
            // one second after the coroutine starts.
            yield return new WaitForSeconds(0.5f);
            
            _dashboardAnimator.SetTrigger(bonusTheaterTrigger);
            
            yield return new WaitForSeconds(0.5f);
            
            _notificationsService.ShowNotification(bonusTheaterFTUE, HostNotificationType.FTUE, "watchAndEarn", () =>
            {
                _user.CompleteFTUE("watchAndEarn");
                _dashboardAnimator.SetTrigger(returnFromBonusTheaterTrigger);
                Complete();
            },true,true);
            
        }

    }
}
