// Stand-in for the Seam video bingo backend's meta games other than meta bingo: the player's theme (the group the "videobingo" feature config names), its engine in the engine config and the mini-game state, and each theme's mini-game calls.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        public const string VideoBingoMetaDataFileName = "videobingo-meta-data.json";

        /// <summary>Group (tlc) -> that group's meta game: "engine" (as the engine config lists it) and "clientConfig" (added to the engine config's).</summary>
        private JObject _metaThemes;

        partial void RegisterVideoBingoMetaRoutes()
        {
            string path = SeamServerSettings.FindBeside(VideoBingoMetaDataFileName);
            _metaThemes = (JObject)(path != null ? JObject.Parse(System.IO.File.ReadAllText(path)) : new JObject())["themes"] ?? new JObject();
            // Every video bingo call sees the player's mini-game state as their group's engine has it; the engine config
            // lists that engine; the mini-game calls play it. A group without a theme here keeps videobingo-data.json's.
            foreach (var route in _routes.Where(r => r.Segments[0] == "videobingo"))
            {
                var plain = route.Handler;
                bool engineConfig = route.Segments[1] == "engineconfig", miniGame = route.Segments[1] == "minigame";
                route.Handler = c =>
                {
                    JObject engine = ThemeEngine();
                    if (engine == null || c.User == null) return plain(c);
                    BingoPlayer player = ThemePlayer(c.User, engine);
                    if (miniGame) return BingoResult(route.Method == "GET" ? PlayTheme(c.User, player, engine, null) : PlayTheme(c.User, player, engine, MiniGameRequest(c)));
                    Reply reply = plain(c);
                    if (engineConfig)
                    {
                        var result = (JObject)((JObject)reply.Body)["result"];
                        result["miniGameEngines"] = new JArray(engine.DeepClone());
                        if (result["clientConfig"] is JObject client && ThemeOf(engine)["clientConfig"] is JObject added) client.Merge(added.DeepClone());
                    }
                    return reply;
                };
            }
        }

        /// <summary>The meta game engine of the group the "videobingo" feature config names ({"tlc": group}, as the app reads it), or null.</summary>
        private JObject ThemeEngine()
        {
            if (!_settings.FeatureConfig.TryGetValue("videobingo", out JToken value)) return null;
            JToken config = value.Type == JTokenType.String ? JToken.Parse((string)value) : value;
            return _metaThemes[(string)config["tlc"] ?? ""]?["engine"] as JObject;
        }

        private JObject ThemeOf(JObject engine) => (JObject)engine.Parent.Parent;

        /// <summary>The player, with a mini-game state of the engine's (a fresh one when it held another engine's).</summary>
        private BingoPlayer ThemePlayer(User user, JObject engine)
        {
            BingoPlayer player = BingoPlayerOf(user);
            if ((string)player.MiniGame["engineName"] == (string)engine["id"]) return player;
            player.MiniGame = new JObject { ["type"] = engine["type"]?.DeepClone(), ["engineName"] = engine["id"]?.DeepClone() };
            switch ((string)engine["type"])
            {
                case "MysteryMiniGame": StartMysteryNode(player.MiniGame, engine, 0); break;
                case "ShooterMiniGame": StartShooterWave(player.MiniGame, engine, 0); break;
                case "RaceMiniGame": StartRaceLevel(player.MiniGame, engine, 0); break;
                case "HiddenObjectMiniGame": StartHiddenObjectNode(player.MiniGame, engine, 0); break;
                case "TilePuzzleMiniGame": StartCollection(player.MiniGame, engine); break;
                case "DiceBoardMiniGame": StartDiceBoardLevel(player.MiniGame, engine, 0); break;
                case "PlotFillMiniGame": StartPlotFillLevel(player.MiniGame, engine, 0); break;
            }
            return player;
        }

        private static JObject MiniGameRequest(Call c)
        {
            return c.Json()["request"]?["state"]?["miniGameState"] as JObject
                ?? throw new SeamFault(400, ErrorCodes.BadRequest, "request.state.miniGameState is required");
        }

        /// <summary>Plays the theme's mini-game: a GET (request null) spends the held collectables, a POST/PUT saves or completes.</summary>
        private JObject PlayTheme(User user, BingoPlayer player, JObject engine, JObject request)
        {
            switch ((string)engine["type"])
            {
                case "MysteryMiniGame": return PlayMystery(user, player, engine, request);
                case "ShooterMiniGame": return PlayShooter(user, player, engine, request);
                case "RaceMiniGame": return PlayRace(user, player, engine, request);
                case "HiddenObjectMiniGame": return PlayHiddenObject(user, player, engine, request);
                case "TilePuzzleMiniGame": return PlayCollection(user, player, engine, request);
                case "DiceBoardMiniGame": return PlayDiceBoard(user, player, engine, request);
                case "PlotFillMiniGame": return PlayPlotFill(user, player, engine, request);
                default: throw new SeamFault(404, ErrorCodes.NotFound, $"No mini-game of type {engine["type"]}");
            }
        }

        /// <summary>Pays won into the token balance, then the spin result shape the themes read (metaGameWins, newGameState, totalPayout).</summary>
        private JObject ThemeResult(User user, BingoPlayer player, long won, JObject wins)
        {
            if (won > 0)
            {
                Balance balance = BalanceOf(user, "token");
                balance.Value += won;
                balance.Version++;
                balance.Updated = System.DateTime.UtcNow;
            }
            bool complete = (bool?)player.MiniGame["metaGameCompletionTriggered"] ?? false;
            wins["tokensEarned"] = won;
            wins["metaGameCompletionTriggered"] = complete;
            return new JObject { ["totalPayout"] = won, ["metaGameCompletionTriggered"] = complete, ["metaGameWins"] = wins, ["newGameState"] = BingoState(user) };
        }

        /// <summary>Takes count of the held collectables if there are that many.</summary>
        private bool Spend(BingoPlayer player, int count)
        {
            int id = (int?)_bingoData["collectibleId"] ?? 0;
            player.Collectables.TryGetValue(id, out int held);
            if (held < count) return false;
            player.Collectables[id] = held - count;
            return true;
        }

        /// <summary>Moves the level's status from one to the other when the player holds its collectiblesRequired (spent).</summary>
        private void SpendToUnlock(BingoPlayer player, JObject status, JObject level, string from, string to)
        {
            string id = (string)level["id"];
            if ((string)status[id] == from && Spend(player, (int?)level["collectiblesRequired"] ?? 1)) status[id] = to;
        }

        // ---- mystery: each node is a room of hidden items; collectables unlock its items (in a random order), the player finds the unlocked ones ----

        private static void StartMysteryNode(JObject state, JObject engine, int index)
        {
            var nodes = (JArray)engine["nodes"];
            var node = (JObject)nodes[index];
            state["currentLevel"] = node.DeepClone();
            state["status"] = new JObject(nodes.Select((n, i) => new JProperty((string)n["id"], i < index ? "completed" : i == index ? "unlocked" : "locked")));
            state["subLevelStatus"] = new JObject(node["mysteryItems"].Select(item => new JProperty((string)item["id"], "locked")));
            state["itemsFound"] = new JArray();
            state["isComplete"] = false;
        }

        /// <summary>
        /// GET: the held collectables unlock the room's locked items, each for its collectiblesRequired, in a random order.
        /// POST: itemsFound (unlocked items of the room) are found; isComplete with every item found pays the node's award and opens the next node
        /// (after the last, the meta game is complete); the client data is kept.
        /// </summary>
        private JObject PlayMystery(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var items = (JObject)state["subLevelStatus"];
            long won = 0;
            if (request == null)
            {
                foreach (var item in items.Properties().Where(p => (string)p.Value == "locked").OrderBy(_ => _bingoRandom.Next()).ToList())
                {
                    int cost = (int?)state["currentLevel"]["mysteryItems"].First(i => (string)i["id"] == item.Name)["collectiblesRequired"] ?? 1;
                    if (Spend(player, cost)) item.Value = "unlocked";
                }
            }
            else
            {
                foreach (string found in request["itemsFound"]?.Select(i => (string)i) ?? Enumerable.Empty<string>())
                {
                    if ((string)items[found ?? ""] == null || (string)items[found] == "locked")
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"Item {found} is not unlocked in this room");
                    items[found] = "completed";
                }
                if (request["clientData"] is JObject clientData) state["clientData"] = clientData.DeepClone();
                if ((bool?)request["isComplete"] == true)
                {
                    if (items.Properties().Any(p => (string)p.Value != "completed"))
                        throw new SeamFault(400, ErrorCodes.BadRequest, "The room still has items to find");
                    won = (long?)state["currentLevel"]["award"] ?? 0;
                    var nodes = (JArray)engine["nodes"];
                    int index = nodes.IndexOf(nodes.First(n => (int)n["id"] == (int)state["currentLevel"]["id"]));
                    if (index + 1 < nodes.Count) StartMysteryNode(state, engine, index + 1);
                    else
                    {
                        state["status"][(string)state["currentLevel"]["id"]] = "completed";
                        state["metaGameCompletionTriggered"] = true;
                    }
                }
            }
            state["itemsFound"] = new JArray(items.Properties().Where(p => (string)p.Value == "completed").Select(p => int.Parse(p.Name)));
            return ThemeResult(user, player, won, new JObject { ["status"] = state["status"].DeepClone(), ["clientData"] = state["clientData"]?.DeepClone() });
        }
    }
}
