/*
 * One page of balance search results, with skip, limit, count and total paging numbers and the
 * balances in data.
 */
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.balance.Model
{
    [JsonSerialization]
    public class BalanceV1BalanceSearchResponseModel
    {

        public BalanceV1BalanceSearchResponseModel()
        {
        }

        /// <summary>
        /// Unlike most models here, these numbers are plain doubles, so they default to 0 rather
        /// than null.
        /// </summary>
        public double skip {get; set;}
        public double limit {get; set;}
        public double count {get; set;}
        public double total {get; set;}
        public List<BalanceV1BalanceResponseModel> data {get; set;}
    }
}
