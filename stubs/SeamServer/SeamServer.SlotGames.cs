// Stand-in for the Seam slots backend's side of the slot games of slots-data.json and slotgames*-data.json: their entries in the supported games list and the lobby's machine configurations, from the slot games' data LoadSlotGames read.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Lists each slot game of the server's data among the supported games and as a slot machine of the lobby (sublobby "slots").</summary>
        partial void RegisterSlotGameRoutes()
        {
            foreach (var route in _routes.Where(r => string.Join("/", r.Segments) == "slots/v1/games/{gameId}/init"))
            {
                var plain = route.Handler;
                route.Handler = c => AddInitData(c, plain(c));
            }
            SpinFeatures.Add((gameId, game, reply, random) =>
            {
                // A game whose paylines have names (its data's "paylineIds", by line index) sends those names as the patterns' paylineId.
                if (game["paylineIds"] is JArray ids)
                    foreach (var pattern in reply["data"]["results"].SelectMany(r => r["winData"]["winPatterns"]))
                        pattern["paylineId"] = ids[int.Parse((string)pattern["paylineId"])];
            });
            SpinFeatures.Add(AddDoorBonus);
            SpinFeatures.Add(AddRevealedFreeSpins);
            if (!_settings.StoreCategories.TryGetValue("casino.machines", out JArray machines))
                _settings.StoreCategories["casino.machines"] = machines = new JArray();
            int order = machines.Count;
            foreach (var entry in _slotGames)
            {
                var game = entry.Value.Data;
                if (!_settings.Games.Any(g => (string)g["gameId"] == entry.Key))
                    _settings.Games.Add(new JObject { ["gameId"] = entry.Key, ["defaultCoinValue"] = 1, ["defaultBaseBet"] = game["baseBet"] });
                if (machines.Any(m => (string)m["attributeSet"]?["attributes"]?["gameId"] == entry.Key)) continue;
                machines.Add(new JObject
                {
                    ["_id"] = "machine_" + entry.Key, ["type"] = "SIMPLE", ["name"] = game["name"], ["enabled"] = true,
                    ["storeIds"] = new JArray(), ["prices"] = new JArray(),
                    ["attributeSet"] = new JObject
                    {
                        ["_id"] = "GameMachineAttributes",
                        ["attributes"] = new JObject
                        {
                            ["gameId"] = entry.Key, ["name"] = game["name"], ["type"] = "slots", ["sortOrder"] = ++order, ["isNew"] = false,
                            ["progressionId"] = "global-fdp", ["expContribution"] = "{\"spin\": 400}"
                        }
                    }
                });
            }
        }

        /// <summary>
        /// A game with a "doorBonus" (symbol, count, door values as bet multiples): when the first result shows the symbol count
        /// times or more, the doors' values (times one more per extra symbol) are shuffled with the game's random; the first is
        /// the player's pick, paid as that many bets with the spin's win, the others are what the other doors hid ("bonus" in gameSpecificKeyValues).
        /// </summary>
        private static void AddDoorBonus(string gameId, JObject game, JObject reply, System.Random random)
        {
            if (!(game["doorBonus"] is JObject doors)) return;
            var data = (JObject)reply["data"];
            var first = (JObject)data["results"][0];
            int extra = first["reelGridState"].Sum(reel => reel.Count(s => (string)s == (string)doors["symbol"])) - (int)doors["count"] + 1;
            if (extra < 1) return;
            var values = doors["values"].Select(v => (int)v * extra).OrderBy(_ => random.Next()).ToList();
            long won = values[0] * (long)reply["tokensBet"];
            first["gameSpecificKeyValues"]["bonus"] = new JObject
            {
                ["totalWin"] = won, ["pick"] = values[0], ["extraMultiplier"] = extra, ["remaining"] = new JArray(values.Skip(1))
            };
            first["winData"]["winAmount"] = (long)first["winData"]["winAmount"] + won; // the spin's win the app credits when its session completes
            data["gameSessionWin"] = (long)data["gameSessionWin"] + won;
        }

        /// <summary>
        /// A game with "reveals" (jackpotSymbol, hugeWinBets, spins and multipliers to draw from): a first result without a door bonus
        /// that pays a line of the jackpot symbol (sent first), or wins hugeWinBets bets or more, enters free spins: their count and
        /// multiplier are drawn with the game's random (sent as freespins and multiplier), and they are played at no bet, wins multiplied.
        /// </summary>
        private void AddRevealedFreeSpins(string gameId, JObject game, JObject reply, System.Random random)
        {
            if (!(game["reveals"] is JObject reveals)) return;
            var data = (JObject)reply["data"];
            var results = (JArray)data["results"];
            var first = (JObject)results[0];
            var patterns = (JArray)first["winData"]["winPatterns"];
            var jackpot = patterns.FirstOrDefault(p => (string)p["symbol"] == (string)reveals["jackpotSymbol"]);
            long won = (long)data["gameSessionWin"];
            if (first["gameSpecificKeyValues"]["bonus"] != null || results.Count > 1
                || (jackpot == null && won < (long)reveals["hugeWinBets"] * (long)reply["tokensBet"])) return;
            if (jackpot != null)
            {
                jackpot.Remove();
                patterns.Insert(0, jackpot);
            }
            int spins = (int)reveals["spins"][random.Next(reveals["spins"].Count())];
            int multiplier = (int)reveals["multipliers"][random.Next(reveals["multipliers"].Count())];
            first["nextGameState"] = "FREESPINS";
            SetFreeSpinValues(first, spins, spins, won);
            first["gameSpecificKeyValues"]["multiplier"] = multiplier;
            for (int left = spins - 1; left >= 0; left--)
            {
                var free = SpinOnce(_slotGames[gameId], (int)data["coinValue"], "FREESPINS", results.Count).Result;
                foreach (var pattern in free["winData"]["winPatterns"]) pattern["winAmount"] = (long)pattern["winAmount"] * multiplier;
                free["winData"]["winAmount"] = (long)free["winData"]["winAmount"] * multiplier;
                won += (long)free["winData"]["winAmount"];
                if (left == 0) free["nextGameState"] = "BASEGAME";
                SetFreeSpinValues(free, spins, left, won);
                free["gameSpecificKeyValues"]["multiplier"] = multiplier;
                results.Add(free);
            }
            data["gameSessionWin"] = won;
        }

        /// <summary>A game's "init" data (its own init parsers' keys, e.g. Buffalo's presentationData) joins the framework's init data.</summary>
        private Reply AddInitData(Call c, Reply reply)
        {
            if (_slotGames.TryGetValue(c.PathParams["gameId"], out SlotGame game) && game.Data["init"] is JObject init)
                ((JObject)((JObject)reply.Body)["data"]).Merge(init.DeepClone());
            return reply;
        }
    }
}
