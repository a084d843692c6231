/*
 * Declares host notification types and a service that shows notifications directly, or adds
 * pending ones under a condition string. HasPendingNotifications and ShowPendingNotification act
 * on the pending ones, PendingNotificationsAvailable is their event, and
 * RemovePendingNotifications takes a list of conditions.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Modules.HostNotifications
{
    public enum HostNotificationType
    {
        FTUE,
        LevelUP,
        MillionaireMachine,
        Test,
        GamePreview,
        UnlockedGameUnplayed,
        HostTap,
        HourlyBonus,
        Location,
        Machine
    }

    public interface IHostNotificationsService
    {
        /// <summary>
        /// Positions differ across overloads. Here and in the list overload, the fifth argument is
        /// blockTouches; in the two OnShowPage overloads it is the Action&lt;int&gt;, and
        /// showDynamicOverlay sits before autoClose. Extra trailing values fall into params: (key,
        /// type, null, onClose, true, false, true) sets blockTouches true, autoClose false and args
        /// to one element, true.
        /// </summary>
        void ShowNotification(string key, HostNotificationType notificationType = HostNotificationType.HostTap, string ftueId = null, Action onCloseCallback = null, bool blockTouches = true, bool autoClose = false, params object[] parameters);
        void ShowNotification(List<string> keys, HostNotificationType notificationType, string ftueId = null, Action onClose = null, bool blockTouches = true, bool autoClose = false, params object[] args);
        void ShowNotification(List<string> keys, HostNotificationType notificationType, string ftueId, Action onClose, Action<int> OnShowPage, bool blockTouches = true, bool showDynamicOverlay = false, bool autoClose = false, params object[] args);
        void ShowNotification(string key, HostNotificationType notificationType, string ftueId, Action onClose, Action<int> OnShowPage, bool blockTouches = true, bool showDynamicOverlay = false, bool autClose = false, params object[] args);
        void ShowNotification(HostNotification notification);

        event Action PendingNotificationsAvailable;

        void AddPendingNotification(string condition, HostNotificationType notificationType, string ftueId = null, Action onShown = null, params object[] args);
        bool HasPendingNotifications();
        void ShowPendingNotification();

        void RemovePendingNotifications(List<string> conditions);
    }
}
