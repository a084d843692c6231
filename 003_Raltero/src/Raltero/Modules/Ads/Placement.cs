/*
 * Per-placement state for the Seam reward-id cycle: request a RewardId, show the ad, claim, then
 * request again.
 */
using Frame.RalteroEvent;
using Raltero.Common.Logger;
using Raltero.Modules.Ads.Constants;
using Modules.Game.Scripts.Interface;

namespace Raltero.Modules.Ads
{
    public class Placement
    {
        public string RewardId { get; set; }
        public int AwardValue { get; set; }
        public bool PlacementEnabled { get; set; }
        public string PlacementId   { get; private set; }
        public System.Type PlacementHolderType { get; set; }
        public bool isRequesting { get; set; }
        public bool isClaiming { get; set; }
        
        
        
        public Placement(string placementId)
        {
            PlacementId = placementId;
        }

        /// <summary>
        /// True only when a RewardId exists and no claim is running. For example, RewardId "abc"
        /// with isClaiming true gives false. A pending request also reads as unavailable, because
        /// RequestRewardId empties RewardId first.
        /// </summary>
        public bool isRewardIdAvailable()
        {
            return (isClaiming == false && string.IsNullOrEmpty(RewardId) == false);
        }
    }
}
