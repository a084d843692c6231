/*
 * Holds bonus timing state: five DateTime fields tagged JsonIsoDateTimeConverter and a nullable
 * streak counter.
 */
using Seam.SDK.Utils.Json;
using System;

namespace Seam.SDK.bonus.Model
{
    [JsonSerialization]
    public class BonusV1UpdatableBonus
    {
        [JsonIsoDateTimeConverter]
        public DateTime nextTime { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime lastTime { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime lastClaim { get; set; }

        /// <summary>
        /// This is the only nullable field here; the DateTime fields are value types, so they
        /// always hold a value.
        /// </summary>
        public Nullable<int> streak {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime created {get; set;}

        [JsonIsoDateTimeConverter]
        public DateTime updated {get; set;}
    }
}
