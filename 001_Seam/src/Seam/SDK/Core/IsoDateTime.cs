/*
 * Wraps a DateTime so the JSON layer reads and writes it under an "@ISODate" key through an ISO
 * date converter.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.Core
{

[JsonSerialization]
public class IsoDateTime
{
    [JsonProperty("@ISODate")]
    [JsonIsoDateTimeConverter]
    public DateTime IsoDate { get; private set; }

    public IsoDateTime() {}

    public IsoDateTime(DateTime IsoDate) {
        this.IsoDate = IsoDate;
    }
}

}
