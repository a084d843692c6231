/*
 * Keeps a list of pending local notifications in memory and mirrors each one as a .ln file under
 * persistent data, so they survive restarts. Notifications are handed to the OS only when the
 * application loses focus or quits, ordered by fire time, and they are cancelled again when focus
 * returns. As a result they appear only while the app is not in use. Stored files are loaded
 * lazily on the first submission, and whenever the list is filtered, expired entries are dropped
 * and their files deleted. The constructor also registers three Android notification channels.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Frame.FeatureConfig;
using UnityEngine;
using Unity.Notifications.Android;

namespace Raltero.Modules.Messaging.LocalNotifications
{
  public class LocalNotificationService : Feature, ILocalNotificationService
  {
    private readonly List<LocalNotificationData> LocalNotificationList = new List<LocalNotificationData>();

    /// <summary>
    /// Each notification is stored in this folder as its ID followed by .ln.
    /// </summary>
    private readonly string NotificationDirectory = Application.persistentDataPath + "/Notifications/";

    /// <summary>
    /// Set on the first SubmitNotification, so stored files are read only once.
    /// </summary>
    private bool _loadedStoredNotifications;

    public LocalNotificationService(string isActiveKey, string hourlyBonusChannel, string dailyBonusChannel, string winnersRushChannel)
    {
      IsActiveKey = isActiveKey;
      HourlyBonusChannel = hourlyBonusChannel;
      DailyBonusChannel = dailyBonusChannel;
      WinnersRushChannel = winnersRushChannel;

      _loadedStoredNotifications = false;
      Application.focusChanged += HandleFocusChanged;
      // Quitting is handled like losing focus, so pending notifications are scheduled before exit.
      Application.quitting += HandleApplicationPaused;
      AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel()
      {
        Id = hourlyBonusChannel,
        Name = "Free Chips",
        Importance = Importance.Default,
        Description = "Hourly bonus related notifications",
        CanShowBadge = true
      });
      
      AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel()
      {
        Id = dailyBonusChannel,
        Name = "Daily Bonus",
        Importance = Importance.Default,
        Description = "Daily bonus related notifications",
        CanShowBadge = true
      });
      
      AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel()
      {
        Id = winnersRushChannel,
        Name = "Winners Rush",
        Importance = Importance.Default,
        Description = "Winners Rush related notifications",
        CanShowBadge = true
      });
    }

    public string HourlyBonusChannel { get; }

    public string DailyBonusChannel { get; }
    
    public string WinnersRushChannel { get; }

    private void HandleFocusChanged(bool focus)
    {
      if (focus)
      {
        HandleApplicationResumed();
      }
      else
      {
        HandleApplicationPaused();
      }
    }

    private void HandleApplicationResumed()
    {
      // The list is kept after cancelling, so the same entries are scheduled again at the next
      // pause.
      LocalNotificationList.RemoveAll(notification => NotificationExpired(notification));

      for (int i = 0; i < LocalNotificationList.Count; i++)
      {
        LocalNotificationBinding.CancelLocalNotification(LocalNotificationList[i].ID);
      }
    }

    private void HandleApplicationPaused()
    {
      LocalNotificationList.RemoveAll(notification => NotificationExpired(notification));
      // Sorted ascending by UtcFireTime; the 1-based position passed to SendNotification follows
      // this order, so the earliest of three gets 1.
      LocalNotificationList.Sort((A,B) => (A.UtcFireTime < B.UtcFireTime) ? -1 : ((A.UtcFireTime > B.UtcFireTime) ? 1 : 0));

      for (var i = 0; i < LocalNotificationList.Count; i++)
      {
        LocalNotificationBinding.SendNotification(LocalNotificationList[i], i+1);
      }
    }

    private void LoadStoredNotifications()
    {
      if (!Directory.Exists(NotificationDirectory))
      {
        Directory.CreateDirectory(NotificationDirectory);
      }

      var fileList = Directory.GetFiles(NotificationDirectory, "*.ln");

      foreach (var path in fileList)
      {
        var not = new LocalNotificationData(File.ReadAllText(path));
        if (!NotificationExpired(not))
        {
          LocalNotificationList.Add(not);
          // Any copy already scheduled with the OS is cancelled, because it will be scheduled
          // again on pause.
          LocalNotificationBinding.CancelLocalNotification(not.ID);
        }
      }
    }

    private bool NotificationExpired(LocalNotificationData notification)
    {
      var expired = false;
      // Has a side effect: an entry whose fire time has passed also has its file deleted.
      if (notification.UtcFireTime < DateTime.UtcNow)
      {
        File.Delete(NotificationPath(notification));
        expired = true;
      }

      return expired;
    }

    private string NotificationPath(LocalNotificationData notification)
    {
      return NotificationDirectory + notification.ID + ".ln";
    }

    public void SubmitNotification(LocalNotificationData notification)
    {
      if (!IsActive) return;
      // Loading happens before duplicate removal, so stored entries with the same message are
      // replaced as well.
      if (!_loadedStoredNotifications)
      {
        _loadedStoredNotifications = true;
        LoadStoredNotifications();
      }
      
      RemoveRepeated(notification);
      
      File.WriteAllText(NotificationPath(notification), notification.ToString());
      LocalNotificationList.Add(notification);
    }

    private void RemoveRepeated(LocalNotificationData localNotification)
    {
      // Duplicates are matched by Message text, not by ID; each match loses its file and its list
      // entry before the new one is written.
      var repeatedList = LocalNotificationList.FindAll(not => not.Message == localNotification.Message);

      foreach (var repeat in repeatedList)
      {
        File.Delete(NotificationPath(repeat));
        LocalNotificationList.Remove(repeat);
      }
    }
  }
}
