/*
 * Fields for creating or setting a balance: a nullable value and whole-number flag, a client
 * creation date, metadata and a source.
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
    public class BalanceV1BalanceRequestModel
    {

        public BalanceV1BalanceRequestModel()
        {
        }

        public double? value {get; set;}
        public bool? wholeNumber {get; set;}

        /// <summary>
        /// A non-nullable DateTime, so it holds DateTime.MinValue when never set.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime clientCreatedDate {get; set;}
        public Dictionary<String, System.Object> metadata {get; set;}
        public string source {get; set;}
    }
}
