/*
 * Debug buttons that show host notification popups by id. Each one resolves the notifications
 * service from the SRFrameUtil container and passes the Test notification type. Three buttons
 * differ only in the notification id. A fourth reuses the single-screen id and passes false as its
 * last argument, which matches its label about not blocking touches.
 */
using System.ComponentModel;
using Frame.Debugger;
using Raltero.Modules.HostNotifications;
using UnityEngine;

public class HostNotificationsSROptions : SROptions 
{
    private static readonly HostNotificationsSROptions instance = new HostNotificationsSROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    [Category("HostNotifications")]
    [DisplayName("Show Host Popup - Single Screen")]
    [Sort(0)]
    public void ShowPopupSingleScreen()
    {
        IHostNotificationsService hostNotificationService = SRFrameUtil.GetContainer().Resolve<IHostNotificationsService>();
        hostNotificationService.ShowNotification("test_notification", HostNotificationType.Test);
    }

    [Category("HostNotifications")]
    [DisplayName("Show Host Popup - Multiple Screen")]
    [Sort(1)]
    public void ShowPopupMultipleScreen()
    {
        IHostNotificationsService hostNotificationService = SRFrameUtil.GetContainer().Resolve<IHostNotificationsService>();
        hostNotificationService.ShowNotification("test_notification_2", HostNotificationType.Test);
    }

    [Category("HostNotifications")]
    [DisplayName("Show Host Popup - Equal Weight Options")]
    [Sort(2)]
    public void ShowPopupEqualWeightRandom()
    {
        IHostNotificationsService hostNotificationService = SRFrameUtil.GetContainer().Resolve<IHostNotificationsService>();
        hostNotificationService.ShowNotification("tooltip_test", HostNotificationType.Test);
    }

    /// <summary>
    /// Shares Sort 0 with the single-screen button, so Sort alone does not decide which of the two
    /// is shown first.
    /// </summary>
    [Category("HostNotifications")]
    [DisplayName("Show Host Popup - do not block touches")]
    [Sort(0)]
    public void ShowPopupNoOverlay()
    {
        IHostNotificationsService hostNotificationService = SRFrameUtil.GetContainer().Resolve<IHostNotificationsService>();
        // The two nulls fill the optional parameters that come before the final flag.
        hostNotificationService.ShowNotification("test_notification", HostNotificationType.Test, null, null, false);
    }
}
