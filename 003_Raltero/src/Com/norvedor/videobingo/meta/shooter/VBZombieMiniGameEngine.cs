/*
 * Newtonsoft.Json data classes for the zombie shooter engine config: enemy types, levels with
 * their enemy counts and spawn settings, and kill-streak awards. The JsonProperty names fix the
 * JSON keys, so a field can be renamed only if its attribute text stays. For example, killCount is
 * read from count and waveInfo from miniGameLevelsList.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.enums;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.shooter
{
    public class ZombieData
    {
        [JsonProperty("id")] public int id;
        /// <summary>
        /// The initializers act as defaults, because Json.NET leaves a field as initialized when
        /// its key is absent. A bare entry is therefore a NORMAL zombie with move speed 1 that
        /// needs one shot.
        /// </summary>
        [JsonProperty("name")] public string name = ZombieType.NORMAL.ToString();
        [JsonProperty("moveSpeed")] public int moveSpeed = 1;
        [JsonProperty("shootsToKill")] public int shootsToKill = 1;
        [JsonProperty("cancelSquashStreak")] public bool cancelSquashStreak = false;
        [JsonProperty("moveType")] public int moveType = 0;
        /// <summary>
        /// The JSON key is disapperTimerInSec exactly as written, and the field name differs from
        /// it.
        /// </summary>
        [JsonProperty("disapperTimerInSec")] public int disappearTimerInSec = 0;
        [JsonProperty("awardPoint")] public int awardPoint;
    }

    public class LevelData
    {
        [JsonProperty("id")] public int id;
        [JsonProperty("totalEnemiesToKill")] public int totalEnemiesToKill;
        [JsonProperty("maxSpawnCount")] public int maxSpawnCount;
        [JsonProperty("spawnIntervalInSec")] public int spawnIntervalInSec;
        [JsonProperty("isbonusLevel")] public bool isbonusLevel; 
        [JsonProperty("levelEnemies")] public List<EnemyInLevel> levelEnemies;
    }

    public class EnemyInLevel
    {
        [JsonProperty("enemyId")] public int enemyId;
        [JsonProperty("count")] public int count;
    }

    public class KillStreakData
    {
        [JsonProperty("id")] public int id;
        [JsonProperty("count")] public int killCount;
        [JsonProperty("award")] public int award;
    }

    public class GamePlay
    {
        [JsonProperty("miniGameLevelsList")] public List<LevelData> waveInfo;
        [JsonProperty("killStreaks")] public List<KillStreakData> killStreaks;
    }

    public class VBZombieMiniGameEngine : VBMetaGameEngine
    {
        [JsonProperty("enemyList")] public List<ZombieData> zombieList;
        [JsonProperty("gamePlay")] public GamePlay gamePlay;
    }
}
