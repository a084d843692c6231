/*
 * Shows one-time host notifications when the default progression levels up or reaches max level.
 * Zenject calls Init, which stores the dependencies and the two notification keys and subscribes
 * to both progression events. Each handler ignores other progressions and unsubscribes itself
 * after the first default-progression event. Closing the notification marks the matching FTUE step
 * complete on the user.
 */
using Frame.Progressions;
using Raltero.Modules.GrandUsers;
using Zenject;

namespace Raltero.Modules.HostNotifications
{
    public class HostNotificationLevelUp
    {
        private IProgressionsModel _progressionsModel;
        private IGrandUser _grandUser;
        private IHostNotificationsService _notificationsService;
        private ProgressionsConfig _progressionsConfig;
        
        private string _levelUpKey;
        private string _maxLevelKey;

        [Inject]
        private void Init(IProgressionsModel progressionsModel, 
            IGrandUser grandUser, IHostNotificationsService notificationsService,
            ProgressionsConfig progressionsConfig,
            string levelUpKey, 
            string maxLevelKey)
        {
            _progressionsModel = progressionsModel;
            _progressionsConfig = progressionsConfig;
            _grandUser = grandUser;
            _notificationsService = notificationsService;
            _levelUpKey = levelUpKey;
            _maxLevelKey = maxLevelKey;
            // These subscriptions are the only wiring. Without them, neither handler ever runs.
            _progressionsModel.ProgressionLevelUp += OnProgressionLevelUp;
            _progressionsModel.MaxLevelReached += OnMaxLevelReached;
        }

        private void OnProgressionLevelUp(string progressionID, System.Collections.Generic.List<Frame.Rewards.RewardModel> rewards)
        {
            if (_progressionsConfig.DefaultId != progressionID)
            {
                return;
            }
            // Unsubscribes before the FTUE check, so a later level-up never shows this
            // notification, even if the step was not finished.
            _progressionsModel.ProgressionLevelUp -= OnProgressionLevelUp;
            // When the "leveledUp" step is already complete, nothing is shown. The handler is
            // still detached.
            if (!_grandUser.IsFTUEComplete("leveledUp"))
            {
                _notificationsService.ShowNotification(_levelUpKey, HostNotificationType.FTUE, ftueId: "leveledUp", onCloseCallback: () =>
                {
                    _grandUser.CompleteFTUE("leveledUp");
                });
            }
        }
        
        private void OnMaxLevelReached(string progressionID)
        {
            if (_progressionsConfig.DefaultId != progressionID)
            {
                return;
            }
            // Unlike the level-up handler, this one does not check IsFTUEComplete first. It always
            // shows the "maxLevel" notification once and blocks touches while it is open.
            _progressionsModel.MaxLevelReached -= OnMaxLevelReached;
            
            _notificationsService.ShowNotification(
                _maxLevelKey,
                HostNotificationType.FTUE,
                ftueId: "maxLevel",
                blockTouches: true, onCloseCallback: () =>
                {
                    _grandUser.CompleteFTUE("maxLevel");
                });
        }
    }    
}
