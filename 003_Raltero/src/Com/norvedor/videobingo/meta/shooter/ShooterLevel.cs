/*
 * Plain JSON holders for one shooter wave: LevelStatus gives the kill target, spawn limits and
 * per-enemy counts, ProgressData a completed/required pair, and KilledCount a per-id kill tally.
 */
using System.Collections.Generic;
using com.norvedor.framework;
using Newtonsoft.Json;
using com.norvedor.framework.attributes;

namespace com.norvedor.videobingo.meta.shooter
{
	public class LevelStatus
	{
		[JsonProperty("id")]
		public int levelId;
		[JsonProperty("totalEnemiesToKill")]
		public int totalEnemiesToKill;
		[JsonProperty("isBonusLevel")]
		public bool isBonusLevel;
		[JsonProperty("maxSpawnCount")]
		public int maxSpawnCount;
		[JsonProperty("spawnIntervalInSec")]
		public int spawnIntervalInSec;

		/// <summary>
		/// The constructor does not create this list, so it stays null unless the JSON supplies it.
		/// </summary>
		[JsonProperty("levelEnemies")]
		public List<EnemyStatus> levelEnemies;


		public LevelStatus()
		{
		}
	}

	public class EnemyStatus
	{
		[JsonProperty("count")]
		public int count;
		[JsonProperty("enemyID")]
		public int enemyID;

		public EnemyStatus()
		{
		}
	}

	public class ProgressData
	{
		[JsonProperty("completed")]
		public int completed;
		[JsonProperty("required")]
		public int required;

		/// <summary>
		/// With no parameterless constructor, Json.NET builds this through this constructor by
		/// matching the parameter names to the "completed" and "required" keys.
		/// </summary>
		public ProgressData(int completed, int required)
		{
			this.completed = completed;
			this.required = required;
		}
	}

	public class KilledCount
	{
		[JsonProperty("id")]
		public int id;
		[JsonProperty("count")]
		public int count;

		public KilledCount(int id, int count)
		{
			this.id = id;
			this.count = count;
		}

	}
}
