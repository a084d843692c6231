// Stand-in for the Seam video bingo backend's dice board meta game: collectables buy dice rolls, a roll moves the player round the level's board and pays the tile landed on.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>The level's board from its start: position 1, its item buckets empty; the levels before it completed.</summary>
        private static void StartDiceBoardLevel(JObject state, JObject engine, int index)
        {
            var levels = (JArray)engine["levels"];
            var level = (JObject)levels[index];
            state["currentLevel"] = level.DeepClone();
            state["status"] = new JObject(levels.Select((l, i) => new JProperty((string)l["id"], i < index ? "completed" : i == index ? "unlocked" : "locked")));
            state["position"] = 1;
            state["rolls"] = state["rolls"] ?? 0;
            state["itemState"] = new JObject(((JObject)level["itemBuckets"]).Properties().Select(b => new JProperty(b.Name,
                new JObject { ["itemsColleced"] = 0, ["itemsRequired"] = b.Value["itemsRequired"], ["itemStatus"] = "unlocked" })));
        }

        /// <summary>
        /// GET: the held collectables buy rolls, collectiblesRequired each. POST isSubLevelComplete (not an ack): one roll of a die
        /// (1-6) moves round the board; the tile landed on pays its tokens, fills its item bucket (awardForBucket when it fills,
        /// awardForExtraItems per item beyond) or gives rolls; the last bucket filled pays levelAward. POST isComplete: a level
        /// with its buckets full opens the next (after the last, the meta game is complete). Client data sent is kept.
        /// </summary>
        private JObject PlayDiceBoard(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var level = (JObject)state["currentLevel"];
            var buckets = (JObject)state["itemState"];
            int cost = (int?)level["collectiblesRequired"] ?? 1;
            var wins = new JObject();
            long won = 0;
            if (request == null)
            {
                while (Spend(player, cost)) state["rolls"] = (int)state["rolls"] + 1;
            }
            else
            {
                if (request["clientData"] is JObject clientData) state["clientData"] = clientData.DeepClone();
                bool full = buckets.Properties().All(b => (string)b.Value["itemStatus"] == "completed");
                if ((bool?)request["isComplete"] == true)
                {
                    if (!full) throw new SeamFault(400, ErrorCodes.BadRequest, "The board still has buckets to fill");
                    var levels = (JArray)engine["levels"];
                    int index = levels.IndexOf(levels.First(l => (int)l["id"] == (int)level["id"]));
                    if (index + 1 < levels.Count) StartDiceBoardLevel(state, engine, index + 1);
                    else
                    {
                        state["status"][(string)level["id"]] = "completed";
                        state["metaGameCompletionTriggered"] = true;
                    }
                }
                else if ((bool?)request["isSubLevelComplete"] == true && (bool?)request["ack"] != true)
                {
                    if ((int)state["rolls"] < 1 || full) throw new SeamFault(400, ErrorCodes.BadRequest, "No roll to play on this board");
                    state["rolls"] = (int)state["rolls"] - 1;
                    var tiles = (JObject)level["tiles"];
                    int die = _bingoRandom.Next(1, 7), from = (int)state["position"], to = (from - 1 + die) % tiles.Count + 1;
                    state["position"] = to;
                    var tile = (JObject)tiles[to.ToString()];
                    string type = (string)tile["awardType"];
                    int count = (int?)tile["awardCount"] ?? 0;
                    var awards = new JObject();
                    if (type == "TOKEN") awards["TOKEN"] = count;
                    else if (type == "DICE") state["rolls"] = (int)state["rolls"] + count;
                    else if (type == "ITEM" && buckets[(string)tile["tileType"]] is JObject bucket)
                    {
                        int had = (int)bucket["itemsColleced"], need = (int)bucket["itemsRequired"];
                        bucket["itemsColleced"] = had + count;
                        int extra = had + count - System.Math.Max(had, need);
                        if (had < need && had + count >= need)
                        {
                            bucket["itemStatus"] = "completed";
                            awards["BUCKET"] = level["awardForBucket"];
                        }
                        if (extra > 0) awards["EXTRA_ITEM"] = extra * ((int?)level["awardForExtraItems"] ?? 0);
                        if (buckets.Properties().All(b => (string)b.Value["itemStatus"] == "completed")) awards["LEVEL_COMPLETE"] = level["levelAward"];
                    }
                    won = awards.Properties().Sum(a => (long)a.Value);
                    wins["diceResult"] = new JObject { ["diceNumber"] = die, ["fromPosition"] = from, ["toPosition"] = to, ["awardType"] = type, ["awards"] = awards };
                }
            }
            player.Collectables.TryGetValue((int?)_bingoData["collectibleId"] ?? 0, out int held);
            wins["clientData"] = state["clientData"]?.DeepClone();
            cost = (int?)state["currentLevel"]["collectiblesRequired"] ?? 1;
            wins["diceState"] = new JObject { ["rollCount"] = state["rolls"], ["collectiblesRequired"] = cost, ["collectiblesRemaining"] = System.Math.Max(0, cost - held) };
            wins["currentLevelState"] = new JObject { ["startPosition"] = state["position"], ["itemState"] = state["itemState"].DeepClone() };
            return ThemeResult(user, player, won, wins);
        }
    }
}
