// Stand-in for the Seam video bingo backend: engine config, rounds (cards and an encoded ball call drawn with a seeded random), power-ups, bingo checks, collectables and mini-game state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        public const string VideoBingoDataFileName = "videobingo-data.json";

        /// <summary>The key OnClickPlayBingoCommand decodes the ball call list with.</summary>
        private const string BallCallKey = "BALL_CALL_KEY_PLACEHOLDER";

        /// <summary>The key UpdateGuaranteedDaubCommand decodes the guaranteed-daub ball groups with.</summary>
        private const string BallListKey = "YOUR_BALL_LIST_KEY";

        private static readonly string[] ColumnLetters = { "B", "I", "N", "G", "O" };

        private JObject _bingoData;
        private Random _bingoRandom;
        /// <summary>User id -> that user's video bingo state.</summary>
        private readonly Dictionary<string, BingoPlayer> _bingoPlayers = new Dictionary<string, BingoPlayer>();

        private sealed class BingoPlayer
        {
            public int GamePlayCounter;
            public int WinsThisSession;
            public BingoRound Round;
            public Dictionary<int, int> Collectables = new Dictionary<int, int>();
            public JObject MiniGame = new JObject();
            /// <summary>The meta bingo card: symbol ids and daubs (1 daubed), [row][column]; null until first played.</summary>
            public int[][] MetaCard, MetaDaubs;
            public int MetaBingos;
            public List<int> MetaPatterns = new List<int>();
        }

        private sealed class BingoRound
        {
            public long BetUnit;
            public int CardCount;
            /// <summary>Per card, columns B..O of five numbers each; 0 is the free centre.</summary>
            public List<int[][]> Cards = new List<int[][]>();
            public List<int> Called = new List<int>();
            /// <summary>The caller's list: the round's balls, then the extra balls bought, in calling order.</summary>
            public List<int> Caller = new List<int>();
            /// <summary>Balls kept back for the extra-ball power-up, in calling order.</summary>
            public Queue<int> Extra = new Queue<int>();
            public bool Verified;
        }

        partial void RegisterVideoBingoRoutes()
        {
            string path = SeamServerSettings.FindBeside(VideoBingoDataFileName);
            _bingoData = path != null ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            _bingoRandom = new Random((int?)_bingoData["seed"] ?? 0);
            Map("GET", "/videobingo/engineconfig", c => { RequireUser(c); return BingoResult(EngineConfig()); });
            Map("GET", "/videobingo/initialstate", c => BingoResult(BingoState(RequireUser(c))));
            Map("POST", "/videobingo/playbingo", PlayBingo);
            Map("PUT", "/videobingo/powerup", PowerUp);
            Map("PUT", "/videobingo/verifybingo", VerifyBingo);
            Map("PUT", "/videobingo/collectable", Collectable);
            Map("GET", "/videobingo/minigame", c => BingoResult(PlayMetaBingo(RequireUser(c))));
            Map("POST", "/videobingo/minigame", UpdateMiniGame);
            Map("PUT", "/videobingo/minigame", UpdateMiniGame);
            Map("DELETE", "/videobingo/gamestate", c => { BingoPlayerOf(RequireUser(c)).Round = null; return new Reply(200, new JObject()); });

            // The video bingo machine (videobingo-data.json's "machines") joins the store category the lobby lists machines from.
            var category = _routes.First(r => r.Method == "GET" && string.Join("/", r.Segments) == "store/v1/category/{key}/products");
            var plain = category.Handler;
            category.Handler = c =>
            {
                Reply reply = plain(c);
                if (_bingoData["machines"]?[c.PathParams["key"]] is JArray machines && reply.Body is JArray products)
                    return new Reply(reply.Status, new JArray(products.Concat(machines.Select(m => m.DeepClone()))));
                return reply;
            };
        }

        private static Reply BingoResult(JToken result)
        {
            return new Reply(200, new JObject { ["result"] = result });
        }

        private BingoPlayer BingoPlayerOf(User user)
        {
            if (!_bingoPlayers.TryGetValue(user.Id, out BingoPlayer player)) _bingoPlayers[user.Id] = player = new BingoPlayer();
            // The mini-game state names the data's meta game engine (VBMiniGameSpinParams: type, engineName).
            if (!player.MiniGame.HasValues && _bingoData["miniGameEngines"]?.FirstOrDefault() is JObject engine)
                player.MiniGame = new JObject { ["type"] = engine["type"]?.DeepClone(), ["engineName"] = engine["id"]?.DeepClone() };
            return player;
        }

        /// <summary>The engine config shape VbEngineConfig reads; the mini-game engines go as JSON text, as it parses them.</summary>
        private JObject EngineConfig()
        {
            return new JObject
            {
                ["name"] = _bingoData["name"]?.DeepClone(),
                ["reelSizes"] = _bingoData["reelSizes"]?.DeepClone(),
                ["betOptions"] = _bingoData["betOptions"]?.DeepClone(),
                ["patterns"] = _bingoData["patterns"]?.DeepClone(),
                ["payTable"] = _bingoData["payTable"]?.DeepClone(),
                ["payTables"] = _bingoData["payTables"]?.DeepClone(),
                ["miniGameEngines"] = _bingoData["miniGameEngines"]?.DeepClone() ?? new JArray(),
                ["clientConfig"] = _bingoData["clientConfig"]?.DeepClone()
            };
        }

        /// <summary>The session state shape (tokenBalance, gamePlayCounter, winsThisSession) plus the mini-game state.</summary>
        private JObject BingoState(User user)
        {
            BingoPlayer player = BingoPlayerOf(user);
            return new JObject
            {
                ["tokenBalance"] = BalanceOf(user, "token").Value,
                ["gamePlayCounter"] = player.GamePlayCounter,
                ["winsThisSession"] = player.WinsThisSession,
                ["collectibles"] = JObject.FromObject(player.Collectables),
                ["collectiblesRequired"] = _bingoData["collectiblesRequired"]?.DeepClone() ?? 0,
                ["miniGameState"] = player.MiniGame.DeepClone()
            };
        }

        /// <summary>
        /// Takes betUnit x cardCount from the token balance (free and first-time rounds are not charged), deals the
        /// cards and draws the ball call, and answers them with the call list encoded as the client decodes it.
        /// </summary>
        private Reply PlayBingo(Call c)
        {
            User user = RequireUser(c);
            var body = c.Json();
            long betUnit = (long?)body["betUnit"] ?? 0;
            int cardCount = (int?)body["cardCount"] ?? 0;
            int maxCards = (int?)_bingoData["maxCards"] ?? 4;
            if (betUnit <= 0) throw new SeamFault(400, ErrorCodes.BadRequest, "The bet must be above zero");
            if (cardCount < 1 || cardCount > maxCards) throw new SeamFault(400, ErrorCodes.BadRequest, $"cardCount must be 1 to {maxCards}");
            bool free = ((bool?)body["applyFTUE"] ?? false) || ((bool?)body["isFreeRoundSelected"] ?? false);
            long bet = free ? 0 : betUnit * cardCount;

            Balance balance = BalanceOf(user, "token");
            if (bet > balance.Value) throw new SeamFault(400, ErrorCodes.BadRequest, "Insufficient balance");
            balance.Value -= bet;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;

            var round = new BingoRound { BetUnit = betUnit, CardCount = cardCount };
            for (int i = 0; i < cardCount; i++) round.Cards.Add(DealCard());
            var collectibles = round.Cards.Select(_ => DealCollectibles()).ToList();
            var order = Enumerable.Range(1, 75).OrderBy(_ => _bingoRandom.Next()).ToList();
            int ballsPerRound = (int?)_bingoData["ballsPerRound"] ?? 30;
            int extraBalls = (int?)_bingoData["extraBalls"] ?? 0;
            round.Called.AddRange(order.Take(ballsPerRound));
            round.Caller.AddRange(round.Called);
            foreach (int ball in order.Skip(ballsPerRound).Take(extraBalls)) round.Extra.Enqueue(ball);

            BingoPlayer player = BingoPlayerOf(user);
            player.Round = round;
            player.GamePlayCounter++;

            var result = SpinResultJson(user, new JArray(), 0);
            result["validFTUE"] = (bool?)body["applyFTUE"] ?? false;
            result["extraBallPowerUpCount"] = round.Extra.Count;
            result["cards"] = new JArray(round.Cards.Select((card, i) => CardJson(card, collectibles[i])));
            result["ballsToCall"] = EncodeBalls(round.Called);
            result["purchasableBallsToCall"] = EncodeBalls(round.Extra);
            result["guaranteedDaubBallsToCall"] = EncodeDaubGroups(new int[0]);
            return BingoResult(result);
        }

        /// <summary>Five columns of five distinct numbers from each column's range (B 1-15 ... O 61-75); the centre is free.</summary>
        private int[][] DealCard()
        {
            var card = new int[5][];
            for (int col = 0; col < 5; col++)
                card[col] = Enumerable.Range(col * 15 + 1, 15).OrderBy(_ => _bingoRandom.Next()).Take(5).ToArray();
            card[2][2] = 0;
            return card;
        }

        /// <summary>The card's collectibles, indexed like the card: videobingo-data.json's collectibleId on collectiblesPerCard cells other than the centre, 0 elsewhere.</summary>
        private int[][] DealCollectibles()
        {
            var grid = Enumerable.Range(0, 5).Select(_ => new int[5]).ToArray();
            int id = (int?)_bingoData["collectibleId"] ?? 0;
            foreach (int cell in Enumerable.Range(0, 25).Where(c => c != 12).OrderBy(_ => _bingoRandom.Next()).Take((int?)_bingoData["collectiblesPerCard"] ?? 0))
                grid[cell / 5][cell % 5] = id;
            return grid;
        }

        private static JObject CardJson(int[][] card, int[][] collectibles)
        {
            return new JObject
            {
                ["card"] = new JArray(card.Select(col => new JArray(col.Select(n => n == 0 ? "" : n.ToString())))),
                ["collectibles"] = new JArray(collectibles.Select(col => new JArray(col)))
            };
        }

        /// <summary>A CallerBall list as JSON, encoded with the ball call key.</summary>
        private static string EncodeBalls(IEnumerable<int> balls, string key = BallCallKey)
        {
            var list = balls.Select(n => new JObject
            {
                ["ballType"] = "normal",
                ["ballNumber"] = n.ToString(),
                ["award"] = 0
            });
            return EncryptionUtilXTea.Encryptstring(new JArray(list).ToString(Formatting.None), key);
        }

        /// <summary>The guaranteed-daub balls as a list of ball groups (one group: the balls of this power-up), encoded with the ball list key.</summary>
        private static string EncodeDaubGroups(IEnumerable<int> balls)
        {
            var group = new JArray(balls.Select(n => new JObject { ["ballType"] = "normal", ["ballNumber"] = n.ToString(), ["award"] = 0 }));
            var groups = new JArray();
            if (group.Count > 0) groups.Add(group);
            return EncryptionUtilXTea.Encryptstring(groups.ToString(Formatting.None), BallListKey);
        }

        private JObject SpinResultJson(User user, JArray outcomes, long totalPayout)
        {
            return new JObject
            {
                ["outcomes"] = outcomes,
                ["totalPayout"] = totalPayout,
                ["newGameState"] = BingoState(user)
            };
        }

        private BingoRound OpenRound(User user)
        {
            BingoRound round = BingoPlayerOf(user).Round;
            if (round == null || round.Verified) throw new SeamFault(400, ErrorCodes.BadRequest, "No round in play");
            return round;
        }

        /// <summary>
        /// Extra ball: the next kept-back balls (extraBallsPerPowerUp) are called. Guaranteed single/double daub: one/two numbers of the cards not
        /// yet called are called. Wild ball: the given number is called. The balls added come back encoded.
        /// </summary>
        private Reply PowerUp(Call c)
        {
            User user = RequireUser(c);
            BingoRound round = OpenRound(user);
            var body = c.Json();
            var added = new List<int>();
            if ((bool?)body["applyExtraBall"] == true)
            {
                if (round.Extra.Count == 0) throw new SeamFault(400, ErrorCodes.BadRequest, "No extra balls left");
                int count = (int?)_bingoData["extraBallsPerPowerUp"] ?? 1;
                while (added.Count < count && round.Extra.Count > 0) added.Add(round.Extra.Dequeue());
                round.Caller.AddRange(added);
            }
            int extra = added.Count;
            int daubs = (bool?)body["applyGuaranteedDoubleDaub"] == true ? 2 : (bool?)body["applyGuaranteedSingleDaub"] == true ? 1 : 0;
            if (daubs > 0)
            {
                var open = round.Cards.SelectMany(card => card.SelectMany(col => col)).Where(n => n != 0 && !round.Called.Contains(n)).Distinct().ToList();
                added.AddRange(open.OrderBy(_ => _bingoRandom.Next()).Take(daubs));
            }
            if ((bool?)body["applyWildBall"] == true)
            {
                int wild = (int?)body["wildNumber"] ?? 0;
                if (wild < 1 || wild > 75) throw new SeamFault(400, ErrorCodes.BadRequest, "wildNumber must be 1 to 75");
                if (!round.Called.Contains(wild)) added.Add(wild);
            }
            round.Called.AddRange(added);

            var result = SpinResultJson(user, new JArray(), 0);
            result["extraBallPowerUpCount"] = round.Extra.Count;
            result["purchasableBallsToCall"] = EncodeBalls(added.Take(extra));
            // The caller's whole list again (UpdateBallsListCommand loads it in place of its own), with the ball list key.
            result["ballsToCall"] = EncodeBalls(round.Caller, BallListKey);
            result["guaranteedDaubBallsToCall"] = EncodeDaubGroups(added.Skip(extra));
            return BingoResult(result);
        }

        /// <summary>
        /// Checks each card's daubed numbers against the card and the called balls (a daub of a number not on the card or
        /// not called is refused), counts the patterns the daubs complete, pays betUnit x the pay table multiplier for the
        /// count of each pattern type on each card, and credits the total to the token balance.
        /// </summary>
        private Reply VerifyBingo(Call c)
        {
            User user = RequireUser(c);
            BingoRound round = OpenRound(user);
            var body = c.Json();
            var daubed = JsonConvert.DeserializeObject<List<List<string>>>((string)body["daubedBallList"] ?? "[]") ?? new List<List<string>>();
            if (daubed.Count > round.CardCount) throw new SeamFault(400, ErrorCodes.BadRequest, "More daub lists than cards");
            var types = new List<string> { "standard" };
            if ((bool?)body["isExtraPatternSelected"] == true) types.Add("extra");
            if ((bool?)body["isBonusPatternSelected"] == true) types.Add("bonus");

            var outcomes = new JArray();
            long total = 0;
            for (int cardId = 0; cardId < daubed.Count; cardId++)
            {
                int[][] card = round.Cards[cardId];
                var marks = new HashSet<int>();
                foreach (string cell in daubed[cardId])
                {
                    if (!int.TryParse(cell, out int number)) throw new SeamFault(400, ErrorCodes.BadRequest, $"Bad daub '{cell}'");
                    if (number == -1) continue; // the free centre
                    if (!card.Any(col => col.Contains(number)))
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"{number} is not on card {cardId}");
                    if (!round.Called.Contains(number))
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"{number} was not called");
                    marks.Add(number);
                }
                foreach (string type in types)
                {
                    int count = _bingoData["patterns"].Count(p => (string)p["patternType"] == type && Completes(card, marks, p["overlay"]));
                    if (count == 0) continue;
                    var pay = _bingoData["payTable"].First(p => (string)p["sym"] == type);
                    var multipliers = pay["patternCountMultiplier"].Select(m => (int)m).ToList();
                    int multiplier = multipliers[Math.Min(count, multipliers.Count) - 1];
                    long payout = round.BetUnit * multiplier;
                    total += payout;
                    outcomes.Add(new JObject
                    {
                        ["multiplier"] = multiplier,
                        ["cardId"] = cardId,
                        // The payout kind the results panel reads (ENUM_PAYOUT_BINGO_TYPE): standard bingos by count, bonus, extra as Prize.
                        ["patternType"] = type == "bonus" ? "Bonus" : type == "extra" ? "Prize" : new[] { "Single", "Double", "Triple" }.ElementAtOrDefault(count - 1) ?? "Mega",
                        ["payout"] = payout,
                        ["type"] = (string)pay["id"]
                    });
                }
            }

            round.Verified = true;
            BingoPlayer player = BingoPlayerOf(user);
            if (total > 0)
            {
                player.WinsThisSession++;
                Balance balance = BalanceOf(user, "token");
                balance.Value += total;
                balance.Version++;
                balance.Updated = DateTime.UtcNow;
            }
            return BingoResult(SpinResultJson(user, outcomes, total));
        }

        /// <summary>Every cell the overlay (indexed [column][row] like the card) marks is daubed or the free centre.</summary>
        private static bool Completes(int[][] card, HashSet<int> marks, JToken overlay)
        {
            for (int col = 0; col < 5; col++)
                for (int row = 0; row < 5; row++)
                    if ((int)overlay[col][row] == 1 && card[col][row] != 0 && !marks.Contains(card[col][row])) return false;
            return true;
        }

        /// <summary>Adds count to the collectable's total and answers the new total.</summary>
        private Reply Collectable(Call c)
        {
            BingoPlayer player = BingoPlayerOf(RequireUser(c));
            var body = c.Json();
            int? id = (int?)body["id"];
            int count = (int?)body["count"] ?? 0;
            if (id == null || count < 0) throw new SeamFault(400, ErrorCodes.BadRequest, "id and a count of zero or more are required");
            player.Collectables.TryGetValue(id.Value, out int held);
            player.Collectables[id.Value] = held + count;
            return BingoResult(new JObject { ["id"] = id.Value, ["count"] = held + count });
        }

        /// <summary>Saves the request's mini-game state (request.state.miniGameState) into the user's and answers the meta result with no new daubs.</summary>
        private Reply UpdateMiniGame(Call c)
        {
            User user = RequireUser(c);
            BingoPlayer player = BingoPlayerOf(user);
            if (!(c.Json()["request"] is JObject request)) throw new SeamFault(400, ErrorCodes.BadRequest, "A request object is required");
            if (request["state"]?["miniGameState"] is JObject state)
                player.MiniGame.Merge(state, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return BingoResult(MetaResult(user, new JArray(), 0, 0));
        }

        /// <summary>
        /// Plays the held collectables on the meta bingo card (the first miniGameEngines entry): each daubs a random
        /// open cell; each of the engine's bingoPatterns newly completed pays winPerBingo, and a completed card is dealt again.
        /// </summary>
        private JObject PlayMetaBingo(User user)
        {
            BingoPlayer player = BingoPlayerOf(user);
            var engine = _bingoData["miniGameEngines"]?.FirstOrDefault();
            if (engine == null) throw new SeamFault(404, ErrorCodes.NotFound, "No mini-game in this game");
            if (player.MetaCard == null) DealMetaCard(player);
            int id = (int?)_bingoData["collectibleId"] ?? 0;
            player.Collectables.TryGetValue(id, out int held);
            player.Collectables[id] = 0;
            var before = player.MetaDaubs.Select(r => r.ToArray()).ToArray();
            var daubs = new JArray();
            var open = Enumerable.Range(0, 25).Where(cell => player.MetaDaubs[cell / 5][cell % 5] == 0).OrderBy(_ => _bingoRandom.Next()).Take(held);
            foreach (int cell in open)
            {
                player.MetaDaubs[cell / 5][cell % 5] = 1;
                daubs.Add(new JObject { ["rowIndex"] = cell / 5, ["columnIndex"] = cell % 5 });
            }
            // A pattern's overlay is [column][row], as the main game's.
            var matched = engine["bingoPatterns"].Where(pattern => !player.MetaPatterns.Contains((int)pattern["patternId"])
                && Enumerable.Range(0, 25).All(cell => (int)pattern["overlay"][cell % 5][cell / 5] == 0 || player.MetaDaubs[cell / 5][cell % 5] == 1))
                .Select(pattern => (int)pattern["patternId"]).ToList();
            player.MetaPatterns.AddRange(matched);
            player.MetaBingos += matched.Count;
            long won = matched.Count * ((long?)engine["winPerBingo"] ?? 0);
            var batch = new JObject
            {
                ["daubConfig"] = new JArray(before.Select(r => new JArray(r))),
                ["daubList"] = daubs,
                ["anticipationCell"] = new JArray(),
                ["isPatternMatch"] = matched.Count > 0,
                ["matchedPatternIds"] = new JArray(matched),
                ["cardConfig"] = new JArray(player.MetaCard.Select(r => new JArray(r.Select(n => n.ToString())))),
                ["tokensEarned"] = won,
                ["currentBingoCount"] = player.MetaBingos
            };
            if (player.MetaDaubs.All(r => r.All(d => d == 1))) DealMetaCard(player);
            return MetaResult(user, new JArray(batch), won, held);
        }

        private void DealMetaCard(BingoPlayer player)
        {
            var symbols = Enumerable.Range(1, 25).OrderBy(_ => _bingoRandom.Next()).ToList();
            player.MetaCard = Enumerable.Range(0, 5).Select(r => symbols.Skip(r * 5).Take(5).ToArray()).ToArray();
            player.MetaDaubs = Enumerable.Range(0, 5).Select(_ => new int[5]).ToArray();
            player.MetaPatterns.Clear();
        }

        /// <summary>The VBMetaBingoSpinResultVO shape; pays won into the token balance first.</summary>
        private JObject MetaResult(User user, JArray wins, long won, int collectibles)
        {
            Balance balance = BalanceOf(user, "token");
            if (won > 0)
            {
                balance.Value += won;
                balance.Version++;
                balance.Updated = DateTime.UtcNow;
            }
            BingoPlayer player = BingoPlayerOf(user);
            int max = (int?)_bingoData["miniGameEngines"]?.FirstOrDefault()?["maxBingoCount"] ?? 0;
            return new JObject
            {
                ["totalPayout"] = won,
                ["collectibleCount"] = collectibles,
                ["metaGameWins"] = wins,
                ["preProcessBingoCount"] = player.MetaBingos - (wins.FirstOrDefault()?["matchedPatternIds"]?.Count() ?? 0),
                ["metaGameCompletionTriggered"] = max > 0 && player.MetaBingos >= max,
                ["newGameState"] = BingoState(user)
            };
        }
    }
}
