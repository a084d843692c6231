/*
 * JSON-mapped entries of the free-medallion feature config: a location name, the ISO date on which
 * its medallion is offered and the gift id redeemed for it. The list type deserializes the whole
 * array.
 */
using Seam.SDK.Utils.Json;
using System.Collections.Generic;
using System;

namespace Raltero.Modules.FreeMedallions
{
    [JsonSerialization]
    public class FreeMedallionConfig
    {
        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("date"), JsonIsoDateTimeConverter]
        public DateTime Date { get; set; }

        [JsonProperty("giftId")]
        public string GiftId { get; set; }
    }

    public class FreeMedallionConfigsList : List<FreeMedallionConfig> {}
}
