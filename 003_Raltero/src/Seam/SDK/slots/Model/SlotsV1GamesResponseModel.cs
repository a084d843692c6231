/*
 * Describes the games listing: each entry holds a game id with its default coin value and base
 * bet, and the response type is simply a list of those entries.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1GameInfoModel
    {
        public SlotsV1GameInfoModel()
        {
        }

        public string gameId { get; set; }

        public int defaultCoinValue { get; set; }

        public int defaultBaseBet { get; set; }
    }

    public class SlotsV1GamesResponseModel : List<SlotsV1GameInfoModel>
    {
        public SlotsV1GamesResponseModel()
        {
        }
    }
}
