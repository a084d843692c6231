// Stand-in for the Seam slots backend's game features: free-spin retriggers and the free-spin multiplier, on the free spins the slot spin draws (keys under the game's "freeSpins" in slots-data.json);
// the token fairy's configuration in a game's init data and its token award on a spin (slotfeatures-data.json).
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        partial void RegisterSlotFeatureRoutes()
        {
            SpinFeatures.Add(FreeSpinRetriggersAndMultiplier);
            // A game's init data carries its "mtf" section (the token fairy's award configuration) when slotfeatures-data.json has one for it.
            string file = SeamServerSettings.FindBeside("slotfeatures-data.json");
            var features = file == null ? new JObject() : JObject.Parse(File.ReadAllText(file));
            var mtf = (JObject)features["mtf"] ?? new JObject();
            SpinFeatures.Add((gameId, game, reply, random) => TokenFairyTokenAward(mtf[gameId], features["tokenAward"]?[gameId], reply, random));
            foreach (var route in _routes.Where(r => string.Join("/", r.Segments) == "slots/v1/games/{gameId}/init"))
            {
                var init = route.Handler;
                route.Handler = c =>
                {
                    var reply = init(c);
                    if (reply.Body is JObject body && body["data"] is JObject data && mtf[c.PathParams["gameId"]] != null) data["mtf"] = mtf[c.PathParams["gameId"]].DeepClone();
                    return reply;
                };
            }
        }

        /// <summary>
        /// The token fairy's token award: on a base-game spin without a win (the app's no-win condition leaves such a spin to the fairy), with tokenAward.chance,
        /// 1 to tokenAward.maxTokens tokens, each drawn in one of the game's award categories (its range in bets, an open
        /// range up to twice its minimum), sent as the result's "mtf" value and paid with the session's win.
        /// </summary>
        private static void TokenFairyTokenAward(JToken mtf, JToken award, JObject reply, Random random)
        {
            var results = (JArray)reply["data"]["results"];
            if (mtf == null || award == null || results.Count > 1 || (long)results[0]["winData"]["winAmount"] > 0 || random.NextDouble() >= (double)award["chance"]) return;
            var ranges = mtf["tokenAwardConfig"]["rewardsCategory"].SelectMany(group => ((JObject)group).Properties().Select(p => p.Value)).ToList();
            long bet = (long)reply["tokensBet"];
            var tokens = Enumerable.Range(0, 1 + random.Next((int)award["maxTokens"])).Select(_ =>
            {
                var range = ranges[random.Next(ranges.Count)];
                int min = (int)range["RangeMin"];
                return bet * random.Next(min, (int?)range["RangeMax"] ?? 2 * min);
            }).ToList();
            results[0]["gameSpecificKeyValues"]["mtf"] = new JObject { ["award"] = "TOKEN", ["token"] = new JArray(tokens) };
            reply["data"]["gameSessionWin"] = (long)reply["data"]["gameSessionWin"] + tokens.Sum();
        }

        /// <summary>
        /// Replays the free spins of a spin that entered them: each free spin's wins are multiplied by
        /// freeSpins.multiplier (shown on every free-spin result), and a free spin showing freeSpins.retrigger.count
        /// scatters adds freeSpins.retrigger.spins to the spins left (more spins are drawn as needed). The remaining
        /// counts, the running total and the session win follow.
        /// </summary>
        private void FreeSpinRetriggersAndMultiplier(string gameId, JObject data, JObject reply, Random random)
        {
            var freeSpins = data["freeSpins"];
            var results = (JArray)reply["data"]["results"];
            if (freeSpins == null || (freeSpins["multiplier"] == null && freeSpins["retrigger"] == null) || (string)results[0]["nextGameState"] != "FREESPINS")
            {
                return;
            }
            int multiplier = (int?)freeSpins["multiplier"] ?? 1;
            int retriggerCount = (int?)freeSpins["retrigger"]?["count"] ?? int.MaxValue, retriggerSpins = (int?)freeSpins["retrigger"]?["spins"] ?? 0;
            string scatter = (string)freeSpins["symbol"];
            int awarded = (int)freeSpins["spins"], left = awarded, coinValue = (int)reply["data"]["coinValue"];
            long won = (long)results[0]["winData"]["winAmount"];
            if (freeSpins["multiplier"] != null) results[0]["gameSpecificKeyValues"]["multiplier"] = multiplier;

            for (int index = 1; left > 0; index++)
            {
                if (index == results.Count) results.Add(SpinOnce(_slotGames[gameId], coinValue, "FREESPINS", index).Result);
                var result = (JObject)results[index];
                var winData = (JObject)result["winData"];
                foreach (var pattern in winData["winPatterns"]) pattern["winAmount"] = (long)pattern["winAmount"] * multiplier;
                winData["winAmount"] = (long)winData["winAmount"] * multiplier;
                won += (long)winData["winAmount"];
                left--;
                if (result["reelGridState"].Sum(reel => reel.Count(s => (string)s == scatter)) >= retriggerCount) left += retriggerSpins;
                result["nextGameState"] = left == 0 ? "BASEGAME" : "FREESPINS";
                SetFreeSpinValues(result, awarded, left, won);
                if (freeSpins["multiplier"] != null) result["gameSpecificKeyValues"]["multiplier"] = multiplier;
            }
            reply["data"]["gameSessionWin"] = won;
        }
    }
}
