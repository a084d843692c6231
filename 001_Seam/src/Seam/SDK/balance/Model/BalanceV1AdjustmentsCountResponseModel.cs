/*
 * Wraps a single adjustment count; count is a nullable double, so a missing count is null rather
 * than zero.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.balance.Model
{
    [JsonSerialization]
    public class BalanceV1AdjustmentsCountResponseModel
    {

        public BalanceV1AdjustmentsCountResponseModel()
        {
        }

        public double? count {get; set;}
    }
}
