/*
 * Schedules a test local notification a given number of minutes from now, through the local
 * notification service, on that service's hourly bonus channel. The debug button uses a one-minute
 * offset.
 */
using Frame.Debugger;
using Raltero.Common.Logger;
using Raltero.Modules.Messaging.LocalNotifications;
using System.ComponentModel;
using UnityEngine;

public class LocalNotificationsSROptions : SROptions 
{
    private static readonly LocalNotificationsSROptions instance = new LocalNotificationsSROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    [Category("Local Notifications")]
    [DisplayName("Trigger local notification in 1 minute")]
    public void TriggerLocalNotificationIn1Minute()
    {
        TriggerLocalNotification(1);
    }

    public void TriggerLocalNotification(int offsetMinutes = 0)
    {
        ILocalNotificationService localNotificationService = SRFrameUtil.GetContainer().Resolve<ILocalNotificationService>();

        RalteroLog.LogDebug($"Triggering local notification in {offsetMinutes} minute(s)");

        // The fire time is local now plus the offset, converted to UTC. With the default offset of
        // 0, it is the current moment. The body text shows the offset number with no unit.
        localNotificationService.SubmitNotification(new LocalNotificationData(
            "Test notification",
            $"This is a local notification test in {offsetMinutes}",
            System.DateTime.Now.AddMinutes(offsetMinutes).ToUniversalTime(),
            localNotificationService.HourlyBonusChannel));
    }

}
