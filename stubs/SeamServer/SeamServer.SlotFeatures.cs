// Stand-in for the Seam slots backend's game features: free-spin retriggers and the free-spin multiplier, on the free spins the slot spin draws (keys under the game's "freeSpins" in slots-data.json);
// the token fairy's configuration in a game's init data and its token award on a spin (slotfeatures-data.json);
// respins with locking stacked reels and the pick bonus (a game's "respins" and "picks" in slotgames-features-data.json).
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
            SpinFeatures.Add(Respins);
            SpinFeatures.Add(PickBonus);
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
        /// range up to twice its minimum), sent as the result's "mtf" value and as its win, paid with the session's win.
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
            results[0]["winData"]["winAmount"] = tokens.Sum(); // the spin's win the app credits when its session completes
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

        /// <summary>
        /// Respins: a first result whose reel 0 shows respins.symbol on every row enters them ("RESPIN" results). Reel 0 and each
        /// reel that lands fully stacked (the first new one per respin, sent as respinStack) keep their stops; the other reels are
        /// drawn again. respins.spins respins, renewed by each new locked reel, until none are left or every reel is locked.
        /// </summary>
        private void Respins(string gameId, JObject data, JObject reply, Random random)
        {
            var results = (JArray)reply["data"]["results"];
            string symbol = (string)data["respins"]?["symbol"];
            bool Stacked(JToken result, int reel) => result["reelGridState"][reel].All(s => (string)s == symbol);
            if (symbol == null || !Stacked(results[0], 0)) return;
            var game = _slotGames[gameId];
            int spins = (int)data["respins"]["spins"], left = spins, coinValue = (int)reply["data"]["coinValue"];
            long won = (long)reply["data"]["gameSessionWin"];
            var locked = new System.Collections.Generic.List<int> { 0 };
            var last = (JObject)results[0];
            while (true)
            {
                var values = (JObject)last["gameSpecificKeyValues"];
                values["respinsRemaining"] = left;
                values["runningTotalWin"] = won;
                last["nextGameState"] = left > 0 ? "RESPIN" : "BASEGAME";
                if (left == 0) break;
                var held = new HeldStops(last["stopPositions"].Select(s => (int)s).ToArray(), locked, random);
                var respin = SpinOnce(new SlotGame { Data = game.Data, Strips = game.Strips, Rows = game.Rows, Paylines = game.Paylines, Random = held }, coinValue, "RESPIN", results.Count);
                last = respin.Result;
                results.Add(last);
                won += respin.Won;
                left--;
                int stack = Enumerable.Range(0, game.Strips.Length).FirstOrDefault(reel => !locked.Contains(reel) && Stacked(last, reel), -1);
                if (stack < 0) continue;
                locked.Add(stack);
                last["gameSpecificKeyValues"]["respinStack"] = new JObject { ["reel"] = stack };
                left = locked.Count == game.Strips.Length ? 0 : spins;
            }
            reply["data"]["gameSessionWin"] = won;
        }

        /// <summary>Draws the stops of a respin: a locked reel keeps its stop, the others are drawn with the game's random.</summary>
        private sealed class HeldStops : Random
        {
            private readonly int[] _stops;
            private readonly System.Collections.Generic.List<int> _locked;
            private readonly Random _random;
            private int _reel;
            public HeldStops(int[] stops, System.Collections.Generic.List<int> locked, Random random) { _stops = stops; _locked = locked; _random = random; }
            public override int Next(int maxValue) { int reel = _reel++; return _locked.Contains(reel) ? _stops[reel] : _random.Next(maxValue); }
        }

        /// <summary>
        /// The pick bonus: a first result showing picks.symbol picks.count times or more gets "picks": the boxes the player opens, in
        /// order (kinds drawn by picks.weights, never a foul first, at most picks.boxes, ending at a foul), each with its values
        /// (prizes as bet multiples: a prize, a star's running count, a foul's prize and the 3 it hid, a party saver's 4 hidden,
        /// the DJ's 3 rounds of a prize and 2 hidden, the balloons' prize and 4 hidden then a multiplier 1-5 and 4 hidden),
        /// and the total: every box's pay plus the star bonus of each picks.stars tier reached, paid with the session's win.
        /// </summary>
        private static void PickBonus(string gameId, JObject data, JObject reply, Random random)
        {
            var picks = data["picks"];
            var first = (JObject)reply["data"]["results"][0];
            if (picks == null || first["reelGridState"].Sum(reel => reel.Count(s => (string)s == (string)picks["symbol"])) < (int)picks["count"]) return;
            long bet = (long)reply["tokensBet"];
            var prizes = picks["prizes"].Select(p => bet * (long)p).ToList();
            long Prize() => prizes[random.Next(prizes.Count)];
            JArray Prizes(int count) => new JArray(Enumerable.Range(0, count).Select(_ => Prize()));
            JObject Round(int missed) => new JObject { ["tokens"] = Prize(), ["tokens_missed"] = Prizes(missed) };
            var kinds = ((JObject)picks["weights"]).Properties().ToList();
            var order = new JArray();
            long total = 0;
            int stars = 0;
            string kind = null;
            while (order.Count < (int)picks["boxes"] && kind != "FOUL")
            {
                int draw = random.Next(kinds.Sum(k => (int)k.Value));
                kind = kinds.First(k => (draw -= (int)k.Value) < 0).Name;
                if (kind == "FOUL" && order.Count == 0) { kind = null; continue; }
                var box = kind == "STAR" ? new JObject { ["count"] = ++stars }
                    : kind == "PRIZE" ? new JObject { ["tokens"] = Prize() }
                    : kind == "FOUL" ? Round(3)
                    : kind == "FAKE_FOUL" ? new JObject { ["missedTokens"] = Prizes(4) }
                    : kind == "DJ_BONUS" ? new JObject { ["rounds"] = new JArray(Round(2), Round(2), Round(2)) }
                    : new JObject { ["rounds"] = new JArray(Round(4), new JObject { ["multiplier"] = 1 + random.Next(5), ["multipliers_missed"] = new JArray(Enumerable.Range(0, 4).Select(_ => 1 + random.Next(5))) }) };
                long pay = box["tokens"] != null ? (long)box["tokens"] : box["rounds"]?.Sum(r => (long?)r["tokens"] ?? 0) ?? 0;
                total += pay * ((long?)box["rounds"]?.Last["multiplier"] ?? 1);
                order.Add(new JObject { [kind] = box });
            }
            total += ((JObject)picks["stars"]).Properties().Where(tier => stars >= int.Parse(tier.Name)).Sum(tier => bet * (long)tier.Value);
            first["gameSpecificKeyValues"]["picks"] = new JObject { ["totalWin"] = total, ["pickOrder"] = order };
            reply["data"]["gameSessionWin"] = (long)reply["data"]["gameSessionWin"] + total;
        }
    }
}
