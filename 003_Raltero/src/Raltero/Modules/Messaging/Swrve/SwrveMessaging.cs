/*
 * Wraps the Swrve SDK for push and in-app messages, and maps an in-app message format onto popup
 * widgets. Setup reads the feature config, starts a startup timeout, wires listeners and starts
 * the SDK. Each resources update restarts a coroutine that polls until campaigns are ready, then
 * raises SetupCompleted, or DelayedCampaignsCompleted if the timeout already fired. Triggered
 * in-app events are counted and filtered by execution rules. They are then queued in _dispatchList
 * and drained one at a time by a single coroutine that waits for the screens to be idle. Close
 * listeners complete the active event, and InvalidateSession tears the SDK down and clears this
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Frame.Utils;
using System.Collections;
using Frame.ScreenManagement;
using Frame.AssetLoading;
using SwrveUnity;
using Raltero.Modules.Analytics;
using UniRx;
using Newtonsoft.Json;
using SwrveUnity.Messaging;
using Debug = UnityEngine.Debug;
using Frame.FeatureConfig;
using Frame.Logger;
using Raltero.Modules.Messaging;
using Raltero.Modules.Messaging.Swrve;
using Raltero.Services.DeepLinks;
using Raltero.Services.Messaging.Swrve;

namespace Raltero.Modules.Messaging.Swrve
{
    public class SwrveMessagingService : Feature, IMessagingService
    {
        public event Action SetupCompleted;
        
        public event Action SetupTimeOut;
        public event Action SessionInvalidated;
        public event Action DelayedCampaignsCompleted;

        /// <summary>
        /// Seconds used when the config has no startup timeout value.
        /// </summary>
        private const int DefaultSetupTimeoutPeriod = 10;

        private CoroutineProxy _coroutineProxy;
        private readonly SignalBus _bus;
        private DiContainer _container;
        private IScreenModel _screenModel;
        private ISubScreenSelector _subScreenSelector;
        private IFeatureConfigModel _featureConfigModel;
        
        /// <summary>
        /// Backing fields that TryGetConfigValueAsBool overwrites each time IsPushActive or
        /// IsIamActive is read.
        /// </summary>
        private bool _isPushActive;
        private bool _isIamActive;
        private string _currentSubScreen;
        /// <summary>
        /// Set by Setup and cleared only once a session is invalidated; while set, Setup just
        /// raises SetupCompleted.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Non-null while the drain coroutine runs, so Dispatch starts at most one.
        /// </summary>
        private Coroutine _dispatcher;
        /// <summary>
        /// Set by a custom button press and cleared by the next deep-link close in
        /// CloseInAppMessageEvent.
        /// </summary>
        private bool _deepLinkClicked;
        /// <summary>
        /// Chooses which event WaitUntilCampaignsAreReady raises.
        /// </summary>
        private bool _timeoutTriggered;
        
        /// <summary>
        /// Per-name count of triggers that passed the feature checks, including those later refused
        /// by execution rules; cleared when the session is invalidated.
        /// </summary>
        private Dictionary<string, int> _inAppEventCount = new Dictionary<string, int>();
        /// <summary>
        /// Pending events; index 0 is dispatched next.
        /// </summary>
        private List<SwrveMessagingEvent> _dispatchList = new List<SwrveMessagingEvent>();

        // Config keys
        private string _swrveConfigurationKey;
        private string _pushEnabledKey;
        private string _inappEnabledKey;
        private string _startupTimeoutKey;

        /// <summary>
        /// Event taken from the queue whose message may be on screen; cleared when it completes.
        /// </summary>
        private SwrveMessagingEvent _currentActiveEvent;
        private IDisposable _timeoutTimer;

        private Coroutine _assetDownloaderRoutine;
        
        internal string SwrvePopupName { get; private set;}

        /// <summary>
        /// Only stores its arguments; nothing starts until Setup is called.
        /// </summary>
        private SwrveMessagingService(
            string featureEnabledKey,
            string pushEnabledKey,
            string inappEnabledKey,
            string swrveConfigurationKey,
            string startupTiemoutKey,
            CoroutineProxy coroutineProxy,
            SignalBus bus,
            DiContainer container,
            IScreenModel screenModel,
            IFeatureConfigModel featureConfigModel,
            ISubScreenSelector subScreenSelector,
            string swrvePopupName)
        {
            IsActiveKey = featureEnabledKey;
            _pushEnabledKey = pushEnabledKey;
            _inappEnabledKey = inappEnabledKey;
            _startupTimeoutKey = startupTiemoutKey;
            _swrveConfigurationKey = swrveConfigurationKey;
            _coroutineProxy = coroutineProxy;
            _bus = bus;
            _container = container;
            _screenModel = screenModel;
            _featureConfigModel = featureConfigModel;
            _subScreenSelector = subScreenSelector;
            SwrvePopupName = swrvePopupName;
        }

        public bool IsPushActive
        {
            get
            {
                // False when the key is missing or not a bool, as well as when it is false.
                return _featureConfigModel.TryGetConfigValueAsBool(_pushEnabledKey, out _isPushActive) && _isPushActive;
            }
        }

        public bool IsIamActive
        {
            get
            {
                return _featureConfigModel.TryGetConfigValueAsBool(_inappEnabledKey, out _isIamActive) && _isIamActive;
            }
        }
        
        /// <summary>
        /// Setups the session with the logedIn User 
        /// <param name="userId">the user identifier</param>
        /// </summary>
        public void Setup(string userId)
        {
            // Inactive or already set up still raises SetupCompleted, as do the config failures
            // below, so a waiting caller can proceed.
            if (!IsActive || _initialized)
            {
                SetupCompleted?.Invoke();
                return;
            }
            
            if (!_featureConfigModel.TryGetConfigValueAsString(_swrveConfigurationKey, out string swrveJson))
            {
                RalteroLog.LogError("Unable to find Swrve configuration values in key '{0}'", _swrveConfigurationKey);
                SetupCompleted?.Invoke();
                return;
            }

            SwrveConfigSettings config;
            try
            {
                config = JsonConvert.DeserializeObject<SwrveConfigSettings>(swrveJson);
            }
            catch
            {
                RalteroLog.LogError("Unable to parse Swrve Configuration Settings value");
                RalteroLog.LogHandledException(new JsonReaderException("Unable to parse Swrve Configuration Settings value"));
                SetupCompleted?.Invoke();
                return;
            }

            if (!_featureConfigModel.TryGetConfigValueAsInt(_startupTimeoutKey, out int timeoutSecs))
            {
                timeoutSecs = DefaultSetupTimeoutPeriod;
            }

            // Fires TimeOut once after timeoutSecs unless CleanTimeOut disposes it first. It does
            // not stop setup: campaigns that finish later raise DelayedCampaignsCompleted instead.
            _timeoutTimer = Observable.Timer(TimeSpan.FromSeconds(timeoutSecs)).Subscribe(x => { TimeOut(); });

            _subScreenSelector.SubscreenChanged += SubscreenChanged;

            _initialized = true;
            SwrveComponent.Instance.SDK = null;

            var swrveConfig = new SwrveConfig();

            if (IsPushActive)
            {
                swrveConfig.PushNotificationEnabled = true;
                swrveConfig.AndroidPushProvider = AndroidPushProvider.GOOGLE_FIREBASE;
                
                // Listeners are created through the container so their injected members are
                // filled.
                var pushNotificationListener = _container.Instantiate<SwrvePushNotificationListener>();
                swrveConfig.PushNotificationListener = pushNotificationListener;
            }

            if (IsIamActive)
            {
                var triggeredMessageListener = _container.Instantiate<SwrveTriggeredMessageListener>();
                swrveConfig.TriggeredMessageListener = triggeredMessageListener;

                var inAppMessageListener = _container.Instantiate<SwrveMessageListener>();
                // Both this listener and the button listener route closes to InAppClosed;
                // _deepLinkClicked stops one press from completing twice.
                inAppMessageListener.InAppNotificationClosed += InAppClosed;
                inAppMessageListener.InAppNotificationOpened += InAppOpened;
                swrveConfig.InAppMessageListener = inAppMessageListener;

                var inAppButtonListener = _container.Instantiate<SwrveInAppButtonListener>();
                inAppButtonListener.InAppNotificationClosed += InAppClosed;
                inAppButtonListener.ButtonPressed += InAppDeepLinkClick;
                swrveConfig.InAppMessageCustomButtonListener = inAppButtonListener;

                var installListener = _container.Instantiate<SwrveInstallListener>();
                swrveConfig.InAppMessageInstallButtonListener = installListener;
            }

            swrveConfig.InitMode = SwrveInitMode.MANAGED;
            SwrveComponent.Instance.Init(config.swrveAppID, config.swrveAppKey, swrveConfig);
            
            // Set between Init, which creates the SDK, and Start, so the callback is in place when
            // the session begins.
            SwrveComponent.Instance.SDK.config.ResourcesUpdatedCallback = ResourcesUpdated;
            SwrveComponent.Instance.SDK.Start(userId);
        }

        private void SubscreenChanged(string subScreenId)
        {
            _currentSubScreen = subScreenId;
        }

        private void ResourcesUpdated()
        {
            // Each update restarts the polling, so only one readiness check runs at a time.
            if (_assetDownloaderRoutine != null)
            {
                _coroutineProxy.StopCoroutine(_assetDownloaderRoutine);
            }
            _assetDownloaderRoutine = _coroutineProxy.StartCoroutine(WaitUntilCampaignsAreReady());
        }

        private void TimeOut()
        {
            Debug.LogError("SwrveMessagingService: Timeout when loading swrve campaigns");
            
            _timeoutTriggered = true;
            _bus.Fire(new SwrveStartupTimeoutSignal());
            
            SetupTimeOut?.Invoke();
        }

        public void AbortSetup()
        {
            if (_assetDownloaderRoutine != null)
            {
                _coroutineProxy.StopCoroutine(_assetDownloaderRoutine);
            }

            // InvalidateSession stops the polling coroutine too and also clears the timeout.
            InvalidateSession();
        }

        /// <summary>
        /// Cleans all the objects and listeners related with the setup timer
        /// </summary>
        private void CleanTimeOut()
        {
            // Resetting the flag lets the next Setup report on time; disposing the timer means
            // TimeOut cannot fire after completion.
            _timeoutTriggered = false;
            
            if (_timeoutTimer != null)
            {
                _timeoutTimer.Dispose();
                _timeoutTimer = null;
            }
        }

        private IEnumerator WaitUntilCampaignsAreReady()
        {
            // A pass is ready only if the SDK is initialised and every campaign reports its assets
            // ready; with no campaigns, readiness equals Initialised. The 0.1 s wait comes before
            // the loop test, so even a first-pass success is reported 0.1 s later.
            bool ready = true;

            do
            {
                ready = SwrveComponent.Instance.SDK.Initialised;
                var campaigns = SwrveComponent.Instance.SDK.GetCampaigns();
                foreach (SwrveBaseCampaign campaign in campaigns)
                {
                    ready = ready && campaign.AreAssetsReady();
                }
                
                yield return new WaitForSeconds(0.1f);

            } while (!ready);

            if (_timeoutTriggered)
            {
                Debug.LogError("SwrveMessagingService: Swrve campaigns downloaded after timeout");
                DelayedCampaignsCompleted?.Invoke();
            }
            else
            {
                Debug.LogError("SwrveMessagingService: Swrve campaigns download on time");
                SetupCompleted?.Invoke();    
            }
            
            // Runs after the event so a late timeout cannot fire once setup has completed.
            CleanTimeOut();

            _assetDownloaderRoutine = null;
        }


        /// <summary>
        /// Clears all session and cached information
        /// </summary>
        public void InvalidateSession()
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "SwrveMessagingService", methodname: "InvalidateSession");

            if (_assetDownloaderRoutine != null)
            {
                _coroutineProxy.StopCoroutine(_assetDownloaderRoutine);
                _assetDownloaderRoutine = null;
            }
            
            CleanTimeOut();
            
            // An initialised SDK is ended and destroyed, and the state is cleared only once
            // WaitUntilSDKIsDestroyed sees it gone. Otherwise the state is cleared at once. Both
            // paths leave _initialized false so Setup can run again.
            if (IsActive && SwrveComponent.Instance.SDK.Initialised)
            {
                SwrveComponent.Instance.SDK.SessionEnd();
                SwrveComponent.Instance.SDK.OnSwrveDestroy();

                _coroutineProxy.StartCoroutine(WaitUntilSDKIsDestroyed());
            }
            else
            {
                _inAppEventCount.Clear();
                _dispatchList.Clear();
                _initialized = false;
                SessionInvalidated?.Invoke();
            }
        }

        private IEnumerator WaitUntilSDKIsDestroyed()
        {
            // Polls every 0.1 seconds until the SDK reports it is destroyed.
            while(!SwrveComponent.Instance.SDK.Destroyed)
            {
                yield return new WaitForSeconds(0.1f);
            }
            
            _inAppEventCount.Clear();
            _dispatchList.Clear();
            _initialized = false;
            SessionInvalidated?.Invoke();
        }

        /// <summary>
        /// Gets an SWRVE event count
        /// </summary>
        /// <param name="eventName">SWRVE event name</param>
        /// <returns>SWRVE event count</returns>
        private int GetInAppEventCount(string eventName)
        {
            if (!_inAppEventCount.ContainsKey(eventName))
            {
                return 0;
            }

            return _inAppEventCount[eventName];
        }

        /// <summary>
        /// Increases the counter of the SWRVE events
        /// </summary>
        /// <param name="eventName">SWRVe event name</param>
        private void IncreaseEventCount(string eventName)
        {
            // Counts start at 1, so a zero result means the key is absent and must be added rather
            // than incremented.
            if (GetInAppEventCount(eventName) == 0)
            {
                _inAppEventCount.Add(eventName, 1);
            }
            else
            {
                _inAppEventCount[eventName]++;
            }
        }

        public void TriggerInappEvent(string eventName)
        {
            // Shorthand overloads queue the event at the front (immediate) and allow it on any
            // screen.
            TriggerInappEvent(eventName, null, true, new string[]{"AnyLocation"}, TriggerEventExecution.Always, 0, null);
        }
        
        public void TriggerInappEvent(string eventName, Dictionary<string, string> payload)
        {
            TriggerInappEvent(eventName, payload, true, new string[]{"AnyLocation"}, TriggerEventExecution.Always, 0, null);
        }
        
        public void TriggerInappEvent(string eventName, Dictionary<string, string> payload = null, bool immediate = false, TriggerEventExecution execution = TriggerEventExecution.Always, int executionValue = 0, Action<InAppCompleteStatus> onComplete = null)
        {
            // Same as the full overload with locations fixed to any screen; here immediate
            // defaults to false.
            TriggerInappEvent(eventName, payload, immediate, new string[]{"AnyLocation"}, execution, executionValue, onComplete);
        }
        
        /// <summary>
        /// Triggers an In-App event
        /// </summary>
        /// <param name="eventName">SWRVE event name</param>
        /// <param name="payload">Optional payload for the event</param>
        /// <param name="immediate">True if the message should display as soon as possible, false if there could be any delay 
        /// for example in the event of another In-app message being displayed. Displays are queued in order</param>
        /// <param name="locations">Screens where the In-app message is allowed to be triggered</param>
        /// <param name="execution">Execution rules of the In-app message</param>
        /// <param name="executionValue">If there is any associated rule with this execution it might be specified</param>
        public void TriggerInappEvent(
            string eventName, 
            Dictionary<string, string> payload = null, 
            bool immediate = false, 
            string[] locations = null, 
            TriggerEventExecution execution = TriggerEventExecution.Always, 
            int executionValue = 0,
            Action<InAppCompleteStatus> onComplete = null)
        {
            // The disabled path reports FeatureDisabled and leaves the count untouched.
            if (!IsActive || !IsIamActive)
            {
                RalteroLog.LeaveBreadcrumbTrail("Inapp Events disabled", "SwrveMessagingService", "TriggerInappEvent");

                if (onComplete != null)
                {
                    onComplete.Invoke(InAppCompleteStatus.FeatureDisabled);
                }

                return;
            }
                        
            // Counted before the rules, so they see this call included. With SkipXTimes 2, calls 1
            // and 2 (counts 1, 2) are refused and call 3 triggers. With TriggerXTimes 2, calls 1
            // and 2 trigger and later calls are refused. An execution value outside the three
            // cases leaves shouldTrigger false.
            IncreaseEventCount(eventName);
            
            bool shouldTrigger = false;
            switch (execution)
            {
                case TriggerEventExecution.Always:
                    shouldTrigger = true;
                    break;
                case TriggerEventExecution.SkipXTimes:
                    shouldTrigger = _inAppEventCount[eventName] > executionValue;
                    break;
                case TriggerEventExecution.TriggerXTimes:
                    shouldTrigger = _inAppEventCount[eventName] <= executionValue;
                    break;
            }
            
            if (!shouldTrigger)
            {
                RalteroLog.LeaveBreadcrumbTrail($"Ignored inapp message {eventName} due to skip limits", "SwrveMessagingService", "TriggerInappEvent");
                
                if (onComplete != null)
                {
                    onComplete.Invoke(InAppCompleteStatus.EventExecutionProhibited);
                }
                
                return;
            }
            
            // Immediate events go to the front, so two immediate calls A then B dispatch B before
            // A.
            if (!immediate)
            {
                _dispatchList.Add(new SwrveMessagingEvent(eventName, payload, locations, onComplete));
            }
            else
            {
                _dispatchList.Insert(0, new SwrveMessagingEvent(eventName, payload, locations, onComplete));
            }

            Dispatch();
        }

        /// <summary>
        /// Starts the dispatcher to process for the inapp events trigger
        /// </summary>
        private void Dispatch()
        {
            if (_dispatcher == null)
            {
                RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "SwrveMessagingService", methodname: "Dispatch");
                _dispatcher = _coroutineProxy.StartCoroutine(TriggerInappEventCoroutine());
            }
        }

        /// <summary>
        /// Triggers an Inapp event if there is any campaign associated with it. Ensuring the flow controller needles, until
        /// it can be trigger the event it keeps waiting.
        /// </summary>
        /// <returns></returns>
        private IEnumerator TriggerInappEventCoroutine()
        {
            // Handles one event per pass and rechecks the screen state before each one.
            while (_dispatchList.Count > 0)
            {
                // wait until current message is shown and any current modal view is closed
                while (SwrveComponent.Instance.SDK.IsMessageDisplaying() ||
                       _screenModel.ModalState ||
                       _screenModel.SpinnerActive ||
                       _screenModel.CurrentQueuedPopupId != null ||
                       _screenModel.AreModalScreensWaiting ||
                       _screenModel.IsShowingLoadingScreen)
                {
                    // Waits one frame at a time until no message, modal, spinner, queued popup or
                    // loading screen is active.
                    yield return null;
                }

                // The queue may have been cleared by InvalidateSession while waiting.
                if (_dispatchList.Count == 0)
                {
                    break;
                }

                _currentActiveEvent = _dispatchList[0];
                _dispatchList.RemoveAt(0);
                
                // Every time we need to push a swrve event is necessary to update the campaign list
                SwrveComponent.Instance.SDK.GetCampaigns();

                
                bool inapFound = false;
                bool canBeTrigger = false;

                // First we check if the app flow is in the right position to trigger the IAM
                if ( _currentActiveEvent.ExecutionLocation == null || _currentActiveEvent.ExecutionLocation.Contains("AnyLocation"))
                {
                    canBeTrigger = true;
                }
                else
                {
                    canBeTrigger = _currentActiveEvent.ExecutionLocation.Contains(_screenModel.CurrentScreenId);
                }

                SwrveBaseCampaign campaign = null;

                // Looks up the message only to learn its campaign. NamedEvent below is sent
                // whenever the location allows, even if no message was found.
                SwrveBaseMessage inApp = SwrveComponent.Instance.SDK.GetBaseMessage(_currentActiveEvent.EventName,
                    _currentActiveEvent.Payload);
                if (inApp != null)
                {
                    inapFound = true;
                    campaign = inApp.Campaign;
                }

                if (canBeTrigger)
                {
                    if (campaign != null)
                    {
                        _bus.Fire(new SwrvePopupTriggeredSignal()
                        {
                            CampaignId = campaign.Id
                        });
                        RalteroLog.LeaveBreadcrumbTrail(
                            $"Trigger inapp message {_currentActiveEvent.EventName}, campaign: {campaign.Id}",
                            "SwrveMessagingService", "TriggerInappEventCoroutine");
                    }
                    
                    SwrveComponent.Instance.SDK.NamedEvent(_currentActiveEvent.EventName,
                        _currentActiveEvent.Payload);
                }
                
                // Both failures report ProhibitedLocation, including when only the message is
                // missing. A found message keeps _currentActiveEvent set until a close listener
                // completes it. The loop does not wait for the close itself, but the next pass
                // waits while the message is displaying.
                if (!inapFound || !canBeTrigger)
                {
                    RalteroLog.LeaveBreadcrumbTrail($"Ignored inapp message trigger {_currentActiveEvent.EventName}", "SwrveMessagingService", "TriggerInappEventCoroutine");
                    _currentActiveEvent?.OnComplete?.Invoke(InAppCompleteStatus.ProhibitedLocation);

                    _currentActiveEvent = null;
                }
            }

            // Cleared so the next Dispatch call starts a new drain.
            _dispatcher = null;
        }

        /// <summary>
        /// Click listener for In-app deep link clicks
        /// </summary>
        private void InAppDeepLinkClick()
        {
            _deepLinkClicked = true;
        }

        /// <summary>
        /// In-app opened listener
        /// </summary>
        /// <param name="format">Swrve message format</param>
        private void InAppOpened(SwrveMessageFormat format)
        {
            RalteroLog.LeaveBreadcrumbTrail($"Inapp message opened. Campaign id: {format.Message.Campaign.Id}", "SwrveMessagingService", "InAppOpened");
            _bus.Fire(new SwrvePopupShownSignal()
            {
                CampaignId = format.Message.Campaign.Id
            });
        }

        /// <summary>
        /// In-app closed listener
        /// </summary>
        /// <param name="fromDeepLink">True if the in-app was close from a deep link being clicked</param>
        /// <param name="campaign">the campaign of the in-app that was being displayed</param>
        private void InAppClosed(bool fromDeepLink, SwrveBaseCampaign campaign)
        {
            RalteroLog.LeaveBreadcrumbTrail($"Inapp message opened. From deeplink: {fromDeepLink}. Campaign id: {campaign.Id}", "SwrveMessagingService", "InAppClosed");

            CloseInAppMessageEvent(fromDeepLink, campaign);
        }

        /// <summary>
        /// Send close events to the App, tracking, performing navigations and executing any ongoing subscription.
        /// </summary>
        ///  <param name="fromDeepLink">True if the in-app was close from a deep link being clicked</param>
        /// <param name="campaign">the campaign of the in-app that was being displayed</param>
        private void CloseInAppMessageEvent(bool fromDeepLink, SwrveBaseCampaign campaign) 
        {
            // Avoid double firing from deep link buttons clicked.
            if (_deepLinkClicked && !fromDeepLink) {
                return;
            }
            
            _deepLinkClicked = false;

            // Unsubscribe the current event
            if (_currentActiveEvent != null)
            {
                _bus.Fire(new SwrvePopupClosedSignal()
                {
                    CampaignId = campaign.Id
                });
                _currentActiveEvent.OnComplete?.Invoke(InAppCompleteStatus.Success);
                _currentActiveEvent = null;
            }
        }

        /// <summary>
        /// Queued trigger with its location filter and the callback that receives the final status.
        /// </summary>
        private class SwrveMessagingEvent
        {
            public readonly string EventName;
            public readonly Dictionary<string, string> Payload;
            public readonly string[] ExecutionLocation;
            public Action<InAppCompleteStatus> OnComplete;

            public SwrveMessagingEvent(string eventName, Dictionary<string, string> payload, string[] location, Action<InAppCompleteStatus> onComplete)
            {
                EventName = eventName;
                Payload = payload;
                ExecutionLocation = location;
                OnComplete = onComplete;
            }
        }
    }

/// <summary>
/// Fills a fixed set of popup slots from a Swrve message format: the background first, then the
/// images it did not use, then the non-background buttons. It then scales the popup. Slot and image
/// indexes accumulate, so Reset must run before the configurator is reused.
/// </summary>
[Serializable]
public class SwrvePopupConfigurator
{
    /// <summary>
    /// DefaultSwrveImplementation scales against the format size, FitScreen against the background
    /// size.
    /// </summary>
    public enum PopupScalingMode { DefaultSwrveImplementation = 0, FitScreen = 1 }

    public event Action ButtonClickedEvent;

    [SerializeField]
    private SwrveCampaignPopupButton background;
    
    [SerializeField]
    private SwrveCampaignPopupButton[] popupButtons;

    [SerializeField]
    private bool allowBackgroundAsButton;

    [SerializeField]
    private SwrvePopupScaler popupScaler;
    [SerializeField]
    private PopupScalingMode _scalingMode;


    private const string BackgroundName = "Background";
    private SwrveMessageFormat _currentFormat;
    private SwrvePopupResourceContainer _resourceContainer;
    private DeepLinkSource _deepLinkSource;
    /// <summary>
    /// _lastImageIndex is the first image not yet placed (1 when Images[0] became the background).
    /// _lastButtonIndex is the next free slot in popupButtons, shared by images and buttons.
    /// Example: no Background button, 3 images and 2 buttons put image 0 on the background, images
    /// 1–2 in slots 0–1 and buttons in slots 2–3.
    /// </summary>
    private int _lastImageIndex = 0;
    private int _lastButtonIndex = 0;
    private Action _onDeeplinkCompletedEvent;


    public void SetMessage(SwrveMessageFormat format, SwrvePopupResourceContainer resourceContainer,
        DeepLinkSource deepLinkSource, Action onCompletedEvent)
    {
        _currentFormat = format;
        _resourceContainer = resourceContainer;
        _deepLinkSource = deepLinkSource;
        _onDeeplinkCompletedEvent = onCompletedEvent;

        // The background goes first because it may take Images[0], which the content images then
        // skip.
        SetupBackground();
        SetupContentImages();
        SetupContentButtons();

        switch (_scalingMode)
        {
            case PopupScalingMode.DefaultSwrveImplementation:
                popupScaler.Scale(_currentFormat.Size);
                break;
            case PopupScalingMode.FitScreen:
                popupScaler.Scale(background.Size);
                break;
        }
    }

    public void Reset()
    {
        // Listeners are removed while the slots still report whether they are buttons, before the
        // slots are reset.
        CleanButtons();

        foreach (var t in popupButtons)
        {
            t.Reset();
        }

        _lastImageIndex = 0;
        _lastButtonIndex = 0;
        _currentFormat = null;
    }

    private void SetupBackground()
    {
        // The background is the button named "Background", if the format has one.
        SwrveButton backgroundButton = _currentFormat.Buttons.FirstOrDefault(t => t.Name.Equals(BackgroundName));

        if (backgroundButton != null)
        {
            // A custom action is always shown as a plain image, even when background clicks are
            // allowed; the click listener is added only for promo popups.
            if (allowBackgroundAsButton && backgroundButton.ActionType != SwrveActionType.Custom)
            {
                background.ConfigureAsButton(backgroundButton, _resourceContainer, _deepLinkSource, _onDeeplinkCompletedEvent);

                if (_deepLinkSource == DeepLinkSource.PromoPopup)
                {
                    background.OnClick.AddListener(ButtonClicked);
                }
            }
            else
            {
                background.ConfigureAsImage(
                    texture: backgroundButton.Image,
                    localPosition: backgroundButton.Position,
                    size: backgroundButton.Size,
                    resourceContainer: _resourceContainer
                );
            }
        }
        else
        {
            // With no Background button the first image becomes the background, so the format then
            // needs at least one image.
            background.ConfigureAsImage(_currentFormat.Images[0], _resourceContainer);
            _lastImageIndex++;
        }
    }

    private void SetupContentImages()
    {
        for (int i = _lastImageIndex; i < _currentFormat.Images.Count; i++)
        {
            popupButtons[_lastButtonIndex].ConfigureAsImage(_currentFormat.Images[i], _resourceContainer);
            _lastButtonIndex++;
        }
    }

    private void SetupContentButtons()
    {
        for (int i = 0; i < _currentFormat.Buttons.Count; i++)
        {
            SwrveButton button = _currentFormat.Buttons[i];

            // Skip button if is the Background.
            if (button.Name == BackgroundName)
            {
                continue;
            }

            // popupButtons must have enough slots for the remaining images plus these buttons.
            popupButtons[_lastButtonIndex].OnClick.AddListener(ButtonClicked);
            popupButtons[_lastButtonIndex].ConfigureAsButton(button, _resourceContainer, _deepLinkSource, _onDeeplinkCompletedEvent);
            _lastButtonIndex++;
        }
    }

    public void CleanButtons()
    {
        foreach (SwrveCampaignPopupButton t in popupButtons)
        {
            if (t.IsButton)
            {
                t.OnClick.RemoveListener(ButtonClicked);
            }
        }
        
        // Removed under the same promo-popup condition under which SetupBackground added it.
        if (background.IsButton && _deepLinkSource == DeepLinkSource.PromoPopup)
        {
            background.OnClick.RemoveListener(ButtonClicked);
        }
    }

    public void ButtonClicked()
    {
        ButtonClickedEvent?.Invoke();
    }
}
}
