/*
 * Feature service that shows host notifications as modal popups named by the host name plus a
 * suffix. On first use it reads the host name from feature config, then loads and caches the
 * dictionary asset named by the host name plus the dictionary suffix; each show request runs after
 * that load. A single-key request looks up one notification. A list request merges the paragraphs
 * of every key it finds into one new single-option notification. Both are configured with
 * callbacks, type and flags, then handed to ShowNotification(HostNotification), which allows one
 * on screen at a time. A queue of pending notifications, unique by condition key, is shown one at
 * a time, and PendingNotificationsAvailable is raised when entries are added or remain.
 */
using Frame;
using Frame.AssetLoading;
using Frame.FeatureConfig;
using Frame.ScreenManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Logger;
using Raltero.Modules.Analytics;
using Zenject;

namespace Raltero.Modules.HostNotifications
{
    public class HostNotificationsService : Feature, IHostNotificationsService
    {
        private readonly string _popupNameSuffix;
        private readonly string _dictionarySuffix;
        private readonly string _hostNameFeatureKey;

        private readonly IPopupService _popupService;
        private readonly IAssetLoadingService _assetService;
        private readonly IFeatureConfigModel _featureConfig;
        private readonly SignalBus _signalBus;

        public event Action PendingNotificationsAvailable;

        private HostNotificationDictionary _notificationDictionary;
        /// <summary>
        /// The head entry stays queued while it is showing and is dequeued by its close callback.
        /// </summary>
        private Queue<PendingNotification> _pendingNotifications = new Queue<PendingNotification>();
        private string _hostName;

        private HostNotification _currentNotification;
        /// <summary>
        /// Set when a popup is opened; cleared in HostNotificationClosed.
        /// </summary>
        private bool _isShowing = false;

        public HostNotificationsService(string popupNameSuffix, string dictionarySuffix, string featureActiveKey,
            string hostNameFeatureKey, IPopupService popupService, IAssetLoadingService assetService,
            IFeatureConfigModel featureConfig, SignalBus signalBus)
        {
            _popupNameSuffix = popupNameSuffix;
            _dictionarySuffix = dictionarySuffix;
            IsActiveKey = featureActiveKey;
            _hostNameFeatureKey = hostNameFeatureKey;
            _popupService = popupService;
            _assetService = assetService;
            _featureConfig = featureConfig;
            _signalBus = signalBus;
        }

        public void ShowNotification(string key, HostNotificationType notificationType, string ftueId = null,
            Action callback = null, bool blockTouches = true, bool autoClose = false, params object[] args)
        {
            // Forwards with no page callback and no dynamic overlay.
            ShowNotification(key, notificationType, ftueId, callback, null, blockTouches, false, autoClose, args);
        }

        public void ShowNotification(List<string> keys, HostNotificationType notificationType, string ftueId = null,
            Action OnClose = null, bool blockTouches = true, bool autoClose = false, params object[] args)
        {
            ShowNotification(keys, notificationType, ftueId, OnClose, null, blockTouches, false, autoClose, args);
        }

        public void ShowNotification(List<string> keys, HostNotificationType notificationType, string ftueId,
            Action OnClose, Action<int> OnShowPage, bool blockTouches = true, bool showDynamicOverlay = false,
            bool autoClose = false, params object[] args)
        {
            LoadNotificationDictionary(() =>
            {
                ShowComposedNotification(keys, notificationType, ftueId, OnClose, OnShowPage, blockTouches,
                    showDynamicOverlay, autoClose, args);
            });
        }

        public void ShowNotification(string key, HostNotificationType notificationType, string ftueId, Action callback,
            Action<int> onShowPage, bool blockTouches = true, bool showDynamicOverlay = false, bool autoClose = false,
            params object[] args)
        {
            // When the feature is inactive, this returns without loading anything and without
            // calling the callback.
            if (!IsActive) return;

            LoadNotificationDictionary(() =>
            {
                VerifyAndShowNotification(key, notificationType, ftueId, callback, onShowPage, blockTouches,
                    showDynamicOverlay, autoClose, args);
            });
        }

        private void LoadNotificationDictionary(Action OnLoadComplete)
        {
            // If the asset loads as null, the field stays null and the next request tries to load
            // it again.
            if (_notificationDictionary == null)
            {
                _hostName = _featureConfig.GetConfigValueString(_hostNameFeatureKey);

                _assetService.Instantiate<HostNotificationDictionary>(_hostName + _dictionarySuffix, dic =>
                {
                    _notificationDictionary = dic;

                    if (_notificationDictionary == null)
                    {
                        RalteroLog.LogHandledException(new MissingNotificationDictionaryException(_hostName));
                    }

                    // The continuation still runs on a null dictionary; both continuations then
                    // treat every key as missing.
                    OnLoadComplete?.Invoke();
                });
            }
            else
            {
                OnLoadComplete?.Invoke();
            }
        }

        private void VerifyAndShowNotification(string key, HostNotificationType notificationType, string ftueId,
            Action callback, Action<int> onShowPage, bool blockTouches, bool showDynamicOverlay, bool autoClose,
            params object[] args)
        {
            // A null dictionary is handled the same way as a missing key.
            HostNotification notification = _notificationDictionary?.Get(key);

            if (notification == null)
            {
                RalteroLog.LogHandledException(new MissingNotificationKeyException(key));

                //if there is a callback, we should still let the caller know everything went fine
                if (callback != null)
                {
                    callback();
                }
            }
            else if (_isShowing && notification == _currentNotification)
            {
                // The notification is already on screen; it keeps its own callbacks and settings.
                return;
            }
            else
            {
                ConfigureNotification(notification, notificationType, ftueId, callback, onShowPage, blockTouches,
                    showDynamicOverlay, autoClose, args);
                ShowNotification(notification);
            }
        }

