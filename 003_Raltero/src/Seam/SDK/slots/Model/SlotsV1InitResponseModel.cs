/*
 * Init response body shared by init and initGame, holding the server's reply as a free-form data
 * dictionary.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1InitResponseModel
    {
        public SlotsV1InitResponseModel()
        {
        }

        public Dictionary<string, object> data { get; set; }
    }
}
