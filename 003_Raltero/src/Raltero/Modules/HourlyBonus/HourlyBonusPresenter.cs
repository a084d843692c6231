/*
 * Drives the hourly bonus view. On registration it reads the shared data model and shows a ready
 * state, a countdown or an unavailable state. A collect tap fires an analytics signal and opens a
 * crash-analytics flow. After the view's effect delay, it either claims through the service or
 * shows an unavailable notification. A successful claim credits the awarded tokens, fires a
 * rewarded signal and shows a collect notification. _statusFetchResponse and _isBonusAvailable are
 * shared by these callbacks and by the service's timer-expiry event, which switches the view to
 * ready unless the status is FAILURE.
 */
using Frame.Balance;
using Frame.Logger;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Messaging;
using Zenject;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusPresenter : Presenter<HourlyBonusView>
    {
        /// <summary>
        /// Only FAILURE blocks the timer-expiry handler, and only SUCCESS lets a not-ready tap show
        /// the unavailable notification.
        /// </summary>
        private enum Response { SUCCESS, FAILURE, PENDING }
        private Response _statusFetchResponse;

        private IPopupService _popupService;
        private IHostNotificationsService _notificationsService;
        private IHourlyBonusService _hourlyBonusService;
        private IHourlyBonusDataModel _dataModel;
        private IBalanceModel _balanceModel;
        private IMessagingService _messagingService;
        private SignalBus _signalBus;

        /// <summary>
        /// True only when the model says Ready or the countdown has expired; a returning claim
        /// callback clears it.
        /// </summary>
        private bool _isBonusAvailable;
        private bool _wasCollectTriggerSet;

        /// <summary>
        /// Keys passed to the host notification service for the not-ready and the collected
        /// notifications.
        /// </summary>
        private const string HostKeyTokensUnavailable = "hourlybonus_unavailable";
        private const string HostKeyTokensCollect = "hourlybonus_collect";

        [Inject]
        private void Init(IPopupService popupService,
            IHostNotificationsService hostNotificationsService,
            IHourlyBonusService hourlyBonusService,
            IHourlyBonusDataModel dataModel,
            IBalanceModel balanceModel,
            IMessagingService messagingService,
            SignalBus signalBus)
        {
            _hourlyBonusService = hourlyBonusService;
            _dataModel = dataModel;

            _popupService = popupService;
            _notificationsService = hostNotificationsService;
            _balanceModel = balanceModel;

            _messagingService = messagingService;

            _signalBus = signalBus;
        }

        public override void RegisterView(HourlyBonusView view)
        {
            base.RegisterView(view);

            // An inactive feature leaves the view unavailable without subscribing to clicks or
            // timer expiry. Removing never-added handlers in Dispose is a no-op.
            if (!view.IsFeatureActive())
            {
                OnStatusResponseFailed();
                return;
            }

            view.CollectButtonClicked += OnCollectButtonClicked;
            _hourlyBonusService.OnTimeExpired += OnCountDownTimerExpired;

            // Status is reset before the model is read; when the model's DataSet flag is false,
            // the view is shown as unavailable.
            SetPendingStatus();
            if (_dataModel.DataSet)
            {
                OnStatusResponseReceived();
            }
            else
            {
                OnStatusResponseFailed();
            }
        }

        private void SetSuccessStatus()
        {
            _statusFetchResponse = Response.SUCCESS;
        }

        private void SetPendingStatus()
        {
            _statusFetchResponse = Response.PENDING;
        }

        private void SetFailureStatus()
        {
            _statusFetchResponse = Response.FAILURE;
            // Failure is the only status change that also updates the view directly.
            view.SetUnavailable();
        }

        private void OnCollectButtonClicked()
        {
            _signalBus.Fire(new HourlyBonusTriggeredSignal { Trigger = "free_chips_tap" });
            RalteroLog.BeginUserFlow(HourlyBonusCrashAnalytics.HOURLY_BONUS_CLAIM);
            RalteroLog.LeaveBreadcrumbTrail("Hourly Bonus Clicked ready: {0}", args: new object[] { _isBonusAvailable });
            // CheckBonus runs only when the view's delayEffects calls it back.
            view.delayEffects(CheckBonus);
        }

        private void CheckBonus()
        {
            // When not available, the flow is ended rather than failed. The notification appears
            // only with SUCCESS status; with PENDING or FAILURE the tap does nothing further.
            if (_isBonusAvailable)
            {
                _hourlyBonusService.ClaimBonus(OnClaimResponseReceived, OnClaimResponseError);
            }
            else
            {
                RalteroLog.EndUserFlow(HourlyBonusCrashAnalytics.HOURLY_BONUS_CLAIM);
                if (_statusFetchResponse == Response.SUCCESS)
                {
                    double timeLeft = (_dataModel.NextBonusTime - _dataModel.CurrentTime).TotalMinutes;
                    _notificationsService.ShowNotification(HostKeyTokensUnavailable, HostNotificationType.HourlyBonus, null,
                    () => view.closePanel());
                }
            }
        }

        private void OnClaimResponseReceived()
        {
            // Cleared first, so a later tap takes the not-ready path until the status is
            // refreshed.
            _isBonusAvailable = false;
            _signalBus.Fire<HourlyBonusEnteredSignal>();
            // The service returned, but the model is not Ready. The view is refreshed from the
            // model, which shows a countdown, and the user flow is left open.
            if (!_dataModel.Ready)
            {
                OnStatusResponseReceived();
                _popupService.ShowMessageDialog
                ("Bonus chips", "The bonus wasn't ready yet, try again soon!", "OK", () => view.closePanel());
                return;
            }

            RalteroLog.EndUserFlow(HourlyBonusCrashAnalytics.HOURLY_BONUS_CLAIM);
            _dataModel.Ready = false;

            // PENDING lasts only while the reward is applied; the refresh at the end sets SUCCESS
            // again.
            SetPendingStatus();
            view.TriggerTokensFx();

            // Tokens are credited before the signal. The signal reports AwardedBonus as tokens
            // gained, BonusWon as the base amount and StreakMultiplier as the multiplier;
            // medallions are always 0 here.
            _balanceModel.AdjustBalance(_dataModel.AwardedBonus, "token");
            _signalBus.Fire(new HourlyBonusRewardedSignal()
            {
                TokensGained = _dataModel.AwardedBonus,
                MedallionsGained = 0,
                TokensBaseAmount = _dataModel.BonusWon,
                Multiplier = _dataModel.StreakMultiplier
            });

            // The panel closes and the in-app event fires only when the notification runs this
            // callback; the last argument passes the awarded amount.
            _notificationsService.ShowNotification(HostKeyTokensCollect, HostNotificationType.HourlyBonus, null, () => {
                view.closePanel();
                _messagingService.TriggerInappEvent("Bonus.HourlyBonus.Claimed");
            }, true, false, _dataModel.AwardedBonus);
            // Passing claimed true keeps _isBonusAvailable false, so the view shows the countdown
            // to the next bonus.
            OnStatusResponseReceived(true);
        }

        private void OnClaimResponseError()
        {
            // The entered signal fires on both claim outcomes. Here the flow is failed, and
            // FAILURE status stops timer expiry from switching the view to ready.
            _signalBus.Fire<HourlyBonusEnteredSignal>();
            RalteroLog.FailUserFlow(HourlyBonusCrashAnalytics.HOURLY_BONUS_CLAIM);

            _popupService.ShowMessageDialog("Claim Bonus", "Bonus could not be claimed. Please try again later.", "OK", () => view.closePanel());

            SetFailureStatus();


        }

        private void OnStatusResponseReceived(bool claimed = false)
        {
            // Milliseconds left on the model's projected clock; e.g. next bonus at 12:30 and
            // current time 12:00 give 1,800,000, which is cast to long for the timer.
            double timeDifference = (_dataModel.NextBonusTime - _dataModel.CurrentTime).TotalMilliseconds;
            // After a claim, the model's Ready is ignored, so availability stays as the caller
            // left it.
            if (!claimed)
            {
                _isBonusAvailable = _dataModel.Ready;
            }

            SetSuccessStatus();
            if (_isBonusAvailable)
            {
                _signalBus.Fire<HourlyBonusReadySignal>();
                view.SetReady();
            }
            else
            {
                _signalBus.Fire<HourlyBonusStatusSignal>();
                view.SetTimer((long)timeDifference);
            }
        }

        private void OnStatusResponseFailed()
        {
            _isBonusAvailable = false;
            SetFailureStatus();
        }

        private void OnCountDownTimerExpired()
        {
            RalteroLog.LeaveBreadcrumbTrail("OnCountDownTimerExpired");
            // After a failure, expiry is ignored and the view stays unavailable until it is
            // registered again.
            if (_statusFetchResponse == Response.FAILURE)
            {
                return;
            }

            _isBonusAvailable = true;
            view.SetReady();
            _signalBus.Fire<HourlyBonusReadySignal>();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Handlers are removed so the singleton service no longer calls into a disposed
            // presenter.
            view.CollectButtonClicked -= OnCollectButtonClicked;
            _hourlyBonusService.OnTimeExpired -= OnCountDownTimerExpired;
        }
    }
}
