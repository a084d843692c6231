/*
 * Fetches the daily bonus and its config through a Seam bonus client and keeps the latest results
 * as models for the presenter and the show task. Both fetches are asynchronous. On success a fetch
 * replaces its model and invokes the optional callback. On failure it logs the response JSON,
 * records a handled exception, installs an empty default model and invokes the optional error
 * callback. A successful bonus fetch also schedules a local notification for the next bonus time,
 * and CollectDailyBonus raises OnDailyBonusCollected before clearing Ready.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Networking;
using Raltero.Modules.Messaging.LocalNotifications;
using Seam.SDK;
using Seam.SDK.bonus;
using Seam.SDK.bonus.Model;
using Seam.SDK.bonus.Path;
using Seam.SDK.bonus.Result;
using Seam.SDK.Core;

namespace Raltero.Modules.DailyBonus
{
    public class DailyBonusService : Feature, IDailyBonusService
    {
        public IDailyBonusDataModel DailyBonus { get; private set; }
        public IDailyBonusConfigModel DailyBonusConfig { get; private set; }

        /// <summary>
        /// Raised by CollectDailyBonus; ShowDailyBonusTask subscribes to it so that it finishes
        /// once the player collects.
        /// </summary>
        public event Action OnDailyBonusCollected;

        private readonly string _notificationTitle;
        private readonly string _notificationMessage;
        
        private SeamBonus _seamBonusProxy;
        private IAuthenticationService _authenticationService;
        private ILocalNotificationService _localNotificationService;

        /// <summary>
        /// isActiveKey is stored in the Feature base's IsActiveKey; the title and message are kept
        /// for every reminder this service schedules.
        /// </summary>
        public DailyBonusService(string isActiveKey, string notificationTitle, string notificationMessage, IAuthenticationService authenticationService, ILocalNotificationService localNotificationService, SeamEnvironment environment, SeamOptions options)
        {
            IsActiveKey = isActiveKey;
            _notificationTitle = notificationTitle;
            _notificationMessage = notificationMessage;
            _authenticationService = authenticationService;
            _localNotificationService = localNotificationService;
            
            // The client is built once per service from the environment's region, stage, endpoint
            // and app and user credentials.
            _seamBonusProxy = SeamBonusClient.Builder().Build(
                region: environment.region, 
                stage: environment.stage,
                endPoint: environment.endPoint,
                appId: environment.appId, 
                appSecret: environment.appSecret, 
                userSecret: environment.userSecret,
                options: options);
        }

        /// <summary>
        /// The event fires while Ready is still true, so its handlers see the bonus as it was
        /// before collection.
        /// </summary>
        public void CollectDailyBonus()
        {
            OnDailyBonusCollected?.Invoke();
            DailyBonus.SetNotReady();
        }

        public void FetchDailyBonus(Action callback = null, Action errorCallback = null)
        {
            var path = new PostSimpleBonusPathObject{@type = "dailyBonus"};

            // This request carries the current session's token, so a session must exist before
            // fetching.
            _seamBonusProxy.postSimpleBonus(path, _authenticationService.CurrentSession.SessionToken, delegate(PostSimpleBonusResult result)
            {
                result.ProcessResult(
                    delegate
                    {
                        RalteroLog.LogDebug("DailyBonusService::FetchDailyBonus - DailyBonus fetched successfully.");
                        var bonusData = result.BonusV1SimpleBonus;

                        // Missing amounts fall back to 0, but a missing streak becomes 1, so the
                        // view still selects the first day item (index 0).
                        var ready = bonusData.ready;
                        var bonusWon = bonusData.bonusWon ?? default;
                        var awardedBonus = bonusData.awardedBonus ?? default;
                        var streak = bonusData.streak ?? 1;

                        DailyBonus = new DailyBonusDataModel(ready, bonusWon, awardedBonus, streak);
                        
                        // The reminder is queued after the model is stored and before the
                        // callback, whether or not the bonus is ready.
                        SubmitDailyLocalNotification(bonusData.nextTime);
                        callback?.Invoke();
                    },
                    delegate
                    {
                        RalteroLog.LogError("DailyBonusService", "FetchDailyBonus", "Daily Bonus fetch failed. Check response - {0}", result.SeamResponse.Json);
                        RalteroLog.LogHandledException(new DailyBonusFetchException(result.SeamResponse.Json));
                        // The default model has Ready false and all amounts 0, so later readers
                        // see no claimable bonus rather than a stale one.
                        DailyBonus = new DailyBonusDataModel();
                        errorCallback?.Invoke();
                    });
            });
        }
        
        public void GetDailyBonusConfig(Action callback = null, Action errorCallback = null)
        {
            var path = new GetBonusConfigByKeyPathObject{ key = "dailyBonus" };

            // The config request is sent without a session token, unlike the bonus fetch.
            _seamBonusProxy.getBonusConfigByKey(path, delegate(GetBonusConfigByKeyResult result)
            {
                result.ProcessResult(
                    delegate
                    {
                        RalteroLog.LogDebug("DailyBonusService::GetDailyBonusConfig - DailyBonus config gotten successfully.");
                        // The multipliers are kept in server order; the view writes entry i to
                        // streak label group i.
                        DailyBonusConfig = new DailyBonusConfigModel(result.BonusV1BonusConfig.value.streakMultipliers);
                        callback?.Invoke();
                    },
                    delegate
                    {
                        RalteroLog.LogError("DailyBonusService", "GetDailyBonusConfig", "Daily Bonus get config failed. Check response - {0}", result.SeamResponse.Json);
                        RalteroLog.LogHandledException(new DailyBonusConfigFetchException(result.SeamResponse.Json));
                        DailyBonusConfig = new DailyBonusConfigModel();
                        errorCallback?.Invoke();
                    });
            });
        }

        /// <summary>
        /// Installs a fixed three-multiplier config and a ready day-1 bonus with nothing awarded,
        /// without contacting the server.
        /// </summary>
        public void TestDailyBonus(int bonusWon)
        {
            DailyBonusConfig = new DailyBonusConfigModel(new List<double> {1, 2, 3});
            DailyBonus = new DailyBonusDataModel(true, bonusWon, 0, 1);
        }

        private void SubmitDailyLocalNotification(DateTime fireDate)
        {
            // The fire date is converted to UTC before it is handed to the notification service on
            // its daily bonus channel.
            var localNotificationData = new LocalNotificationData(_notificationTitle, _notificationMessage, fireDate.ToUniversalTime(), _localNotificationService.DailyBonusChannel);
            _localNotificationService.SubmitNotification(localNotificationData);
        }
    }
}
