// Stand-in for the Seam slots backend's side of Wild Kingdom, Magic Money and Monte Carlo: hot reels, magic coin respins with jackpots, free spins with a wild reel, drawn with the game's seeded random over slotgames-games4-data.json.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        partial void RegisterSlotGames4Routes()
        {
            SpinFeatures.Add(HotReels);
            SpinFeatures.Add(MagicCoins);
            SpinFeatures.Add(WildReelFreeSpins);
        }

        /// <summary>
        /// Hot reels: with hotReels.chance a spin turns 1 to hotReels.most of hotReels.reels (counted from 1) hot, named after the
        /// result's reel grid id ("HOTREELS_24"); hotReels.symbol on a hot reel is wild, and the result's lines are paid again.
        /// </summary>
        private void HotReels(string gameId, JObject data, JObject reply, Random random)
        {
            var hot = data["hotReels"];
            if (hot == null || random.NextDouble() >= (double)hot["chance"]) return;
            var reels = hot["reels"].Select(r => (int)r).OrderBy(_ => random.Next()).Take(1 + random.Next((int)hot["most"])).OrderBy(r => r).ToList();
            var result = (JObject)reply["data"]["results"][0];
            result["reelGridId"] = "HOTREELS_" + string.Concat(reels);
            PayAgain(gameId, reply, result, (reel, symbol) => symbol == (string)hot["symbol"] && reels.Contains(reel + 1));
        }

        /// <summary>
        /// Magic coins: a spin showing magicCoins.symbol magicCoins.count times or more locks each coin with a prize (a drawn multiple of
        /// the bet, or a jackpot by its chance: its multiple of the bet, nothing below its minBet) and enters respins ("RESPINS" results):
        /// each draws the reels again and locks the new coins; magicCoins.respins are left, renewed by a new coin, until none are left or
        /// every cell holds a coin. Each result carries respins (left), lockedSymbols and respinsTotalWin; the coins join the session's win.
        /// </summary>
        private void MagicCoins(string gameId, JObject data, JObject reply, Random random)
        {
            var coins = data["magicCoins"];
            var results = (JArray)reply["data"]["results"];
            if (coins == null || results[0]["reelGridState"].Sum(reel => reel.Count(s => (string)s == (string)coins["symbol"])) < (int)coins["count"]) return;
            var game = _slotGames[gameId];
            long bet = (long)reply["tokensBet"], total = 0;
            int left = (int)coins["respins"];
            var locked = new JArray();
            var last = (JObject)results[0];
            while (true)
            {
                bool landed = false;
                foreach (var (x, y) in last["reelGridState"].SelectMany((reel, x) => reel.Select((s, y) => (string)s == (string)coins["symbol"] ? (x, y) : (-1, -1))).Where(c => c.Item1 >= 0).ToList())
                {
                    if (locked.Any(c => (int)c["x"] == x && (int)c["y"] == y)) continue;
                    var jackpot = ((JObject)coins["jackpots"]).Properties().FirstOrDefault(j => random.NextDouble() < (double)j.Value["chance"]);
                    long prize = jackpot == null ? bet * (long)coins["prizes"][random.Next(coins["prizes"].Count())]
                        : bet >= ((long?)jackpot.Value["minBet"] ?? 0) ? bet * (long)jackpot.Value["multiplier"] : 0;
                    locked.Add(new JObject { ["x"] = x, ["y"] = y, ["prize"] = prize, ["jp"] = jackpot?.Name ?? "NONE" });
                    total += prize;
                    landed = true;
                }
                if (last != results[0]) left = landed ? (int)coins["respins"] : left - 1;
                if (locked.Count == game.Strips.Length * game.Rows) left = 0;
                var values = (JObject)last["gameSpecificKeyValues"];
                values["respins"] = left;
                values["lockedSymbols"] = locked.DeepClone();
                values["respinsTotalWin"] = total;
                last["nextGameState"] = left > 0 ? "RESPINS" : "BASEGAME";
                if (left == 0) break;
                last = SpinOnce(game, (int)reply["data"]["coinValue"], "RESPINS", results.Count).Result;
                last["winData"] = new JObject { ["winAmount"] = 0, ["winPatterns"] = new JArray() }; // respins pay their coins only
                results.Add(last);
            }
            reply["data"]["gameSessionWin"] = (long)reply["data"]["gameSessionWin"] + total;
        }

        /// <summary>Free spins with a wild reel: each free spin turns one of wildReel.reels into wildReel.symbol (sent as wildReels), wild on its lines, and is paid again.</summary>
        private void WildReelFreeSpins(string gameId, JObject data, JObject reply, Random random)
        {
            var wild = data["wildReel"];
            if (wild == null) return;
            var results = reply["data"]["results"];
            long running = (long)results[0]["winData"]["winAmount"];
            foreach (JObject result in results.Where(r => (string)r["gameState"] == "FREESPINS"))
            {
                int reel = (int)wild["reels"][random.Next(wild["reels"].Count())];
                foreach (JValue cell in result["reelGridState"][reel]) cell.Value = (string)wild["symbol"];
                result["gameSpecificKeyValues"]["wildReels"] = new JArray(reel);
                PayAgain(gameId, reply, result, (r, symbol) => symbol == (string)wild["symbol"]);
                result["gameSpecificKeyValues"]["runningTotalWin"] = running += (long)result["winData"]["winAmount"];
            }
        }

        /// <summary>Pays a result's paylines again, a wild cell standing for the line's first other symbol, and moves the session's win by the difference.</summary>
        private void PayAgain(string gameId, JObject reply, JObject result, Func<int, string, bool> wild)
        {
            var game = _slotGames[gameId];
            var grid = result["reelGridState"].Select(reel => reel.Select(s => (string)s).ToArray()).ToArray();
            long coinValue = (long)reply["data"]["coinValue"];
            var wins = PayLines(game, grid, wild);
            long won = wins.Sum(w => w.Pay * coinValue);
            var patterns = new JArray(wins.Select(w => w.Pattern(coinValue)));
            reply["data"]["gameSessionWin"] = (long)reply["data"]["gameSessionWin"] + won - (long)result["winData"]["winAmount"];
            result["winData"] = new JObject { ["winAmount"] = won, ["winPatterns"] = patterns };
        }
    }
}
