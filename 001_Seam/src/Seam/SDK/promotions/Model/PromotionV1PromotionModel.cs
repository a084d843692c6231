/*
 * JSON-serializable promotion record sent as the body of createPromotion and updatePromotion, and
 * returned by create, read, update and search. The from and to fields carry
 * JsonIsoDateTimeConverter, action nests a PromotionV1ActionModel, and images maps keys to
 * arbitrary values. When unset, enabled is false and priority is 0.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Model
{
    [JsonSerialization]
    public class PromotionV1PromotionModel
    {
        public PromotionV1PromotionModel()
        {
        }
        public string _id {get;set;}
        public string name {get;set;}
        public string type {get;set;}
        public bool enabled {get;set;}
        public int priority {get;set;}
        public string description {get;set;}
        [JsonIsoDateTimeConverter]
        public DateTime from {get;set;}
        [JsonIsoDateTimeConverter]
        public DateTime to {get;set;}
        public string condition {get;set;}
        public Seam.SDK.promotions.Model.PromotionV1ActionModel action {get;set;}
        public Dictionary<string, object> images {get;set;}
    }
}
