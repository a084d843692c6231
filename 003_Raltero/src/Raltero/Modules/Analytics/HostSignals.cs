/*
 * Holders for host notification analytics. The shown and closed classes both carry a
 * HostNotificationType and an FTUEId, and only the shown class adds the message.
 */
using Raltero.Modules.HostNotifications;

namespace Raltero.Modules.Analytics
{
    public class HostTriggeredSignal { }

    public class HostShownSignal
    {
        public HostNotificationType NotificationType;
        public string Message;
        public string FTUEId;
    }

    public class HostClosedSignal
    {
        public HostNotificationType NotificationType;
        public string FTUEId;
    }
}
