/*
 * An immutable reward record with an id, expiry time, product, type and status, where all setters
 * are private.
 */
using System;

namespace Frame.Rewards
{
    public class RewardModel
    {
        public RewardModel(string rewardId, DateTime expireDate, RewardProduct product, string type, string status)
        {
            RewardId = rewardId;
            ExpireDate = expireDate;
            Product = product;
            Type = type;
            Status = status;
        }

        public string RewardId { get; private set; }
        public DateTime ExpireDate { get; private set; }
        public RewardProduct Product { get; private set; }
        public string Type { get; private set; }
        public string Status { get; private set; }
    }
}
