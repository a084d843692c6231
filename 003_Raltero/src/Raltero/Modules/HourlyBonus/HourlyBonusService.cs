/*
 * Fetches and claims the hourly free-chips bonus through the Seam bonus client. Each server
 * response is copied into the shared IHourlyBonusDataModel. A timer then sets Ready and raises
 * OnTimeExpired at the next bonus time, and a local notification is scheduled for that time. The
 * model's DataSet flag acts as a cache: GetBonusStatus skips the request when it is set, unless
 * forced, and a failed fetch or a logout clears it. The constructor subscribes to app focus and
 * logout, and focus changes stop or restart the timer from the stored times.
 */
using System;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Raltero.Modules.Messaging.LocalNotifications;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.bonus;
using Model = Seam.SDK.bonus.Model;
using Path = Seam.SDK.bonus.Path;
using UniRx;
using UnityEngine;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusService : IHourlyBonusService
    {
        public event Action OnTimeExpired;

        private readonly string _notificationTitle;
        private readonly string _notificationMessage;
        
        private IAuthenticationService _authenticationService;
        private ILocalNotificationService _localNotificationService;
        private IHourlyBonusDataModel _hourlyBonusDataModel;
        private SeamBonus _seamBonusProxy;
        /// <summary>
        /// Holds at most one pending timer. Every path that starts or stops a timer disposes the
        /// previous one first, so OnReady fires once per scheduled time.
        /// </summary>
        private IDisposable _timer;
        
        public HourlyBonusService(string notificationTitle,
            string notificationMessage,
            IAuthenticationService authenticationService,
            ILocalNotificationService localNotificationService,
            IHourlyBonusDataModel hourlyBonusDataModel,
            IUserService userService,
            SeamEnvironment environment,
            SeamOptions options)
        {
            _notificationTitle = notificationTitle;
            _notificationMessage = notificationMessage;
            // The client is built once from the environment values and reused for every request.
            _seamBonusProxy = SeamBonusClient.Builder().Build(environment.region, environment.stage, environment.endPoint,
                environment.appId, environment.appSecret, environment.userSecret, options);
            _authenticationService = authenticationService;
            _localNotificationService = localNotificationService;
            _hourlyBonusDataModel = hourlyBonusDataModel;
            Observable.EveryApplicationFocus().Subscribe(OnAppFocus);
            userService.LogoutFinished += OnUserLogout;
        }
        
        /// <summary>
        /// When the data is already loaded and forceGet is false, the callback runs at once with no
        /// request. Otherwise exactly one of callback or onError runs after the server answers.
        /// </summary>
        public void GetBonusStatus(bool forceGet = false, Action callback = null, Action onError = null)
        {
            if (!forceGet && _hourlyBonusDataModel.DataSet)
            {
                callback?.Invoke();
                return;
            }
            var pathRequest = new Path.GetSimpleBonusStatusPathObject()
            {
                type = "freeChipsBonus",
            };
            // Needs a current session, because its token is read to make the request.
            _seamBonusProxy.getSimpleBonusStatus(pathRequest, _authenticationService.CurrentSession.SessionToken, 
                (result) =>
                {
                    SEAMTools.ProcessResult(result,
                        () =>
                        {
                            var bonusV1SimpleBonus = result.BonusV1SimpleBonus;
                            RalteroLog.LeaveBreadcrumbTrail("Hourly Bonus Status Fetched Successfully");
                            MapHourlyCheckResponseModel(bonusV1SimpleBonus);
                            // Set only after the model and timer are updated, so a caller reading
                            // DataSet sees complete data.
                            _hourlyBonusDataModel.DataSet = true;
                            callback?.Invoke();
                        }, 
                        () =>
                        {
                            Debug.LogError($"@HourlyBonusService - GetBonusStatus failed :: - code: {result.SeamError?.code} - response: {result.SeamError?.message}");
                            RalteroLog.LogHandledException(new HourlyBonusGetStatusException());
                            // Clearing DataSet means the next non-forced call retries the request
                            // instead of trusting stale values.
                            _hourlyBonusDataModel.DataSet = false;
                            onError?.Invoke();
                        });
                });
        }
        
        /// <summary>
        /// Always calls the server and does not look at DataSet. On success the model and timer are
        /// refreshed just as in GetBonusStatus.
        /// </summary>
        public void ClaimBonus(Action callback, Action errorCallback)
        {
            var pathObject = new Path.PostSimpleBonusPathObject()
            {
                type = "freeChipsBonus"
            };
            _seamBonusProxy.postSimpleBonus(pathObject, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result,
                    () =>
                    {
                        var bonusV1SimpleBonus = result.BonusV1SimpleBonus;

                        RalteroLog.LogDebug($"Hourly Bonus Claim Response :: -  response: {result.getResponseJson}");
                        
                        RalteroLog.LeaveBreadcrumbTrail("Hourly Bonus Status Fetched Successfully");
                        MapHourlyCheckResponseModel(bonusV1SimpleBonus);
                        // A notification for NextBonusTime is submitted here whatever Ready is.
                        // MapHourlyCheckResponseModel also submits one when the response says not
                        // ready.
                        SubmitHourlyLocalNotification(_hourlyBonusDataModel.NextBonusTime);
                        callback?.Invoke();
                    }, 
                    () =>
                    {
                        RalteroLog.LogError($"@HourlyBonusService::ClaimBonus failed :: - code: {result.SeamError?.code} - response: {result.SeamError?.message}");
                        RalteroLog.LogHandledException(new HourlyBonusClaimException());
                        errorCallback?.Invoke();
                    });
            });
        }
        
        /// <summary>
        /// Nullable numbers missing from the response are stored as -1. The timer delay is the
        /// server's nextTime minus currentTime, added to the local clock. Example: current 12:00
        /// and next 12:45 means the timer fires 45 minutes from now.
        /// </summary>
        private void MapHourlyCheckResponseModel(Model.BonusV1SimpleBonus sourceModel)
        {
            _hourlyBonusDataModel.CurrentTime = sourceModel.currentTime;
            _hourlyBonusDataModel.NextBonusTime = sourceModel.nextTime;
            _hourlyBonusDataModel.AwardedBonus = sourceModel.awardedBonus ?? -1;
            _hourlyBonusDataModel.BonusWon = sourceModel.bonusWon ?? -1;
            _hourlyBonusDataModel.StreakMultiplier = sourceModel.streakMultiplier ?? -1;
            _hourlyBonusDataModel.Ready = sourceModel.ready;

            var timeDifference = sourceModel.nextTime.Subtract(sourceModel.currentTime);
            _timer?.Dispose();
            // The timer runs on the thread pool. ObserveOnMainThread brings OnReady back to the
            // Unity main thread, where it changes the model and raises the event.
            _timer = Observable.Timer(DateTimeOffset.Now.Add(timeDifference), Scheduler.ThreadPool).ObserveOnMainThread().Subscribe(OnReady);

            if (!_hourlyBonusDataModel.Ready)
            {
                SubmitHourlyLocalNotification(_hourlyBonusDataModel.NextBonusTime);
            }
        }
        
        /// <summary>
        /// The tick value is ignored. The timer is disposed, Ready is set, and listeners are told
        /// the wait is over.
        /// </summary>
        private void OnReady(long timeSpan)
        {
            _timer?.Dispose();
            _hourlyBonusDataModel.Ready = true;
            OnTimeExpired?.Invoke();
        }
        
        /// <summary>
        /// Any focus change cancels the timer. A new timer is started only when focus returns, data
        /// is loaded and the session is valid. Its delay is NextBonusTime minus the stored
        /// CurrentTime from the last response, measured from now. When that gap is zero or
        /// negative, OnReady runs at once.
        /// </summary>
        private void OnAppFocus(bool hasFocus)
        {
            _timer?.Dispose();
            
            if (hasFocus && _hourlyBonusDataModel.DataSet && _authenticationService.HasValidSession())
            {
                if (_hourlyBonusDataModel.NextBonusTime <= _hourlyBonusDataModel.CurrentTime)
                {
                    OnReady(0);
                }
                else
                {
                    _timer = Observable.Timer(DateTimeOffset.Now.Add(_hourlyBonusDataModel.NextBonusTime - _hourlyBonusDataModel.CurrentTime), Scheduler.ThreadPool).ObserveOnMainThread().Subscribe(OnReady);
                }
            }
        }

        /// <summary>
        /// Clears the cache so the next GetBonusStatus fetches fresh data, and stops any timer
        /// still pending.
        /// </summary>
        private void OnUserLogout()
        {
            _timer?.Dispose();
            _hourlyBonusDataModel.DataSet = false;
        }
        
        private void SubmitHourlyLocalNotification(DateTime fireDate)
        {
            // The fire date is converted to UTC and sent on the hourly bonus channel with the
            // configured title and message.
            var freeChipsMessage = new LocalNotificationData(_notificationTitle, _notificationMessage,
                fireDate.ToUniversalTime(), _localNotificationService.HourlyBonusChannel);
            _localNotificationService.SubmitNotification(freeChipsMessage);
        }
    }
}
