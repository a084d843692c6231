/*
 * Holds a host notification waiting to be shown: its condition key, type, FTUE id, arguments and
 * shown callback.
 */
using System;

namespace Raltero.Modules.HostNotifications
{
    public class PendingNotification
    {
        public string Condition;
        public HostNotificationType NotificationType;
        public string FTUEId;
        public object[] Args;
        public Action OnShown;
    }
}
