/*
 * Keeps the client-side state of one zombie wave: how many of each type remain, are queued, are on
 * stage and have been killed, plus token and kill-streak tallies. Spin-result processing fills the
 * remaining counts, PopulateZombiesInQueue turns them into a shuffled queue, and zombies move from
 * the queue onto the stage list and leave it when killed or self-destructed. Each removal updates
 * kill counts and awarded tokens, which the save and node-complete commands later send. Zombie
 * stats are looked up in zombieGameConfig, so it must be set before any lookup.
 */
using System.Collections.Generic;
using FrameLib;
using UnityEngine;
using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
	public class MetagameZombieModel : MetagameModel {
		public const int COLLECTIBLE_ID = 1;

		//Collectible
		public const int ELIGIBLE_COLLECTIBLE_COUNT_MIN = 1;

		//Killstreak
		public const int KILLSTREAK_ELIGIBLE_MIN_KILLS = 2;

		public VBZombieMiniGameEngine zombieGameConfig{ get; set; }

		public MetagameZombieSpinResultVO resultVO { get; set; } 
		public LevelData currentWave {get; set;}

		//wave related params
		public Dictionary<ZombieType, int> zombiesRemaining {get; set;}
		public Dictionary<ZombieType, int> zombiesKilled {get; set;}
		public int totalZombiesKilled {get; set;}
		public int zombiesKilledInWave {get; set;}
		public int tokenAwarded {get; set;}
		public List<ZombieOnStage> zombiesOnStage {get; set;}
		public List<ZombieType> zombiesInQueue { get; set;}
		public List<int> streakCount { get; set;}
		public int currentStreakCount { get; set;}
		public int pumpkinMissCount { get; set;}
		public int selfDestructZombieCount { get; set;}
		public int maxKillStreakCount{ get; set;}

		/// <summary>
		/// All collections start empty rather than null, so the reset methods and lookups can run
		/// before any data arrives.
		/// </summary>
		public MetagameZombieModel() : base(){
			zombiesKilled = new Dictionary<ZombieType, int>();
			zombiesRemaining = new Dictionary<ZombieType, int>();
			zombiesOnStage = new List<ZombieOnStage>();
			zombiesInQueue = new List<ZombieType>();
			streakCount = new List<int>();
		}

		/// <summary>
		/// Clears only kill and reward tallies; the queue, the stage list and the remaining counts
		/// stay intact.
		/// </summary>
		public override void ResetOnSave () {
			zombiesKilledInWave = 0;
			zombiesKilled.Clear();

            streakCount.Clear();
			totalZombiesKilled = 0;
			zombiesKilledInWave = 0;
			maxKillStreakCount = 0;
			tokenAwarded = 0;
		}

		/// <summary>
		/// Clears every wave collection and tally and marks the metagame as not complete;
		/// currentStreakCount and maxKillStreakCount keep their values.
		/// </summary>
		public override void ResetOnNodeComplete () {		
			tokenAwarded = 0;
			totalZombiesKilled = 0;
			zombiesKilledInWave = 0;
			zombiesInQueue.Clear();
			zombiesOnStage.Clear();
			zombiesKilled.Clear();
			zombiesRemaining.Clear();
			streakCount.Clear();

			pumpkinMissCount = 0;
			selfDestructZombieCount = 0;

			isMetaGameComplete = false;
		}

		/// <summary>
		/// Matches the config's zombie id against the enum's integer value; callers below read
		/// fields of the result directly.
		/// </summary>
		public ZombieData GetZombieOfType(ZombieType type){			
			return zombieGameConfig.zombieList.Find (z => z.id == (int)type);
		}

		/// <summary>
		/// Adds each type once per remaining count, then shuffles; for example {NORMAL: 2, TRAP: 1}
		/// gives three entries in random order. Existing queue entries are not cleared here.
		/// </summary>
		public void PopulateZombiesInQueue()
		{
			foreach (ZombieType type in zombiesRemaining.Keys) {
				for (int i = 0; i < zombiesRemaining [type]; i++) {
					AddZombieToQueue (type);
				}
			}
			zombiesInQueue.Shuffle ();
		}

		/// <summary>
		/// An insertIndex of -1 appends; any other value must lie between 0 and the queue length,
		/// or Insert throws.
		/// </summary>
		public void AddZombieToQueue(ZombieType type, int insertIndex = -1){		
			if (insertIndex == -1) {
				zombiesInQueue.Add (type);
			} else {
				zombiesInQueue.Insert(insertIndex, type);
			}
		}

		/// <summary>
		/// Takes from the front, so the queue must not be empty; on an empty list the indexer
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public ZombieType GetNextInQueue(){
			ZombieType nextType = zombiesInQueue [0];
			zombiesInQueue.RemoveAt (0);
			return nextType;
		}

		public ZombieOnStage GetZombieOnStage(SpawnId id){			
			return zombiesOnStage.Find (z => z.spawnId.CompareTo (id) == 0);
		}

		/// <summary>
		/// A new stage entry starts with health equal to its type's shootsToKill.
		/// </summary>
		public ZombieOnStage AddZombieToStageList(ZombieType type, SpawnId id){
			ZombieData zombieData = GetZombieOfType (type);
			ZombieOnStage zombieState = new ZombieOnStage();
			zombieState.type = type;
			zombieState.health = zombieData.shootsToKill;
			zombieState.spawnId = id;
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so this picks
			// 0 or 1 and maps them to direction 1 or -1.
			zombieState.direction = UnityEngine.Random.Range (0, 2) == 0 ? 1 : -1;
			zombiesOnStage.Add (zombieState);
			return zombieState;
		}

		/// <summary>
		/// Returns how many zombies are left on stage after the removal. A self-destruct only
		/// raises selfDestructZombieCount; any other removal counts as a kill and adds award
		/// tokens. The id must be on stage, because an index of -1 makes the list indexer throw.
		/// </summary>
		public int RemoveZombieOnStage(SpawnId id, bool selfDestruct = false){
			int index = zombiesOnStage.FindIndex (z => z.spawnId.CompareTo (id) == 0);	
			if (selfDestruct)
				selfDestructZombieCount++;
			else{
				UpdateKillCount (zombiesOnStage [index].type);
				UpdateKillReward (zombiesOnStage[index].type);
			}
                
			Debug.Log ("----- REMOVING  zombie  : "+zombiesOnStage [index].spawnId.ToString()+", "+zombiesOnStage [index].type.ToString()+", "+zombiesOnStage[index].health);
			zombiesOnStage.RemoveAt (index);
			return zombiesOnStage.Count;
		}

		private void UpdateKillCount (ZombieType type) {	
			// Types flagged cancelSquashStreak are added to zombiesKilled but not to the wave or
			// total kill counts.
			if (!GetZombieOfType (type).cancelSquashStreak) {
				zombiesKilledInWave++;
				totalZombiesKilled++;
			}
			if (!zombiesKilled.ContainsKey (type)) {
				zombiesKilled.Add (type, 1);
			} else {
				zombiesKilled[type] += 1;
			}
		}

		/// <summary>
		/// True only when the current streak equals the largest configured streak, which the spin
		/// result command sets from the last killStreaks entry.
		/// </summary>
		public bool IsMaxEligibleKillStreak(){
			return currentStreakCount == maxKillStreakCount;
		}

		private void UpdateKillReward (ZombieType type) {
			ZombieData zombieData = GetZombieOfType (type);
			tokenAwarded += zombieData.awardPoint;
		}

		/// <summary>
		/// FindLast picks the last entry whose killCount the streak has reached, so killStreaks is
		/// read as sorted ascending: with counts 3, 5 and 7 and a streak of 6, it returns the entry
		/// for 5. A streak of 0, or one below the first entry, returns null.
		/// </summary>
		public KillStreakData GetKillStreakAward(){
			if (currentStreakCount != 0) {
				KillStreakData streakData = zombieGameConfig.gamePlay.killStreaks.FindLast (s => s.killCount <= currentStreakCount);
				if (streakData != null) {
					return streakData;
				}
			}

			return null;
		}

		/// <summary>
		/// Adds the streak's award to the token total and records its kill count so the next save
		/// sends it.
		/// </summary>
		public void UpdateKillStreakAward(KillStreakData streakData){
			tokenAwarded += streakData.award;
			streakCount.Add (streakData.killCount);
		}

		/// <summary>
		/// The threshold 2 matches KILLSTREAK_ELIGIBLE_MIN_KILLS.
		/// </summary>
		public bool IsOnAKillStreak(){
			return currentStreakCount >= 2;
		}

		/// <summary>
		/// Takes the first milestone whose levelCompleteID is at least level and checks whether it
		/// is the final milestone, so mileStoneData is read as sorted by levelCompleteID.
		/// </summary>
		public bool IsLastMileStone(int level){
            return mileStoneData.Find (z => level <= z.levelCompleteID).id == mileStoneData[mileStoneData.Count - 1].id;
		}
	}
}
