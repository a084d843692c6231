/*
 * Adjustment as returned by the service. It repeats the request fields and adds a server id, uuid,
 * timestamp and resulting balance value, plus snapshots of the balance before and after the
 * change.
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
    public class BalanceV1AdjustmentResponseModel
    {

        public BalanceV1AdjustmentResponseModel()
        {
        }

        public string id {get; set;}
        public double? value {get; set;}
        public string uuid {get; set;}
        public string clientUUID {get; set;}

        /// <summary>
        /// Both DateTime fields are non-nullable and read as DateTime.MinValue when never set,
        /// unlike the nullable numeric fields.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime clientCreatedDate {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime timestamp {get; set;}
        public double? paymentUSD {get; set;}
        public Dictionary<String, System.Object> metadata {get; set;}
        public double? balanceValue {get; set;}
        public string source {get; set;}
        public string gameId {get; set;}
        /// <summary>
        /// These snapshots use the same model as a plain balance lookup, so their fields mean the
        /// same thing.
        /// </summary>
        public BalanceV1BalanceResponseModel preAdjustmentBalance {get; set;}
        public BalanceV1BalanceResponseModel postAdjustmentBalance {get; set;}
    }
}
