/*
 * Outcome of a batch of adjustments: the successful ones as response models, the failed ones as
 * their original request models, and a dictionary of exceptions.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.balance.Model
{
    [JsonSerialization]
    public class BalanceV1PostAdjustmentsResponseModel
    {

        public BalanceV1PostAdjustmentsResponseModel()
        {
        }

        public List<BalanceV1AdjustmentResponseModel> adjusted {get; set;}
        public List<BalanceV1AdjustmentRequestModel> failed {get; set;}
        public Dictionary<String, System.Object> exceptions {get; set;}
    }
}
