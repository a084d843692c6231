/*
 * Declares serializable config shapes for the zombie game: per-zombie stats, per-wave spawn
 * settings, kill-streak awards, and a top-level config that lists zombies, waves and streaks.
 */
using FrameLib;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.shooter 
{
   	[Serializable]
	public class ZombieModel 
	{		
		public int id = 1;	
		/// <summary>
		/// The default name is the text of the enum member ZombieType.NORMAL.
		/// </summary>
		public string name = ZombieType.NORMAL.ToString();
		public int moveSpeed = 1;
		public int moveType = 0;
		public int pumpkinCount = 1;
		public bool cancelSquahStreak = false;
		public int disapperTimerInSec = 0; //time in seconds to disappear
		public int awardPoint = 0;
	}

	[Serializable]
	public class ZombieWaveModel 
	{		
		public int id = 1;
		public bool bonusWave = false;
		public int zombieLimit = 0;
		public int maxSpawnCount = 0;
		public int spawnIntervalInSec = 0;
		public int trapZombieCount = 0;
		public ZombieType[] zombiesInWave;
	}

	[Serializable]
	public class KillStreakModel
	{
		public int count;
		public int award;
	}

	[Serializable]
	public class ZombieGameConfig
	{
		public int totalZombie = 0;
		public List<ZombieData> zombieList = new List<ZombieData>();
		public List<LevelData> waveInfo = new List<LevelData>();
		/// <summary>
		/// The config's lists hold ZombieData, LevelData and KillStreakData rather than the model
		/// classes above.
		/// </summary>
		public List<KillStreakData> killStreak = new List<KillStreakData>();
	}
}
