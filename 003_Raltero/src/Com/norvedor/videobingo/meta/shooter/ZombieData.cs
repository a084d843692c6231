/*
 * Serializable snapshot of the zombies on stage, each with a type, health, direction and SpawnId,
 * plus a count of self-destructed zombies and the wave id. SpawnId sorts by lane first, then by
 * position.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.meta.game;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.shooter
{
    public class SpawnId : IComparable<SpawnId>
    {
        [JsonProperty("laneId")] public int laneId;
        [JsonProperty("posId")] public int posId;

        public SpawnId(int laneId, int posId)
        {
            this.laneId = laneId;
            this.posId = posId;
        }

        /// <summary>
        /// Lanes decide first and positions only break ties, so [l:1, p:5] sorts before [l:2, p:0];
        /// other must not be null.
        /// </summary>
        public int CompareTo(SpawnId other)
        {
            int laneCompare = laneId.CompareTo(other.laneId);
            return laneCompare != 0 ? laneCompare : posId.CompareTo(other.posId);
        }

        public override string ToString()
        {
            return String.Format("[l:{0}, p:{1}]", laneId, posId);
        }
    }

    public class ZombieOnStage
    {
        [JsonProperty("type")] public ZombieType type;
        [JsonProperty("spawnId")] public SpawnId spawnId;
        [JsonProperty("health")] public int health;
        [JsonProperty("direction")] public int direction;
    }

    public class ZombieSaveData
    {
        [JsonProperty("zombiesOnStage")] public List<ZombieOnStage> zombiesOnStage;
        [JsonProperty("selfDestructZombies")] public int selfDestructZombies;
        [JsonProperty("waveId")] public int waveId;
    }
}
