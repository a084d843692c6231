// Stand-in for the Seam video bingo backend's plot fill meta game: collectables sow the level's plots with crops, the crops fill its baskets.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>The level with its baskets empty; the levels before it completed.</summary>
        private static void StartPlotFillLevel(JObject state, JObject engine, int index)
        {
            var levels = (JArray)engine["levels"];
            var level = (JObject)levels[index];
            state["currentLevel"] = level.DeepClone();
            state["status"] = new JObject(levels.Select((l, i) => new JProperty((string)l["id"], i < index ? "completed" : i == index ? "unlocked" : "locked")));
            state["itemState"] = new JObject(((JObject)level["itemBuckets"]).Properties().Select(b => new JProperty(b.Name,
                new JObject { ["itemsColleced"] = 0, ["itemsRequired"] = b.Value["itemsRequired"] })));
        }

        /// <summary>
        /// GET: the level as it stands. POST sow: collectiblesRequired collectables sow the level's plotCount plots, each with a
        /// random crop of its baskets; a basket filled pays awardForBucket, each crop beyond it awardForExtraItems, the last basket
        /// filled levelAward. POST isComplete: a level with its baskets full opens the next (after the last, the meta game is
        /// complete). Client data sent is kept.
        /// </summary>
        private JObject PlayPlotFill(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var level = (JObject)state["currentLevel"];
            var baskets = (JObject)state["itemState"];
            var wins = new JObject();
            long won = 0;
            bool Full() => baskets.Properties().All(b => (int)b.Value["itemsColleced"] >= (int)b.Value["itemsRequired"]);
            if (request != null)
            {
                if (request["clientData"] is JObject clientData) state["clientData"] = clientData.DeepClone();
                if ((bool?)request["isComplete"] == true)
                {
                    if (!Full()) throw new SeamFault(400, ErrorCodes.BadRequest, "The level still has baskets to fill");
                    var levels = (JArray)engine["levels"];
                    int index = levels.IndexOf(levels.First(l => (int)l["id"] == (int)level["id"]));
                    if (index + 1 < levels.Count) StartPlotFillLevel(state, engine, index + 1);
                    else
                    {
                        state["status"][(string)level["id"]] = "completed";
                        state["metaGameCompletionTriggered"] = true;
                    }
                }
                else if ((bool?)request["sow"] == true)
                {
                    if (Full() || !Spend(player, (int?)level["collectiblesRequired"] ?? 1))
                        throw new SeamFault(400, ErrorCodes.BadRequest, "Nothing to sow: the level is full or the collectables are too few");
                    var names = baskets.Properties().Select(b => b.Name).ToList();
                    var plots = new JObject();
                    int filled = 0, extra = 0;
                    for (int plot = 0; plot < ((int?)level["plotCount"] ?? 0); plot++)
                    {
                        string crop = names[_bingoRandom.Next(names.Count)];
                        plots[plot.ToString()] = crop;
                        var basket = baskets[crop];
                        int had = (int)basket["itemsColleced"], need = (int)basket["itemsRequired"];
                        basket["itemsColleced"] = had + 1;
                        if (had + 1 == need) filled++;
                        else if (had >= need) extra++;
                    }
                    var awards = new JObject();
                    if (filled > 0) awards["BUCKET"] = filled * ((int?)level["awardForBucket"] ?? 0);
                    if (extra > 0) awards["EXTRA_ITEM"] = extra * ((int?)level["awardForExtraItems"] ?? 0);
                    if (filled > 0 && Full()) awards["LEVEL_COMPLETE"] = level["levelAward"];
                    won = awards.Properties().Sum(a => (long)a.Value);
                    wins["plotResult"] = new JObject { ["plots"] = plots, ["awards"] = awards };
                }
            }
            wins["clientData"] = state["clientData"]?.DeepClone();
            wins["currentLevelState"] = new JObject { ["itemState"] = state["itemState"].DeepClone() };
            return ThemeResult(user, player, won, wins);
        }
    }
}
