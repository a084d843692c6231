// Stand-in for the Seam slots backend: game init (reel strips, paylines, paytable, bets) and spins drawn over the reel strips in slots-data.json and the games' slotgames*-data.json files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        public const string SlotsDataFileName = "slots-data.json";
        /// <summary>The games' own data files beside slots-data.json (slotgames-data.json, slotgames-more-data.json), read in name order.</summary>
        public const string SlotGamesDataFilePattern = "slotgames*-data.json";

        /// <summary>Game id -> its data from slots-data.json and the random its stops are drawn with.</summary>
        private Dictionary<string, SlotGame> _slotGames;

        private sealed class SlotGame
        {
            public JObject Data;
            public Random Random;
            public string[][] Strips;
            public int Rows;
            public int[][] Paylines;
        }

        partial void RegisterSlotRoutes()
        {
            _slotGames = LoadSlotGames();
            Map("GET", "/slots/v1/games/{gameId}/init", c => new Reply(200, new JObject { ["data"] = InitData(SlotGameOf(c)) }));
            Map("POST", "/slots/v1/games/{gameId}/init", c => { RequireUser(c); return new Reply(200, new JObject { ["data"] = InitData(SlotGameOf(c)) }); });
            Map("POST", "/slots/v1/games/{gameId}/spin", Spin);
        }

        private static Dictionary<string, SlotGame> LoadSlotGames()
        {
            var games = new Dictionary<string, SlotGame>();
            foreach (string path in new[] { SeamServerSettings.FindBeside(SlotsDataFileName) }.Where(p => p != null).Concat(SlotGamesDataFiles()))
            foreach (var entry in (JObject)JObject.Parse(File.ReadAllText(path))["games"])
            {
                var data = (JObject)entry.Value;
                games[entry.Key] = new SlotGame
                {
                    Data = data,
                    Random = new Random((int?)data["seed"] ?? 0),
                    Strips = data["reelStrips"].Select(s => s.Select(x => (string)x).ToArray()).ToArray(),
                    Rows = (int?)data["rows"] ?? 3,
                    Paylines = data["paylines"].Select(l => l.Select(x => (int)x).ToArray()).ToArray()
                };
            }
            return games;
        }


        /// <summary>The games' own data files (<see cref="SlotGamesDataFilePattern"/>) beside slots-data.json, in name order.</summary>
        private static IEnumerable<string> SlotGamesDataFiles()
        {
            string slotsData = SeamServerSettings.FindBeside(SlotsDataFileName);
            return slotsData == null ? Enumerable.Empty<string>() : Directory.GetFiles(Path.GetDirectoryName(slotsData), SlotGamesDataFilePattern).OrderBy(p => p, StringComparer.Ordinal);
        }

        private SlotGame SlotGameOf(Call c)
        {
            string gameId = c.PathParams["gameId"];
            if (!_slotGames.TryGetValue(gameId, out SlotGame game))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown slot game '{gameId}'");
            return game;
        }

        /// <summary>The init data the init parser reads; paytable counts and pays are strings, as it parses them.</summary>
        private static JObject InitData(SlotGame game)
        {
            var paytable = new JObject();
            foreach (var symbol in (JObject)game.Data["paytable"])
                paytable[symbol.Key] = new JArray(symbol.Value.Select(p => new JObject { ["amount"] = ((int)p["amount"]).ToString(), ["pay"] = ((long)p["pay"]).ToString() }));
            return new JObject
            {
                ["reelStrips"] = new JObject { [(string)game.Data["reelGridId"]] = game.Data["reelStrips"].DeepClone() },
                ["defaultReelStops"] = new JArray(game.Strips.Select(_ => 0)),
                ["baseBet"] = game.Data["baseBet"].DeepClone(),
                ["allowedMultipliers"] = game.Data["allowedMultipliers"].DeepClone(),
                ["paytable"] = paytable,
                ["paylines"] = game.Data["paylines"].DeepClone()
            };
        }

        /// <summary>
        /// Takes the bet (betAmount, else coinValue x baseBet) from the token balance, draws one result (and the free
        /// spins it triggers, played at no bet), credits the session's win and answers it in the spin response shape.
        /// </summary>
        private Reply Spin(Call c)
        {
            User user = RequireUser(c);
            SlotGame game = SlotGameOf(c);
            var body = c.Json();
            int coinValue = (int?)body["coinValue"] ?? 1;
            int baseBet = (int?)body["baseBet"] ?? (int)game.Data["baseBet"];
            long bet = (long?)body["betAmount"] ?? (long)coinValue * baseBet;
            if (bet <= 0) throw new SeamFault(400, ErrorCodes.BadRequest, "The bet must be above zero");

            Balance balance = BalanceOf(user, "token");
            if (bet > balance.Value) throw new SeamFault(400, ErrorCodes.BadRequest, "Insufficient balance");

            var results = new JArray();
            var first = SpinOnce(game, coinValue, "BASEGAME", 0);
            results.Add(first.Result);
            long won = first.Won;
            var freeSpins = game.Data["freeSpins"];
            if (freeSpins != null && first.Scatters >= (int)freeSpins["count"])
            {
                int spins = (int)freeSpins["spins"];
                first.Result["nextGameState"] = "FREESPINS";
                SetFreeSpinValues(first.Result, spins, spins, won);
                for (int left = spins - 1; left >= 0; left--)
                {
                    var free = SpinOnce(game, coinValue, "FREESPINS", results.Count);
                    won += free.Won;
                    if (left == 0) free.Result["nextGameState"] = "BASEGAME";
                    SetFreeSpinValues(free.Result, spins, left, won);
                    results.Add(free.Result);
                }
            }

            string gameId = c.PathParams["gameId"];
            var reply = new JObject
            {
                ["gameId"] = gameId,
                ["data"] = new JObject
                {
                    ["gameId"] = gameId,
                    ["baseBet"] = baseBet,
                    ["coinValue"] = coinValue,
                    ["gameSessionWin"] = won,
                    ["results"] = results
                },
                ["tokensBet"] = bet
            };
            foreach (var addFeatures in SpinFeatures)
            {
                addFeatures(gameId, game.Data, reply, game.Random);
            }
            won = (long)reply["data"]["gameSessionWin"];
            balance.Value += won - bet;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;
            reply["tokensWon"] = won;
            reply["tokenBalance"] = balance.Value;
            return new Reply(200, reply);
        }

        /// <summary>
        /// What the game features' own files (SeamServer.SlotFeatures.cs, SeamServer.SlotGames.cs) add to a spin reply,
        /// added in their Register*Routes: (game id, the game's data, the reply, the game's random). They run before the
        /// balance is paid, which pays the reply's data.gameSessionWin.
        /// </summary>
        private readonly List<Action<string, JObject, JObject, Random>> SpinFeatures = new List<Action<string, JObject, JObject, Random>>();

        private static void SetFreeSpinValues(JObject result, int awarded, int remaining, long runningTotal)
        {
            var values = (JObject)result["gameSpecificKeyValues"];
            values["freespins"] = awarded;
            values["freespinsRemaining"] = remaining;
            values["runningTotalWin"] = runningTotal;
        }

        private sealed class DrawnSpin
        {
            public JObject Result;
            public long Won;
            public int Scatters;
        }

        /// <summary>A payline paid: its index and rows, the line's symbol, the run's length, and the paytable entry's amount and pay.</summary>
        private sealed class LineWin
        {
            public int Line;
            public int[] Rows;
            public string Symbol;
            public int Count;
            public int Paid;
            public long Pay;

            public JObject Pattern(long coinValue) => new JObject
            {
                ["symbol"] = Symbol, ["paylineId"] = Line.ToString(), ["winAmount"] = Pay * coinValue,
                ["winCoords"] = new JArray(Enumerable.Range(0, Paid).Select(reel => new JObject { ["x"] = reel, ["y"] = Rows[reel] }))
            };
        }

        /// <summary>
        /// Pays each payline of a grid (reels of rows) for the run of its leftmost symbol, left to right, by the paytable's longest
        /// entry the run reaches; with a wild test (reel, symbol), wild cells join the run of the line's first other symbol.
        /// </summary>
        private static List<LineWin> PayLines(SlotGame game, string[][] grid, Func<int, string, bool> wild = null)
        {
            var wins = new List<LineWin>();
            for (int line = 0; line < game.Paylines.Length; line++)
            {
                int[] rows = game.Paylines[line];
                bool Wild(int reel) => wild != null && wild(reel, grid[reel][rows[reel]]);
                int first = Enumerable.Range(0, rows.Length).FirstOrDefault(reel => !Wild(reel));
                string symbol = grid[first][rows[first]];
                int count = 0;
                while (count < rows.Length && count < grid.Length && (Wild(count) || grid[count][rows[count]] == symbol)) count++;
                var pay = (game.Data["paytable"][symbol] as JArray)?.Where(p => (int)p["amount"] <= count).OrderByDescending(p => (int)p["amount"]).FirstOrDefault();
                if (pay != null) wins.Add(new LineWin { Line = line, Rows = rows, Symbol = symbol, Count = count, Paid = (int)pay["amount"], Pay = (long)pay["pay"] });
            }
            return wins;
        }

        /// <summary>Draws one stop per reel and pays each payline for the run of its leftmost symbol, left to right.</summary>
        private static DrawnSpin SpinOnce(SlotGame game, int coinValue, string state, int spinId)
        {
            int[] stops = game.Strips.Select(strip => game.Random.Next(strip.Length)).ToArray();
            string[][] grid = game.Strips.Select((strip, reel) =>
                Enumerable.Range(0, game.Rows).Select(row => strip[(stops[reel] + row) % strip.Length]).ToArray()).ToArray();

            var wins = PayLines(game, grid);
            long won = wins.Sum(w => w.Pay * coinValue);
            var patterns = new JArray(wins.Select(w => w.Pattern(coinValue)));

            string scatter = (string)game.Data["freeSpins"]?["symbol"];
            return new DrawnSpin
            {
                Won = won,
                Scatters = scatter == null ? 0 : grid.Sum(reel => reel.Count(s => s == scatter)),
                Result = new JObject
                {
                    ["spinId"] = spinId,
                    ["stopPositions"] = new JArray(stops),
                    ["reelGridId"] = game.Data["reelGridId"]?.DeepClone(),
                    ["gameState"] = state,
                    ["nextGameState"] = state,
                    ["reelGridState"] = new JArray(grid.Select(reel => new JArray(reel))),
                    ["winData"] = new JObject { ["winAmount"] = won, ["winPatterns"] = patterns },
                    ["gameSpecificKeyValues"] = new JObject()
                }
            };
        }
    }
}
