/*
 * Holds shared state for one saga session: spin-result commands store the latest result, sub-level
 * data and save data here, and other commands query it. The level and completion properties
 * forward to the injected IMetaGameModel. Node lookups search engineConfig, so ExtractConfigData
 * in InitMetaSagaCommand must have run before they are called. Status queries parse strings from
 * the result or sub-level dictionaries into ENUM_NODE_PROGRESSION_STATUS.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaSagaModel
	{
		#region Injects

		[Inject]
		private IMetaGameModel metagameModel { get; set; }

		public MetaSagaGameEngine engineConfig { get; set; }
		public MetaSagaSpinResultVO resultVO { get; set; }
		public SagaSubNodeInfo currentSubLevel { get; set; }
		public SortedDictionary<int, string> subLevelStatus { get; set; }
		public SortedDictionary<int, long> levelAwards { get; set; }
		public MetaSagaSaveData saveData { get; set; }

		#endregion Injects

		public int subNodeCompleteID;
		public SAGA_NPC_ANIM_TYPE NPCAnimType;
		public int SubNodeCompleteForNodeAnim;

		public bool IsSubNodesComplete {
			get { return subNodeCompleteID == 3; }
		}

		public int CurrentLevel
		{
			get => metagameModel.currentLevel;
			set => metagameModel.currentLevel = value;
		}

		public bool IsMetaGameComplete
		{
			get => metagameModel.isMetaGameComplete;
			set => metagameModel.isMetaGameComplete = value;
		}

		public bool isAMileStone(int levelId)
		{
			return metagameModel.isAMileStone(levelId);
		}

		public int GetMilestoneIndex(int levelId)
		{
			return metagameModel.GetMilestoneIndex(levelId);
		}

		public bool IsIntroMileStone(int levelId)
		{
			return metagameModel.IsIntroMileStone(levelId);
		}

		public bool IsNodeCompletion()
		{
			// Missing save data counts as a completed node, so a session without saved data
			// reports true.
			return saveData == null || saveData.isNodeComplete;
		}

		public string GetNodeName(int level)
		{
			// This lookup and the ones below take the first node whose id matches; an unknown
			// level gives an empty name, 0 or null instead of throwing.
			MetagameSagaLevelInfo nodeInfo = engineConfig.nodes.Find(z => z.id == level);
			if (nodeInfo != null)
			{
				return nodeInfo.name;
			}

			return "";
		}

		public int GetCollectiblesRequiredForLevel(int level)
		{
			
			MetagameSagaLevelInfo nodeInfo = engineConfig.nodes.Find(z => z.id == level);
			if(nodeInfo != null)
			{
				return nodeInfo.collectiblesRequired;
			}

			return 0;
		}

		public int GetAwardForLevel(int level)
		{
			MetagameSagaLevelInfo nodeInfo = engineConfig.nodes.Find(z => z.id == level);
			if (nodeInfo != null)
			{
				return nodeInfo.award;
			}
			return 0;
		}

		public MetagameSagaLevelInfo GetLevelInfo(int level)
		{
			MetagameSagaLevelInfo nodeInfo = engineConfig.nodes.Find(z => z.id == level);
			if (nodeInfo != null)
			{
				return nodeInfo;
			}

			return null;
		}

		public ENUM_NODE_PROGRESSION_STATUS GetNodeStatus(int nodeID)
		{
			// The guard checks the current level's config, while the status string comes from the
			// latest result's levelStatus.
			if (GetLevelInfo(CurrentLevel) != null)
			{
				resultVO.metaGameWins.levelStatus.TryGetValue(nodeID, out string status);
				// Parsing ignores case, so "completed" and "COMPLETED" both give COMPLETED; a
				// missing key leaves status null, which Enum.Parse rejects with an exception.
				return (ENUM_NODE_PROGRESSION_STATUS)System.Enum.Parse (typeof(ENUM_NODE_PROGRESSION_STATUS), status, true);
			}

			return ENUM_NODE_PROGRESSION_STATUS.LOCKED;
		}
		public ENUM_NODE_PROGRESSION_STATUS GetCurrentSubNodeStatus (int subLevel)
		{
			return GetSubNodeStatusForLevel(CurrentLevel, subLevel);
		}

		public ENUM_NODE_PROGRESSION_STATUS GetSubNodeStatusForLevel(int level, int subLevel)
		{
			if (GetLevelInfo(level) != null)
			{
				subLevelStatus.TryGetValue(subLevel, out string status);
				return (ENUM_NODE_PROGRESSION_STATUS)System.Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), status, true);
			}

			return ENUM_NODE_PROGRESSION_STATUS.LOCKED;
		}

		public int GetCompletedSubNodeID()
		{
			int nodeID = -1;
			// SortedDictionary iterates keys in ascending order, so the highest completed key
			// wins: with {1: COMPLETED, 2: COMPLETED, 3: LOCKED} the result is 2, and with none
			// completed it stays -1.
			foreach (KeyValuePair<int, string> item in subLevelStatus)
			{
				if (GetCurrentSubNodeStatus(item.Key) == ENUM_NODE_PROGRESSION_STATUS.COMPLETED)
				{
					nodeID = item.Key;
				}
			}

			return nodeID;
		}

		public long GetLevelAwards(int level)
		{
			long totalReward = 0;
			if (resultVO.newSessionState.minigameSpinParams.levelAward != null)
			{
				// TryGetValue writes 0 into totalReward when the level has no entry, so a missing
				// entry and a null map both give 0.
				resultVO.newSessionState.minigameSpinParams.levelAward.TryGetValue(level, out totalReward);
			}

			return totalReward;
		}

		public int GetTotalLevelCount()
		{
			return resultVO.metaGameWins.levelStatus.Count;
		}
	}
}
