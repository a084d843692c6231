// Stand-in for the Seam slots backend's side of games3's games: Riches of Egypt's hot mode, set on a free-spins trigger with the game's seeded random over slotgames-games3-data.json.
using System;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        partial void RegisterSlotGames3Routes()
        {
            SpinFeatures.Add(HotMode);
        }

        /// <summary>A spin entering free spins plays them in hot mode ("HotMode" on its result) with the chance freeSpins.hotMode.</summary>
        private static void HotMode(string gameId, JObject game, JObject reply, Random random)
        {
            var chance = game["freeSpins"]?["hotMode"];
            var first = reply["data"]["results"][0];
            if (chance == null || (string)first["nextGameState"] != "FREESPINS") return;
            first["gameSpecificKeyValues"]["HotMode"] = random.NextDouble() < (double)chance;
        }
    }
}
