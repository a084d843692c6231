/*
 * Keeps the ad settings and a dictionary of placements keyed by placement id. A placement is
 * created the first time its id is asked for and can later be found by the holder type assigned to
 * it. Reward-video availability combines the vendor flag with that type lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Frame.Logger;

namespace Raltero.Modules.Ads
{
    public class AdsDataModel : IAdsDataModel
    {
        public string AppId { get; set; }
        public bool AdsEnabled { get; set; }
        public bool RewardVideoEnabled { get; set; }
        public string RewardVideoAppId { get; private set; }

        public bool AdVendorRewardVideoAvailable { get; set; }

        public IDictionary<string, Placement> Placements { get; private set; }

        public AdsDataModel()
        {
            Placements = new Dictionary<string, Placement>();
        }
        /// <summary>
        /// Never returns null for a non-null id. An unknown id gets a new Placement stored first,
        /// so repeated calls with the same id return the same instance.
        /// </summary>
        public Placement GetPlacementFor(string placementId)
        {
            RalteroLog.AdsLog("@GetPlacementFor placementId = " + placementId);
            //Check if we know the placement, or we need to add it on request
            if (!Placements.ContainsKey(placementId))
            {
                Placements.Add(placementId, new Placement(placementId));
                RalteroLog.AdsLog("@GetPlacementFor - Adding new placement (" + placementId + ") to list.");
            }
            return Placements[placementId];
        }

        /// <summary>
        /// Scans every placement and returns the first whose holder type equals the given type
        /// exactly, or null if none matches.
        /// </summary>
        public Placement GetPlacementFor(System.Type placementHolderType)
        {
            foreach (KeyValuePair<string, Placement> placement in Placements)
            {
                if (placement.Value.PlacementHolderType == placementHolderType)
                {
                    return placement.Value;
                }
            }
            return null;
        }
        
        /// <summary>
        /// True only when all three hold: the vendor flag is set, a placement exists for the type,
        /// and that placement's reward id is non-empty.
        /// </summary>
        public bool IsAdAvailable(Type placementHolderType)
        {
            if (AdVendorRewardVideoAvailable == false)
            {
                return false;
            }
            Placement placement = GetPlacementFor(placementHolderType);
            return placement != null && string.IsNullOrEmpty(placement.RewardId) == false;
        }
    }
}
