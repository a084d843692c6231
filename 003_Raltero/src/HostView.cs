/*
 * Shows an exclamation bubble on the host button while host notifications are pending, kept up to
 * date by a notifications event. On start it shows a free-medallion notification if one is
 * available; otherwise it may queue the champagne tutorial step. Clicking fires a signal, runs the
 * host action and hides the bubble, and destruction removes the medallion notification and the
 * event handler.
 */
using UnityEngine;
using Raltero.Modules.HostService;
using Zenject;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Analytics;
using System;
using Raltero.Modules.FreeMedallions;

public class HostView : MonoBehaviour
{
    private const string HeatherNotificationKey = "cond_MoreHeatherFTUE";

    [SerializeField] private GameObject _exclamationBubble;

    private IHostService _hostService;

    private IHostNotificationsService _notificationsService;
    private SignalBus _signalBus;
    private IGrandUser _user;
    private IFreeMedallionsService _freeMedallionsService;

    [Inject]
    private void Init(IHostService hostService, IHostNotificationsService notificationsService, SignalBus bus, IGrandUser user, IFreeMedallionsService freeMedallionsService)
    {
        _hostService = hostService;

        _notificationsService = notificationsService;
        _notificationsService.PendingNotificationsAvailable += OnPendingNotificationsAvailable;

        _signalBus = bus;

        _user = user;

        _freeMedallionsService = freeMedallionsService;
    }

    private void Start()
    {
        string medallionCommand;
        // A free medallion takes priority: the champagne step is queued only when none is
        // available.
        if(_freeMedallionsService.AnyFreeMedallionAvailable(out medallionCommand))
        {
            _freeMedallionsService.ShowNotification(true, medallionCommand);
        }
        else
        {
            if(_user.IsFTUEComplete("dashboardSecond") && !_user.IsFTUEComplete("champagne"))
            {
                // Runs when the notification is selected; marking the step complete keeps it from
                // being queued again on a later Start.
                Action onSelect = () =>
                {
                    _hostService.TriggerChampagne();
                    _user.CompleteFTUE("champagne");
                };

                _notificationsService.AddPendingNotification(HeatherNotificationKey, HostNotificationType.FTUE, "champagne", onSelect);
            }
        }

        // Sets the bubble from the current queue, including anything added just above.
        SetExclamationActive(_notificationsService.HasPendingNotifications());
    }

    public void OnClick()
    {
        _signalBus.Fire<HostTriggeredSignal>();
        _hostService.TriggerHostAction();
        SetExclamationActive(false);
    }

    private void OnPendingNotificationsAvailable()
    {
        SetExclamationActive(true);
    }

    private void SetExclamationActive(bool value)
    {
        // The bubble is optional; with none set in the inspector, these calls do nothing.
        if(_exclamationBubble != null)
            _exclamationBubble.SetActive(value);
    }

    private void OnDestroy()
    {
        _freeMedallionsService.RemoveNotification();
        _notificationsService.PendingNotificationsAvailable -= OnPendingNotificationsAvailable;
    }
}
