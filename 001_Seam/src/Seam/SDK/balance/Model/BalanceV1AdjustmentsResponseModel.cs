/*
 * A list of adjustment response models; as a List subclass it is filled and enumerated like any
 * List.
 */
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.balance.Model
{
    public class BalanceV1AdjustmentsResponseModel:List<BalanceV1AdjustmentResponseModel> 
    {
        public BalanceV1AdjustmentsResponseModel()
        {
        }
    
    }
}
