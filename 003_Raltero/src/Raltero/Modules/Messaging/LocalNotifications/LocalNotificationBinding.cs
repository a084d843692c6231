/*
 * Schedules, cancels and stores Android local notifications. LocalNotificationData keeps a UTC
 * fire time and derives an ID from the message and the remaining delay. It is written to a
 * semicolon-separated string by ToString and read back by the string constructor. SendNotification
 * posts it under that explicit ID, so CancelLocalNotification with the same ID removes it.
 */
using System;

using UnityEngine;
using Unity.Notifications.Android;
using Frame.Logger;

namespace Raltero.Modules.Messaging.LocalNotifications{
	public static class LocalNotificationBinding
	{
		public static void SendNotification(LocalNotificationData notification, int badgeNumber)
		{
			if (notification == null)
			{
				Debug.Log("Trying to send a null local notification");
				return;
			}

			Debug.Log("LocalNotificationBinding Sending " + notification.Message + " " + notification.ID + " " + notification.GetDelay());

			var androidNotification = new AndroidNotification
			{
				Title = notification.Title,
				Text = notification.Message,
				FireTime = DateTime.Now.AddSeconds(notification.GetDelay()),
				Color = new Color(0.73f, 0.09f, 0.31f),
				ShouldAutoCancel = true,
				SmallIcon = "small_icon",
				LargeIcon = "big_icon",
				Number = badgeNumber,
			};

			AndroidNotificationCenter.SendNotificationWithExplicitID(androidNotification, notification.Channel,notification.ID);
		}

		public static void CancelAllNotifications()
		{
			AndroidNotificationCenter.CancelAllNotifications();
		}

		public static void CancelLocalNotification(int nID)
		{
			Debug.Log("LocalNotificationBinding Cancelling " + nID);
			AndroidNotificationCenter.CancelNotification(nID);
		}
	}

	public class LocalNotificationData
	{
		public readonly string Title;
		public readonly string Message;
		public readonly DateTime UtcFireTime;
		public readonly int ID;
		public readonly double span;
		public readonly string Channel;

		public LocalNotificationData(string title, string message, DateTime utcFireTime, string channel = "default")
		{
			// A semicolon would split the message when the stored string is read back, shifting
			// every later field; the problem is only logged and construction goes on.
			if (message.Contains(";"))
			{
				Debug.LogError("Message should not contain ;");
			}

			Title = title;
			Message = message;
			UtcFireTime = utcFireTime;
			// Example: a message hash of 5 and a delay of 3600.7 seconds give 5 ^ 3600 = 3605; a
			// negative result is negated below.
			ID = message.GetHashCode() ^ (int)GetDelay();

			if (ID < 0)
			{
				ID = -ID;
			}
			span = GetDelay();
			Channel = channel;

		}

		public LocalNotificationData(string storedNotification)
		{
			// Expects the fields in ToString's order: title, message, fire-time ticks, ID,
			// channel.
			string[] tokens = storedNotification.Split(';');

			try
			{
				Title = tokens[0];
				Message = tokens[1];
				UtcFireTime = new DateTime(long.Parse(tokens[2]));
				ID = int.Parse(tokens[3]);
				Channel = tokens[4];
				span = GetDelay();
			}
			catch (Exception)
			{
				// On any parse failure the fire time becomes three days ago, so GetDelay is
				// negative; fields set before the failure keep their values.
				DateTime dateTime = DateTime.Now;
				dateTime = dateTime.ToUniversalTime();
				UtcFireTime = dateTime.Subtract(TimeSpan.FromDays(3));
			}
		}

		public double GetDelay()
		{
			return (UtcFireTime - DateTime.UtcNow).TotalSeconds;
		}

		public override string ToString()
		{
			return Title + ";" + Message + ";" + UtcFireTime.Ticks + ";" + ID + ";" + Channel;
		}
	}
}
