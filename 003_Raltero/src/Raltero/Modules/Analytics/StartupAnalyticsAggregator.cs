/*
 * Reports the startup flow as STARTUP analytics events: app start, asset download, GDPR and terms
 * popups, the login screen and its choices, the login attempt, legal validation, the pre-bootstrap
 * step, startup completion and reaching the lobby. The constructor subscribes one handler per
 * signal, and each handler builds a dictionary from the general aggregator's data, adds its own
 * fields and sends a single AnalyticSignal. LoginBegins is the only handler that stores state. It
 * keeps the autologin and Facebook-upgrade flags here and the login type on the shared general
 * aggregator. Later login, lobby and completion events read the flags back through
 * GetStartupLoginDatapoints.
 */
using Frame.Analytics;
using Frame.Device;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class StartupAnalyticsAggregator
    {
        private SignalBus _bus;
        private GeneralDataAnalyticsAggregator _generalDataAggregator;
        private IAnalyticsService _analyticsService;
        /// <summary>
        /// The native layer is queried only for whether guest mode is enabled, when the login
        /// screen opens.
        /// </summary>
        private INativeInterface _nativeInterface;

        private const string StartupEventGroup = "STARTUP";

        /// <summary>
        /// Event codes for the login attempt and legal validation; the other events pass their
        /// codes inline.
        /// </summary>
        private const string LoginEventCode = "LOGIN";
        private const string LegalEventCode = "LEGAL";

        /// <summary>
        /// Keys for the two login flags, which GetStartupLoginDatapoints writes as 1 or 0.
        /// </summary>
        private const string Autologin = "autologin";
        private const string FbUpgrade = "fb_upgrade";

        /// <summary>
        /// Flags from the latest LoginBegins. Both stay false, reported as 0, until one arrives,
        /// and each new login overwrites them.
        /// </summary>
        private bool _lastWasAutologin;
        private bool _lastWasFbUpgrade;

        public StartupAnalyticsAggregator(SignalBus signalBus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, 
                                            IAnalyticsService analyticsService, INativeInterface nativeInterface)
        {
            _bus = signalBus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;
            _nativeInterface = nativeInterface;

            // Each signal type has exactly one handler, and a signal raised before this object is
            // constructed is not reported.
            _bus.Subscribe<AppStartedSignal>(AppStarted);
            _bus.Subscribe<BundlesDownloadedSignal>(BundlesDownloaded);

            _bus.Subscribe<GDPRPopupOpenedSignal>(GDPRPopupOpened);
            _bus.Subscribe<GDPRConsentAcceptedSignal>(GDPRConsentAccepted);

            _bus.Subscribe<LoginScreenOpenedSignal>(LoginScreenOpened);
            _bus.Subscribe<LoginFacebookSelectedSignal>(LoginFacebookSelected);
            _bus.Subscribe<LoginAppleSelectedSignal>(LoginAppleSelected);
            _bus.Subscribe<LoginGuestSelectedSignal>(LoginGuestSelected);

            _bus.Subscribe<LoginBeginsSignal>(LoginBegins);
            _bus.Subscribe<LoginSuccessSignal>(LoginSuccess);
            _bus.Subscribe<LoginFailedSignal>(LoginFailed);

            _bus.Subscribe<ToSPopupOpenedSignal>(ToSPopupOpened);
            _bus.Subscribe<ToSConsentAcceptedSignal>(ToSConsentAccepted);

            _bus.Subscribe<LegalValidationCompleteSignal>(LegalValidationComplete);

            _bus.Subscribe<StartupCompletesSignal>(StartupCompletes);
            _bus.Subscribe<LobbyScreenShowSignal>(LobbyReached);

            _bus.Subscribe<PrebootStrapBeginSignal>(PrebootStrapBegin);
            _bus.Subscribe<PrebootStrapRetrySignal>(PrebootStrapRetry);
            _bus.Subscribe<PrebootStrapFailSignal>(PrebootStrapFail);
            _bus.Subscribe<PrebootStrapSuccessSignal>(PrebootStrapSuccess);
        }

        private void AppStarted(AppStartedSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            // Real time since app start in milliseconds; for example, 3.4567 s gives
            // RoundToInt(3456.7) = 3457.
            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));
            data.Add("from_where", signal.FromWhere);
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BEGIN", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void BundlesDownloaded(BundlesDownloadedSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            // Unlike the other load_ms values, this one is a duration supplied by the signal
            // rather than the time since app start.
            data.Add("load_ms", signal.DownloadDurationMs);
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "ASSETDOWNLOAD", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void GDPRPopupOpened()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "gdpr");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "SCREEN", "OPEN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void GDPRConsentAccepted()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "gdpr_consent");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginScreenOpened()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "login");
            // Guest availability is sent as an integer flag: 1 when enabled, 0 otherwise.
            data.Add("guest_option", _nativeInterface.GuestModeEnabled ? 1 : 0);

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "SCREEN", "OPEN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginFacebookSelected()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "fb_login");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginAppleSelected()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "apple_login");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginGuestSelected()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "guest_login");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginBegins(LoginBeginsSignal signal)
        {
            // These values are stored before GetStartupLoginDatapoints runs, so the BEGIN event
            // already carries the new flags. LastLoginType is written to the general aggregator,
            // so it is shared with every other user of that object.
            _lastWasAutologin = signal.AutoLogin;
            _generalDataAggregator.LastLoginType = signal.LoginType;
            _lastWasFbUpgrade = signal.FbUpgrade;

            var data = GetStartupLoginDatapoints();

            var analyticSignal = new AnalyticSignal(StartupEventGroup, LoginEventCode, "BEGIN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginSuccess()
        {
            var data = GetStartupLoginDatapoints();
            // This is the time since app start, not the login's own duration, because no start
            // time is stored at BEGIN.
            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));

            var analyticSignal = new AnalyticSignal(StartupEventGroup, LoginEventCode, "SUCCESS", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LoginFailed(LoginFailedSignal signal)
        {
            var data = GetStartupLoginDatapoints();
            data.Add("error", signal.Error);

            var analyticSignal = new AnalyticSignal(StartupEventGroup, LoginEventCode, "FAIL", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ToSPopupOpened()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "tos");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "SCREEN", "OPEN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void ToSConsentAccepted()
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", "tos_consent");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "BUTTON", "CLICK", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LegalValidationComplete(LegalValidationCompleteSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", signal.DocumentIds);

            var analyticSignal = new AnalyticSignal(StartupEventGroup, LegalEventCode, "SUCCESS", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void LobbyReached(LobbyScreenShowSignal signal)
        {
            // Login flags and general data come first, then progression, balance and jackpot data.
            // load_ms and ui_element are added after the merge, so none of those sources may
            // already supply them.
            var data = GetStartupLoginDatapoints();
            var dataLevelInfo       = _generalDataAggregator.GetProgressionDatapoints();
            var dataBalance         = _generalDataAggregator.GetBalanceDatapoints();
            var dataJackpot         = _generalDataAggregator.GetMillionaireMachineJackpotDataPoints();
            data = AnalyticDataUtils.ConcatData(data, dataLevelInfo, dataBalance, dataJackpot);

            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));
            data.Add("ui_element", "lobby");

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "SCREEN", "OPEN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PrebootStrapBegin(PrebootStrapBeginSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            // All four pre-bootstrap events put the user ID under ui_element, and only FAIL adds
            // error_code and error.
            data.Add("ui_element", signal.userId);
            
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "PREBOOTSTRAP", "BEGIN", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PrebootStrapSuccess(PrebootStrapSuccessSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", signal.userId);
            
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "PREBOOTSTRAP", "SUCCESS", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PrebootStrapFail(PrebootStrapFailSignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", signal.userId);
            data.Add("error_code", signal.errorCode);
            data.Add("error", signal.errorMessage);
            
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "PREBOOTSTRAP", "FAIL", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void PrebootStrapRetry(PrebootStrapRetrySignal signal)
        {
            var data = _generalDataAggregator.GetGeneralDatapoints();
            data.Add("ui_element", signal.userId);
            
            var analyticSignal = new AnalyticSignal(StartupEventGroup, "PREBOOTSTRAP", "RETRY", data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        private void StartupCompletes(StartupCompletesSignal signal)
        {
            var data = GetStartupLoginDatapoints();
            var dataBalance = _generalDataAggregator.GetBalanceDatapoints();
            var dataLevelInfo = _generalDataAggregator.GetProgressionDatapoints();
            var dataJackpot = _generalDataAggregator.GetMillionaireMachineJackpotDataPoints();
            // Uses the same sources as LobbyReached, but merges balance before progression.
            // ui_element carries the destination screen from the signal instead of a fixed name.
            data = AnalyticDataUtils.ConcatData(data, dataBalance, dataLevelInfo, dataJackpot);

            data.Add("load_ms", Mathf.RoundToInt(Time.realtimeSinceStartup * 1000));
            data.Add("ui_element", signal.DestinationScreen);

            var analyticSignal = new AnalyticSignal(StartupEventGroup, "COMPLETE", null, data);
            _analyticsService.ProcessAnalyticSignal(analyticSignal);
        }

        /// <summary>
        /// Builds the login context: the two flags as 1 or 0, followed by general data. For
        /// example, after a LoginBegins with AutoLogin true and FbUpgrade false, every call gives
        /// autologin = 1 and fb_upgrade = 0 until the next login.
        /// </summary>
        private Dictionary<string, object> GetStartupLoginDatapoints()
        {
            var data = new Dictionary<string, object>
            {
                {Autologin, _lastWasAutologin ? 1 : 0},
                {FbUpgrade, _lastWasFbUpgrade ? 1 : 0}
            };

            data = AnalyticDataUtils.ConcatData(data, _generalDataAggregator.GetGeneralDatapoints());
            return data;
        }
    }
}
