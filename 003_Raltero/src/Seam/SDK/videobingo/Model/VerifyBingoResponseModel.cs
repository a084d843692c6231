/*
 * Video bingo verification response, carrying the outcome as a free-form result dictionary.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    [JsonSerialization]
    public class VerifyBingoResponseModel
    {
        public VerifyBingoResponseModel()
        {
        }

        public Dictionary<string, object> result { get; set; }
    }
}
