/*
 * Plain data holders that carry SDK error and reward-placement data into the rewarded-video
 * service. Their fields are private and set only in the constructors, so values stay fixed after
 * creation. ToString joins the fields with " : " for logging.
 */
using Raltero.Common.Logger;
using Raltero.Modules.Ads.Constants;

namespace Raltero.Modules.Ads
{
    public class AdsNativeError
    {

        private string description;
        private int code;

        /// <summary>
        /// getErrorCode and getCode both return the same code field.
        /// </summary>
        public int getErrorCode()
        {
            return code;
        }

        public string getDescription()
        {
            return description;
        }

        public int getCode()
        {
            return code;
        }

        public AdsNativeError(int errorCode, string errorDescription)
        {
            code = errorCode;
            description = errorDescription;
        }

        public override string ToString()
        {
            return code + " : " + description;
        }
    }

    public class AdsNativePlacement
    {

        private string rewardName;
        private int rewardAmount;
        private string placementName;
        public AdsNativePlacement(string placementName, string rewardName, int rewardAmount)
        {
            this.placementName = placementName;
            this.rewardName = rewardName;
            this.rewardAmount = rewardAmount;
        }

        public string getRewardName()
        {
            return rewardName;
        }

        public int getRewardAmount()
        {
            return rewardAmount;
        }
        public string getPlacementName()
        {
            return placementName;
        }

        public override string ToString()
        {
            // For example, placement "Main", reward "Coins" and amount 5 give "Main : Coins : 5".
            return placementName + " : " + rewardName + " : " + rewardAmount;
        }
    }
}
