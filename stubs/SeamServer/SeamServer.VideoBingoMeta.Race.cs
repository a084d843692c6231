// Stand-in for the Seam video bingo backend's race meta game: the player picks a runner, each held collectable moves it one tile, the other runners move by a seeded random, places, coins and the level's awards are paid in tokens.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Opens level index of the engine's levels: every runner (one a track, charId = track) at the start, no runner picked ("LOCKED").</summary>
        private static void StartRaceLevel(JObject state, JObject engine, int index)
        {
            var levels = (JArray)engine["levels"];
            var level = (JObject)levels[index];
            state["status"] = new JObject(levels.Select((l, i) => new JProperty((string)l["id"], i < index ? "COMPLETED" : "LOCKED")));
            state["currentLevel"] = level.DeepClone();
            state["selectedCharId"] = null;
            state["trackInfo"] = new JObject(Enumerable.Range(1, (int)level["trackRow"]).Select(c =>
                new JProperty(c.ToString(), new JObject { ["charId"] = c, ["fromposition"] = 0, ["toposition"] = 0 })));
            state["charCollectibles"] = new JObject(Enumerable.Range(1, (int)level["trackRow"]).Select(c => new JProperty(c.ToString(), 0)));
            state["winnerInfo"] = new JObject();
            state["awards"] = new JObject();
            state["coinInfo"] = new JObject { ["previousPosition"] = new JObject { ["row"] = 0, ["col"] = 0 }, ["nextposition"] = new JObject { ["row"] = 0, ["col"] = 0 } };
            state["isComplete"] = false;
        }

        /// <summary>
        /// POST with selectedCharId picks the level's runner (the level "UNLOCKED"); POST isComplete, once the picked runner has a place,
        /// opens the next level (after the last, the meta game is complete). Then, with a runner picked and not yet finished, the held
        /// collectables all go to it (a tile each); every other runner moves 0 to as many tiles by the seeded random. Runners reaching
        /// the end (trackCol) take the next places, the quicker (fewest of its moves used) first. Awards: TOKEN the coin on the picked
        /// runner's track when it passes it, POSITION its place's winAmount, EXTRA_ITEM awardForExtraCollectible a collectable left
        /// over at the end, LEVEL_COMPLETE the levelAward.
        /// </summary>
        private JObject PlayRace(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var level = (JObject)state["currentLevel"];
            string picked = (string)state["selectedCharId"];
            if ((bool?)request?["isComplete"] == true)
            {
                if (picked == null || !((JObject)state["winnerInfo"]).Properties().Any(p => (string)p.Value["charId"] == picked))
                    throw new SeamFault(400, ErrorCodes.BadRequest, "The picked runner has not finished the race");
                var levels = (JArray)engine["levels"];
                int index = levels.IndexOf(levels.First(l => (int)l["id"] == (int)level["id"]));
                if (index + 1 < levels.Count) StartRaceLevel(state, engine, index + 1);
                else
                {
                    state["status"][(string)level["id"]] = "COMPLETED";
                    state["metaGameCompletionTriggered"] = true;
                }
                return ThemeResult(user, player, 0, RaceWins(state));
            }
            if (picked == null && int.TryParse((string)request?["selectedCharId"], out int pick))
            {
                if (pick < 1 || pick > (int)level["trackRow"]) throw new SeamFault(400, ErrorCodes.BadRequest, $"No runner {pick} in this race");
                state["selectedCharId"] = picked = pick.ToString();
                state["status"][(string)level["id"]] = "UNLOCKED";
                int coinRow = pick, coinCol = _bingoRandom.Next(1, (int)level["trackCol"]);
                var coin = new JObject { ["row"] = coinRow, ["col"] = coinCol };
                state["coinInfo"] = new JObject { ["previousPosition"] = coin.DeepClone(), ["nextposition"] = coin };
            }

            var awards = new JObject();
            state["awards"] = awards;
            var track = (JObject)state["trackInfo"];
            int end = (int)level["trackCol"];
            int id = (int?)_bingoData["collectibleId"] ?? 0;
            player.Collectables.TryGetValue(id, out int held);
            if (picked != null && held > 0 && (int)track[picked]["toposition"] < end && Spend(player, held))
            {
                var finished = new System.Collections.Generic.List<(string charId, double used)>();
                foreach (var runner in track.Properties())
                {
                    int from = (int)runner.Value["toposition"], moves = runner.Name == picked ? held : _bingoRandom.Next(0, held + 1);
                    if (from == end) moves = 0;
                    int to = System.Math.Min(from + moves, end);
                    runner.Value["fromposition"] = from;
                    runner.Value["toposition"] = to;
                    state["charCollectibles"][runner.Name] = moves;
                    if (to == end && from < end) finished.Add((runner.Name, (end - from) / (double)moves + _bingoRandom.NextDouble() * 1e-6));
                }
                var winners = (JObject)state["winnerInfo"];
                foreach (var runner in finished.OrderBy(f => f.used))
                    winners[(winners.Count + 1).ToString()] = new JObject { ["charId"] = int.Parse(runner.charId) };

                var coin = (JObject)state["coinInfo"]["nextposition"];
                int pickedFrom = (int)track[picked]["fromposition"], pickedTo = (int)track[picked]["toposition"];
                if ((int)coin["col"] > pickedFrom && (int)coin["col"] <= pickedTo)
                {
                    awards["TOKEN"] = level["coinAward"];
                    state["coinInfo"]["previousPosition"] = coin.DeepClone();
                    if (pickedTo + 1 < end) coin["col"] = _bingoRandom.Next(pickedTo + 1, end);
                }
                if (pickedTo == end)
                {
                    int place = int.Parse(winners.Properties().First(p => (string)p.Value["charId"] == picked).Name);
                    awards["POSITION"] = ((JObject)level["winReward"]).Properties().Select(p => p.Value).FirstOrDefault(r => (int)r["winPosition"] == place)?["winAmount"] ?? 0;
                    int extra = held - (end - pickedFrom);
                    if (extra > 0) awards["EXTRA_ITEM"] = extra * (int)level["awardForExtraCollectible"];
                    awards["LEVEL_COMPLETE"] = level["levelAward"];
                }
            }
            else
            {
                foreach (var runner in track.Properties()) runner.Value["fromposition"] = runner.Value["toposition"];
            }
            long won = awards.Properties().Sum(p => (long)p.Value);
            state["tokensEarned"] = won;
            return ThemeResult(user, player, won, RaceWins(state));
        }

        private static JObject RaceWins(JObject state)
            => new JObject { ["status"] = state["status"].DeepClone(), ["clientData"] = new JObject { ["completedNodeId"] = state["currentLevel"]["id"], ["isNodeComplete"] = state["isComplete"] } };
    }
}
