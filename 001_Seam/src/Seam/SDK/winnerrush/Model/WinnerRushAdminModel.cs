using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Model
{
    /// <summary>
    /// The definition for a reward in a prizestructure
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1RewardDefinitionModel
    {
        /// <summary>
        /// The name of the reward to be awarded
        /// </summary>
        public string rewardName { get; set; }
        /// <summary>
        /// The StartPosition of this reward (inclusive)
        /// </summary>
        public int startPosition { get; set; }
        /// <summary>
        /// TheEnd position for this reward (inclusive)
        /// </summary>
        public int endPosition { get; set; }
        /// <summary>
        /// The Amount of Cash that the winner will receive for achieving this reward
        /// </summary>
        public long amount { get; set; }

        /// <summary>
        /// The Amount of Medallions that the winner will receive for achieving this reward
        /// </summary>
        public long amountMedallions { get; set; }
    }

    /// <summary>
    ///     V1 Tier configuration model
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1TierConfModel
    {
        public string name { get; set; }
        /// <summary>
        /// Tier order is nullable; a missing value stays null rather than defaulting to zero.
        /// </summary>
        public int? order { get; set; }
        public string rewardName { get; set; }
        /// <summary>
        /// Minimum pot is nullable, so an absent threshold is distinct from a threshold of zero.
        /// </summary>
        public long? minimumPot { get; set; }
    }

    /// <summary>
    /// Model used for passing a user's score to the API
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1UserRankModel
    {
        /// <summary>
        /// The position of the user in the ranking
        /// </summary>
        public int position { get; set; }

        /// <summary>
        /// The score of the attempt
        /// </summary>
        public long score { get; set; }

        /// <summary>
        /// The UserId of the score - this must be a valid user id
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// URL of the user profile image
        /// </summary>
        public string imageUrl { get; set; }

        /// <summary>
        /// The user's nickname - if a user has not set a nickname, a randomly generated one will be returned instead
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// If true, the user rank row is for the current user.
        /// </summary>
        public bool? self { get; set; }
    }

    /// <summary>
    /// The UserID and Score for a user - this is the submission for a Score Entry to the WinnerRush API
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1UserScoreModel
    {
        /// <summary>
        /// Identifies the user the submitted score belongs to.
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// The raw score for this user, sent unchanged.
        /// </summary>
        public long score { get; set; }
    }

    /// <summary>
    /// Wraps a batch of user scores in a single "data" list for one submission.
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1UserScoresModel
    {
        /// <summary>
        /// May be null or empty when deserialized; callers iterating it should allow for both.
        /// </summary>
        public List<WinnerRushV1UserScoreModel> data { get; set; }
    }
}
