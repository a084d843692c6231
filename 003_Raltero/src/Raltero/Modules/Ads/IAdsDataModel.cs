/*
 * Ad settings and placement lookup. The app ID and enable flags are settable, while placements are
 * a read-only dictionary keyed by string. A placement can be fetched by ID or by a holder Type,
 * and availability is checked by Type.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Modules.Ads
{
    public interface IAdsDataModel
    {
        string                      AppId                           { get; set; }
        bool                        AdsEnabled                      { get; set; }
        bool                        RewardVideoEnabled              { get; set; }
        /// <summary>
        /// Unlike AppId, this ID has only a getter.
        /// </summary>
        string                      RewardVideoAppId                { get; }
        bool                        AdVendorRewardVideoAvailable    { get; set; }
        IDictionary<string, Placement> Placements                    { get; }
        
        Placement                   GetPlacementFor         (string placementId);
        Placement                   GetPlacementFor         (Type placementHolderType);
        bool                        IsAdAvailable           (Type placementHolderType);
    }
}
