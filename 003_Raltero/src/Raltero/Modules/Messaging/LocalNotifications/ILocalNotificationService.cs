/*
 * Declares a local notification contract: an active flag, three channel names for the hourly
 * bonus, daily bonus and winners rush, and a submit call.
 */
using SimpleJSON;

namespace Raltero.Modules.Messaging.LocalNotifications
{
    public interface ILocalNotificationService
    {
        bool IsActive { get; }

        string HourlyBonusChannel { get; }
        string DailyBonusChannel { get; }
        string WinnersRushChannel { get; }

        void SubmitNotification(LocalNotificationData notification);
    }
}
