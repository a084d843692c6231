/*
 * Describes one announcement. A data shape with lower-case fields is copied into a model that also
 * carries a texture, a date range and a message format, and equality and hashing are based on the
 * message format.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.Messaging
{
	public class AnnouncementDataModel
	{
		public int priority;
		public int displayTime;
		public string image;
		public string promotion;
		public bool showTimer;
	}
	
	public class AnnouncementModel : IEquatable<AnnouncementModel>
	{
		public int Priority;
		public int DisplayTime;
		public string Promotion;
		public string Image;
		public bool ShowTimer;
		public Texture2D Texture;
		public DateTime StartDate;
		public DateTime EndDate;
		
		public SwrveUnity.Messaging.SwrveMessageFormat MessageFormat;

		public AnnouncementModel(AnnouncementDataModel data)
		{
			Priority = data.priority;
			DisplayTime = data.displayTime;
			Promotion = data.promotion;
			ShowTimer = data.showTimer;
			Image = data.image;
		}

		/// <summary>
		/// Two models are equal when their message formats share a campaign id, so both need
		/// MessageFormat, its message and its campaign set; GetHashCode hashes the same id.
		/// </summary>
		public bool Equals(AnnouncementModel other)
		{
			if (other == null)
			{
				return false;
			}

			if (this == null)
			{
				return false;
			}

			return MessageFormat.Message.Campaign.Id == other.MessageFormat.Message.Campaign.Id;
		}

		public override int GetHashCode()
		{
			return MessageFormat.Message.Campaign.Id.GetHashCode();
		}
	}
}
