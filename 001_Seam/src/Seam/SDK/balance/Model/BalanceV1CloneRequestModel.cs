/*
 * Identifies the balance to clone by provider, app, entity type, entity id and balance type, plus
 * an optional source string.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.balance.Model
{
    [JsonSerialization]
    public class BalanceV1CloneRequestModel
    {

        public BalanceV1CloneRequestModel()
        {
        }

        public string idProvider {get; set;}
        public string appId {get; set;}
        public string entityType {get; set;}
        public string entityId {get; set;}
        public string balanceType {get; set;}
        public string source {get; set;}
    }
}
