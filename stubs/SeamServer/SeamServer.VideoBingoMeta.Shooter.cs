// Stand-in for the Seam video bingo backend's shooter meta game: waves of enemies shot with collectables, kills and kill streaks paid in tokens.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Opens wave index of the engine's gamePlay.miniGameLevelsList: its enemies all remaining, its kills at 0.</summary>
        private static void StartShooterWave(JObject state, JObject engine, int index)
        {
            var waves = (JArray)engine["gamePlay"]["miniGameLevelsList"];
            var wave = (JObject)waves[index];
            state["status"] = new JObject(waves.Select((w, i) => new JProperty((string)w["id"], i < index ? "completed" : i == index ? "unlocked" : "locked")));
            state["remainingEnemies"] = new JObject
            {
                ["id"] = wave["id"], ["totalEnemiesToKill"] = wave["totalEnemiesToKill"], ["isBonusLevel"] = wave["isbonusLevel"],
                ["maxSpawnCount"] = wave["maxSpawnCount"], ["spawnIntervalInSec"] = wave["spawnIntervalInSec"],
                ["levelEnemies"] = new JArray(wave["levelEnemies"].Select(e => new JObject { ["enemyID"] = e["enemyId"], ["count"] = e["count"] }))
            };
            state["levelProgress"] = new JObject { ["completed"] = 0, ["required"] = wave["totalEnemiesToKill"] };
            state["totalProgress"] ??= new JObject { ["completed"] = 0, ["required"] = waves.Sum(w => (int)w["totalEnemiesToKill"]) };
            state["killCount"] = new JArray();
            state["killStreakCount"] = new JArray();
            state["streakCount"] = 0;
            state["clientData"] = new JObject { ["zombiesOnStage"] = new JArray(), ["selfDestructZombies"] = 0, ["waveId"] = wave["id"] };
            state["isComplete"] = false;
        }

        /// <summary>
        /// GET: the wave as saved. POST: the shots taken since the last call (held collectables down to collectibleCount) must cover
        /// the reported kills (killCount, each enemy its shootsToKill) of enemies still remaining in the wave; each kill pays its
        /// enemy's awardPoint and each reported streak (killStreakCount, a configured streak's count, no more streak kills than kills)
        /// its award. isComplete with the wave's kills done opens the next wave (after the last, the meta game is complete).
        /// </summary>
        private JObject PlayShooter(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            long won = 0;
            if (request != null)
            {
                var enemies = engine["enemyList"].ToDictionary(e => (int)e["id"]);
                var remaining = ((JArray)state["remainingEnemies"]["levelEnemies"]).ToDictionary(e => (int)e["enemyID"]);
                var kills = (request["killCount"] as JArray ?? new JArray()).Select(k => (id: (int)k["id"], count: (int)k["count"])).Where(k => k.count > 0).ToList();
                var streaks = (request["killStreakCount"] as JArray ?? new JArray()).Select(s => (int)s).ToList();
                int id = (int?)_bingoData["collectibleId"] ?? 0;
                player.Collectables.TryGetValue(id, out int held);
                int left = (int?)request["collectibleCount"] ?? held;
                if (left < 0 || left > held) throw new SeamFault(400, ErrorCodes.BadRequest, $"collectibleCount {left} is not within the {held} held");
                foreach (var kill in kills)
                {
                    if (!remaining.TryGetValue(kill.id, out JToken enemy) || (int)enemy["count"] < kill.count)
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"{kill.count} kills of enemy {kill.id} are more than the wave holds");
                }
                if (held - left < kills.Sum(k => k.count * ((int?)enemies[k.id]["shootsToKill"] ?? 1)))
                    throw new SeamFault(400, ErrorCodes.BadRequest, $"{held - left} shots cannot make the kills reported");
                var streakAwards = engine["gamePlay"]["killStreaks"].ToDictionary(s => (int)s["count"], s => (long)s["award"]);
                if (streaks.Any(s => !streakAwards.ContainsKey(s)) || streaks.Sum() > kills.Sum(k => k.count))
                    throw new SeamFault(400, ErrorCodes.BadRequest, "The kill streaks reported are not earned by the kills");

                player.Collectables[id] = left;
                int waveKills = 0;
                foreach (var kill in kills)
                {
                    remaining[kill.id]["count"] = (int)remaining[kill.id]["count"] - kill.count;
                    won += kill.count * ((long?)enemies[kill.id]["awardPoint"] ?? 0);
                    if (!((bool?)enemies[kill.id]["cancelSquashStreak"] ?? false)) waveKills += kill.count;
                }
                won += streaks.Sum(s => streakAwards[s]);
                state["levelProgress"]["completed"] = (int)state["levelProgress"]["completed"] + waveKills;
                state["totalProgress"]["completed"] = (int)state["totalProgress"]["completed"] + waveKills;
                state["streakCount"] = (int?)request["streakCount"] ?? 0;
                if (request["clientData"] is JObject clientData) state["clientData"] = clientData.DeepClone();
                if ((bool?)request["isComplete"] == true)
                {
                    if ((int)state["levelProgress"]["completed"] < (int)state["levelProgress"]["required"])
                        throw new SeamFault(400, ErrorCodes.BadRequest, "The wave still has enemies to kill");
                    var waves = (JArray)engine["gamePlay"]["miniGameLevelsList"];
                    int index = waves.IndexOf(waves.First(w => (int)w["id"] == (int)state["remainingEnemies"]["id"]));
                    if (index + 1 < waves.Count) StartShooterWave(state, engine, index + 1);
                    else
                    {
                        state["status"][(string)state["remainingEnemies"]["id"]] = "completed";
                        state["metaGameCompletionTriggered"] = true;
                    }
                }
            }
            state["collectibleCount"] = player.Collectables.TryGetValue((int?)_bingoData["collectibleId"] ?? 0, out int count) ? count : 0;
            var wins = (JObject)state.DeepClone();
            wins.Remove("type");
            wins.Remove("engineName");
            return ThemeResult(user, player, won, wins);
        }
    }
}
