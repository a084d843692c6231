/*
 * Holds one leaderboard entry: position, score, user id, nickname and image URL, all fixed at
 * construction. ProfileImage is the only settable property; it may be null and defaults to null in
 * the constructor.
 */
using UnityEngine;

namespace Raltero.Modules.WinnersRush
{
	public class RankedUserDataModel
	{
		public int Position { get; }
		public long Score { get; }
		public string UserId { get; }
		public string Nickname { get; }
		public string ImageUrl { get; }
		public Texture2D ProfileImage { get; set; }

		public RankedUserDataModel(int position, long score, string userId, string nickname, string imageUrl, Texture2D profileImage = null)
		{
			Position = position;
			Score = score;
			UserId = userId;
			Nickname = nickname;
			ImageUrl = imageUrl;
			ProfileImage = profileImage;
		}
	}
	
}
