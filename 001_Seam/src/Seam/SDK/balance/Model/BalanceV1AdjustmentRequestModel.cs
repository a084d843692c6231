/*
 * One balance adjustment sent to the service: the target balance id, the amount, the client-side
 * creation time and UUID, and optional source, game, payment and metadata fields.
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
    public class BalanceV1AdjustmentRequestModel
    {

        public BalanceV1AdjustmentRequestModel()
        {
        }

        public string balanceId {get; set;}
        /// <summary>
        /// Nullable, so an omitted amount is null rather than 0; paymentUSD follows the same rule.
        /// </summary>
        public double? value {get; set;}

        /// <summary>
        /// A non-nullable DateTime, so this is DateTime.MinValue when never set.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime clientCreatedDate {get; set;}
        public string clientUUID {get; set;}
        public string source {get; set;}
        public string gameId {get; set;}
        public double? paymentUSD {get; set;}
        public Dictionary<String, System.Object> metadata {get; set;}
    }
}
