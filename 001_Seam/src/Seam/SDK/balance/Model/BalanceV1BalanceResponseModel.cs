/*
 * A balance as returned by the service: its id, value, whole-number flag and version, its created,
 * updated and client dates, metadata and source, and clone links to and from other balances with
 * the cloned value.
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
    public class BalanceV1BalanceResponseModel
    {

        public BalanceV1BalanceResponseModel()
        {
        }

        public string id {get; set;}
        public double? value {get; set;}
        public bool? wholeNumber {get; set;}

        /// <summary>
        /// All four DateTime fields are non-nullable, so any date the response leaves unset reads
        /// as DateTime.MinValue.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime created {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime updated {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime clientCreatedDate {get; set;}
        public double? version {get; set;}
        public Dictionary<String, System.Object> metadata {get; set;}
        public string source {get; set;}
        /// <summary>
        /// Clone fields link balances in both directions; cloneDate and clonedValue belong to the
        /// same clone record.
        /// </summary>
        public string clonedFromBalanceId {get; set;}
        public string clonedToBalanceId {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime cloneDate {get; set;}
        public double? clonedValue {get; set;}
    }
}
