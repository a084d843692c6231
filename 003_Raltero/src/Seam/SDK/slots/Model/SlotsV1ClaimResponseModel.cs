/*
 * Claim response body, deserialized only on an Ok status, holding the resulting 64-bit token
 * balance.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1ClaimResponseModel
    {
        public SlotsV1ClaimResponseModel()
        {
        }

        public Int64 tokenBalance { get; set; }
    }
}
