/*
 * Holds mystery meta-game state: engine nodes looked up by level id, per-item status strings, and
 * working lists of active and found items in the room. UpdateRoomData rebuilds the working
 * collections from subLevelStatus: each item becomes active, its status string is parsed into the
 * enum, and completed items move to the found list. AllRoomObjectsFound then reports whether no
 * item is LOCKED or UNLOCKED. Level lookups return null or 0 when no node has the requested id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MetaMysteryModel : MetagameModel
    {
        
        #region METAENGINE_INSTANCE
        public MetaMysteryGameEngine engineConfig { get; set; }
        #endregion

        public MetaMysterySpinResultVO resultVO { get; set; }
		
		/// <summary>
		/// Keys are item ids; values are status names that GetItemStatusForLevel parses without
		/// regard to case.
		/// </summary>
		public SortedDictionary<int, string> subLevelStatus {
			get;
			set;
		}
        public MetaMysterySaveData saveData { get; set; }
		  
        #region TEMP_STORAGE
        public int RoomId { get; set; }
        public List<int> activeItemsInRoom { get; set; }
        public List<int> itemsFound { get; set; }
        public SortedDictionary<int, ENUM_NODE_PROGRESSION_STATUS> currentItemsStatus { get; set; }
        public bool IsIntroComplete { get; set; }
        public bool IsOutroComplete { get; set; }
        public string CharacterName { get; set; }
        /// <summary>
        /// Incremented by the dialog mediator on skip and cleared in ResetOnNodeComplete.
        /// </summary>
        public int SkipCountForLevel { get; set; }
        public int HintCountForLevel { get; set; }
        public MetaMysteryModel()
        {
            activeItemsInRoom = new List<int>();
            itemsFound = new List<int>();
            IsIntroComplete = false;
            IsOutroComplete = false;
            currentItemsStatus = new SortedDictionary<int, ENUM_NODE_PROGRESSION_STATUS>();
            SkipCountForLevel = 0;
            HintCountForLevel = 0;
        }

        /// <summary>
        /// Unlike ResetOnSave, this keeps currentItemsStatus but also clears the skip and hint
        /// counters.
        /// </summary>
        public override void ResetOnNodeComplete()
        {
            itemsFound.Clear();
            activeItemsInRoom.Clear();
            SkipCountForLevel = 0;
            HintCountForLevel = 0;
        }

        public override void ResetOnSave()
        {
            // data stored locally here so after save we dont reflect changes made after making zones
            itemsFound.Clear();
            activeItemsInRoom.Clear();
            currentItemsStatus.Clear();
        }

        /// <summary>
        /// For example, statuses {1: COMPLETED, 2: UNLOCKED} give false, while an empty dictionary
        /// gives true.
        /// </summary>
        public bool AllRoomObjectsFound()
        {
            if (currentItemsStatus == null ) return false;
            bool cond = (currentItemsStatus.ContainsValue(ENUM_NODE_PROGRESSION_STATUS.LOCKED) ||
                         currentItemsStatus.ContainsValue(ENUM_NODE_PROGRESSION_STATUS.UNLOCKED));
            return !cond;
        }

        #endregion

        /// <summary>
        /// Linear scan over the nodes; a level with no node needs 0 collectibles.
        /// </summary>
        public override int GetCollectiblesRequiredForLevel(int level)
        {
            foreach (var mysteryLevelInfo in engineConfig.nodes)
            {
                if (mysteryLevelInfo.id == level)
                {
                    return mysteryLevelInfo.collectiblesRequired;
                }
            }
            return 0;
        }
        
        #region LEVELS
        public MetaMysteryLevelInfo GetCurrentLevelInfo()
        {
            return GetLevelInfo(currentLevel);
        }
        public MetaMysteryLevelInfo GetLevelInfo(int level)
        {
            var levelInfo = engineConfig.nodes.Find(z => z.id == level);
            if (levelInfo != null)
                return levelInfo;
            return null;
        }

        public MysteryItemInfo GetItemInfo(int level,int itemId)
        {
            MetaMysteryLevelInfo levelInfo = GetLevelInfo(level);
            if (levelInfo != null)
                return levelInfo.items.Find(x => x.id == itemId);
            return null;
        }

        public int GetAwardForLevel(int level)
        {
            var levelInfo = engineConfig.nodes.Find(z => z.id == level);
            if (levelInfo != null)
                return levelInfo.award;
            return 0;
        }
        #endregion
        
        #region ROOM_DATA
        public int GetCurrentRoomId()
        {
            return GetRoomId(currentLevel);
        }
        public int GetRoomId(int level)
        {
            var levelInfo = engineConfig.nodes.Find(z => z.id == level);
            if (levelInfo != null)
                return levelInfo.roomId;
            // A level without a node maps to room 0.
            return 0;
        }
		
		/// <summary>
		/// A new id moves from active to found; a repeated id is logged and both lists stay
		/// unchanged.
		/// </summary>
		public void AddItemFound(int itemId)
        {
            if (!itemsFound.Contains(itemId))
            {
                itemsFound.Add(itemId);
                activeItemsInRoom.Remove(itemId);
            }
            else VBLog.LogHandledException(new Exception("Item already found : id = " + itemId));
        }

        public void UpdateRoomData()
        {
            // Clearing first is required because currentItemsStatus.Add throws on a key that is
            // already present.
            ResetOnSave();
			
			foreach (var rule in subLevelStatus) {
                activeItemsInRoom.Add(rule.Key);
                currentItemsStatus.Add(rule.Key, GetItemStatus(rule.Key));
               
                // For example, {3: "completed", 5: "locked"} gives active [5], found [3], with
                // both statuses recorded.
                if (currentItemsStatus[rule.Key] == ENUM_NODE_PROGRESSION_STATUS.COMPLETED) AddItemFound(rule.Key);
            }
        }

        public ENUM_NODE_PROGRESSION_STATUS GetItemStatus(int itemID)
        {
            return GetItemStatusForLevel(currentLevel, itemID);
        }

        public ENUM_NODE_PROGRESSION_STATUS GetItemStatusForLevel(int level, int itemID)
        {
            var levelInfo = GetLevelInfo(level);
            if (levelInfo != null)
            {
                // The level only gates the lookup; the status always comes from subLevelStatus. A
                // missing id leaves StatusValue null, which Enum.Parse rejects with an exception.
                subLevelStatus.TryGetValue(itemID, out string StatusValue);
                return (ENUM_NODE_PROGRESSION_STATUS) Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), StatusValue,
                    true);
            }
            // A level with no node reports its items as LOCKED.
            return ENUM_NODE_PROGRESSION_STATUS.LOCKED;
        }
        #endregion
    }
}
