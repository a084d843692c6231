// Stand-in for Unity.Notifications.Android (Unity Mobile Notifications package): AndroidNotificationCenter,
// AndroidNotification, AndroidNotificationChannel, Importance. No device here: the centre keeps the registered
// channels and the scheduled notifications by id, so a cancel or a resend with the same id acts on them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None = 0,
        Low = 2,
        Default = 3,
        High = 4
    }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
        public bool CanShowBadge { get; set; }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public Color Color { get; set; }
        public bool ShouldAutoCancel { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
        public int Number { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        private static readonly Dictionary<string, AndroidNotificationChannel> Channels =
            new Dictionary<string, AndroidNotificationChannel>();
        private static readonly Dictionary<int, KeyValuePair<string, AndroidNotification>> Scheduled =
            new Dictionary<int, KeyValuePair<string, AndroidNotification>>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Channels[channel.Id] = channel;
        }

        /// <summary>Sending again with an id already scheduled replaces that notification.</summary>
        public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
        {
            Scheduled[id] = new KeyValuePair<string, AndroidNotification>(channelId, notification);
        }

        public static void CancelNotification(int id)
        {
            Scheduled.Remove(id);
        }

        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
        }
    }
}