        private void ShowComposedNotification(List<string> keys, HostNotificationType notificationType,
            string ftueID, Action OnClose, Action<int> OnShowPage, bool blockTouches = true,
            bool showDynamicOverlay = false, bool autoClose = false, params object[] args)
        {
            // Example: keys [a, b] whose paragraphs are [p1] and [p2, p3] give one option with
            // [p1, p2, p3], shown as three pages.
            HostNotification notification = new HostNotification();
            HostNotificationOption option = new HostNotificationOption();

            option.Weight = 1;
            option.Paragraphs = new List<string>();

            notification.Options = new List<HostNotificationOption>();
            notification.Options.Add(option);

            // With no dictionary, nothing is shown and OnClose is not called.
            if (_notificationDictionary != null)
            {
                foreach (string key in keys)
                {
                    HostNotification newNotification = _notificationDictionary.Get(key);

                    if (newNotification == null)
                    {
                        RalteroLog.LogHandledException(new MissingNotificationKeyException(key));

                        // OnClose is called once for each missing key, in addition to being set as
                        // the close callback below.
                        if (OnClose != null)
                        {
                            OnClose();
                        }
                    }
                    else
                    {
                        option.Paragraphs.AddRange(newNotification.GetOption().Paragraphs);
                    }
                }

                ConfigureNotification(notification, notificationType, ftueID, OnClose, OnShowPage, blockTouches,
                    showDynamicOverlay, autoClose, args);
                ShowNotification(notification);
            }
        }

        private void ConfigureNotification(HostNotification notification, HostNotificationType notificationType,
            string ftueId, Action callback, Action<int> onShowPage, bool blockTouches, bool showDynamicOverlay,
            bool autoClose, params object[] args)
        {
            // A null callback keeps whatever close callback the notification already has. The +=
            // below appends the service's handler, so the caller's callback runs first.
            if (callback != null)
            {
                notification.OnCloseCallback = callback;
            }

            notification.NotificationType = notificationType;
            notification.OnCloseCallback += () => { HostNotificationClosed(notification); };
            notification.BlockTouches = blockTouches;
            notification.AutoClose = autoClose;
            notification.Args = args;
            notification.PageShownCallback = onShowPage;
            notification.ShowDynamicOverlay = showDynamicOverlay;

            notification.FTUEId = ftueId;
        }

        private void HostNotificationClosed(HostNotification notification)
        {
            _isShowing = false;
            // The callbacks are cleared on the notification recorded as showing, while the signal
            // carries the type and FTUE id of the one passed in.
            _currentNotification.OnCloseCallback = null;
            _currentNotification.PageShownCallback = null;
            _signalBus.Fire(new HostClosedSignal {NotificationType = notification.NotificationType, FTUEId = notification.FTUEId});
        }

        /// <summary>
        /// Only one notification shows at a time; a rejected one loses its callbacks and its caller
        /// gets no close call, unless it is the very notification on screen.
        /// </summary>
        public void ShowNotification(HostNotification notification)
        {
            if (!IsActive || notification == null || _isShowing)
            {
                if (notification != null && !(_isShowing && notification == _currentNotification))
                {
                    notification.OnCloseCallback = null;
                    notification.PageShownCallback = null;
                }
                return;
            }

            // The notification object is passed as the popup's parameters, and the service marks
            // it as showing after the call.
            _popupService.ShowModalScreen(_hostName + _popupNameSuffix, false, notification, null);
            _isShowing = true;
            _currentNotification = notification;
        }

        public void AddPendingNotification(string condition, HostNotificationType notificationType, string ftueId,
            Action onShown, params object[] args)
        {
            // A condition already queued is ignored, even when its type or args differ.
            if (_pendingNotifications.Any(notification => notification.Condition == condition))
            {
                return;
            }

            _pendingNotifications.Enqueue(new PendingNotification()
            {
                NotificationType = notificationType,
                FTUEId = ftueId,
                Condition = condition,
                OnShown = onShown,
                Args = args,
            });

            // Raised on every successful add, so listeners can call ShowPendingNotification.
            PendingNotificationsAvailable?.Invoke();
        }

        public bool HasPendingNotifications()
        {
            return _pendingNotifications.Count > 0;
        }

        public void ShowPendingNotification()
        {
            if (_pendingNotifications.Count == 0) return;
            // The head is peeked, not removed, so calling this again while it shows targets the
            // same entry.
            var nextNotification = _pendingNotifications.Peek();
            
            // The condition string is used as the notification key, with touches blocked and
            // auto-close off.
            ShowNotification(nextNotification.Condition, nextNotification.NotificationType,
                nextNotification.FTUEId, () =>
                {
                    // A missing key also runs this callback straight away through
                    // VerifyAndShowNotification, so entries with missing keys are dequeued too.
                    _pendingNotifications.Dequeue();

                    if (_pendingNotifications.Count > 0)
                    {
                        PendingNotificationsAvailable?.Invoke();
                    }
                }, true, false, nextNotification.Args);

            // OnShown runs as soon as the request is made, whether or not a popup actually
            // appears.
            nextNotification.OnShown?.Invoke();
        }

        public void RemovePendingNotifications(List<string> conditions)
        {
            // Rebuilds the queue without the listed conditions, keeping the rest in order.
            _pendingNotifications = new Queue<PendingNotification>(_pendingNotifications.Where(x => !conditions.Contains(x.Condition)));
        }
    }
}
