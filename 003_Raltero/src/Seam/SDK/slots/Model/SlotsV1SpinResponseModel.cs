/*
 * Spin response body for spin and freeSpin: the game id, a free-form data dictionary, and 64-bit
 * token counts for the amount bet, the amount won and the resulting balance.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1SpinResponseModel
    {
        public SlotsV1SpinResponseModel()
        {
        }

        public string gameId { get; set; }

        public Dictionary<string, object> data { get; set; }

        public Int64 tokensBet { get; set; }

        public Int64 tokensWon { get; set; }

        public Int64 tokenBalance { get; set; }
    }
}
