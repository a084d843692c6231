/*
 * Race state shared by the race commands and views: the engine config, the latest spin result and
 * the maps taken from it. Level and completion flags live in the injected IMetaGameModel. Keyed
 * lookups return -1, 0 or null for a missing key, while loops over positions or character ids
 * assume keys run from 1 to Count. MetaRaceSpinResultCommand fills most fields before these
 * queries are used.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo.meta.game;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
    public class MetaRaceModel
    {
        [Inject] IMetaGameModel metagameModel { get; set; }
        public MetaRaceGameEngine engineConfig { get; set; }
        public MetaRaceSpinResultVO resultVO { get; set; }

        /// <summary>
        /// Reads and writes pass straight to the shared IMetaGameModel, so other metagame code sees
        /// the same level value.
        /// </summary>
        public int CurrentLevel
        {
            get
            {
                return metagameModel.currentLevel;
            }
            set
            {
                metagameModel.currentLevel = value;
            }
        }
        
        public bool IsMetaGameComplete
        {
            get
            {
                return metagameModel.isMetaGameComplete;
            }
            set
            {
                metagameModel.isMetaGameComplete = value;
            }            
        }
        public MetaRaceSaveData saveData { get; set; }
        public SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> AwardPayouts;

        public Dictionary<int, WinnerInfo> winnerInfoMap;
        public Dictionary<int, TrackInfo> trackInfoMap;
        public CoinInfo coinInfo;
        public MetaRaceLevelInfo currentLevelInfo;
        public int selectedCharId;
        public List<int> inRaceCharIds = new List<int>();

       

        /// <summary>
        /// Linear search over engineConfig.levels; a level id missing from the config gives 0.
        /// </summary>
        public int GetCollectiblesRequiredForLevel(int level)
        {
            foreach (MetaRaceLevelInfo levelInfo in engineConfig.levels)
            {
                if (levelInfo.id == level)
                {
                    return levelInfo.collectiblesRequired;
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Returns 0 when no level has this id, the same as GetCollectiblesRequiredForLevel.
        /// </summary>
        public int GetAwardForLevel(int level)
        {
            MetaRaceLevelInfo level1 = engineConfig.levels.Find(z => z.id == level);
            if (level1 != null)
                return level1.levelAward;

            return 0;
        }

        public MetaRaceLevelInfo GetCurrentLevelInfo()
        {
            return GetLevelInfo(metagameModel.currentLevel);
        }

        /// <summary>
        /// Returns null when the level is not configured; engineConfig must be set first.
        /// </summary>
        public MetaRaceLevelInfo GetLevelInfo(int level)
        {
            MetaRaceLevelInfo info = engineConfig.levels.Find(z => z.id == level);
            if (info != null)
                return info;

            return null;
        }
        
        /// <summary>
        /// A missing id is logged and gives -1, so callers that compare with &gt; 0 treat it as no
        /// collectible.
        /// </summary>
        public int GetCollectiblesForId(int id)
        {
            if (!resultVO.newSessionState.minigameSpinParams.collectibles.ContainsKey(id))
            {
                VBLog.LogHandledException($"collectibles doesn't contain a key:{id}");
                return -1;
            }

            return resultVO.newSessionState.minigameSpinParams.collectibles[id];
        }
        
        /// <summary>
        /// Checks collectible ids 1 to trackRow. With trackRow 3 it asks for ids 1, 2 and 3 and
        /// stops at the first count above 0.
        /// </summary>
        public bool HasCollectible()
        {
            for (int row = 0; row < currentLevelInfo.trackRow; row++)
            {
                if (GetCollectiblesForId(row + 1) > 0)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Returns false when AwardPayouts is null, whereas GetTokenAwardByType dereferences it
        /// directly.
        /// </summary>
        public bool HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            if (AwardPayouts != null && AwardPayouts.ContainsKey(tokenAwardType)) return true;
            return false;
        }
        
        public int GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            if (!AwardPayouts.ContainsKey(tokenAwardType))
            {
                VBLog.LogHandledException("AwardPayouts doesn't contain a key:" + tokenAwardType);
                return 0;
            }
            return AwardPayouts[tokenAwardType];
        }
        
        //Get Player at Win Position
        public int GetPlayerAtWinPosition(int winPosition)
        {
            if (!winnerInfoMap.ContainsKey(winPosition))
            {
                VBLog.LogHandledException("Winner info doesn't contain a key:" + winPosition);
                return -1;
            }
            return winnerInfoMap[winPosition].charId;
        }

        /// <summary>
        /// Walks positions 1 to winnerInfoMap.Count, so with 4 winners it checks positions 1, 2, 3
        /// and 4. Keys must be contiguous from 1, or the indexer throws.
        /// </summary>
        public int GetWinPositionForCharId(int charId)
        {
            for (int x = 0; x < winnerInfoMap.Count; x++)
            {
                if (winnerInfoMap[x + 1].charId == charId)
                {
                    return x + 1;
                }
            }

            return -1;
        }

        public TrackInfo GetTrackDataForId(int trackId)
        {
            if (!trackInfoMap.ContainsKey(trackId))
            {
                VBLog.LogHandledException("Trackinfo doesn't contain a key:" + trackId);
                return null;
            }
            return trackInfoMap[trackId];
        }
        //Get Track of Winner
        public TrackInfo GetTrackDataForCharId(int charId)
        {
            // Assumes track ids run from 1 to Count. A gap makes GetTrackDataForId log and return
            // null, and reading charId from that null throws.
            for (int x = 0; x < trackInfoMap.Count; x++)
            {
                if (GetTrackDataForId(x + 1).charId == charId)
                {
                    return GetTrackDataForId(x + 1);
                }
            }

            return null;
        }

        /// <summary>
        /// Refills and returns the same inRaceCharIds list on each call, so a caller holding an
        /// earlier result sees it change. A character counts as in the race when its track moves
        /// forward: from 2 to 5 gives 3 &gt; 0. Every char id from 1 to Count needs a track,
        /// because a null track is dereferenced.
        /// </summary>
        public List<int> GetRaceCharIds()
        {
            inRaceCharIds.Clear();
            for (int x = 0; x < trackInfoMap.Count; x++)
            {
                TrackInfo trackInfo = GetTrackDataForCharId(x + 1);
                if (trackInfo.toPositionIndex-trackInfo.fromPositionIndex > 0)
                {
                    inRaceCharIds.Add(x+1);
                }
            }
            return inRaceCharIds;
        }

        /// <summary>
        /// winRewards is indexed with keys 1 to Count; returns the amount whose winPosition
        /// matches, or -1 if none does.
        /// </summary>
        public int GetWinAmountForPosition(int position)
        {
            for (int winPos = 0; winPos < currentLevelInfo.winRewards.Count; winPos++)
            {
                if (currentLevelInfo.winRewards[winPos + 1].winPosition == position)
                {
                    return currentLevelInfo.winRewards[winPos + 1].winAmount;
                }
            }
            return -1;
        }

        /// <summary>
        /// True only when every character from 1 to Count has a win position and has reached its
        /// destination, meaning fromPositionIndex equals toPositionIndex.
        /// </summary>
        public bool IsLevelComplete()
        {
            //if all NPC reached their finishing position , according to this level is completed.
            for (int x = 0; x < winnerInfoMap.Count; x++)
            {
                TrackInfo trackData = GetTrackDataForCharId(x + 1);
                if (GetWinPositionForCharId(x + 1) == -1 || trackData.fromPositionIndex != trackData.toPositionIndex)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Indexes the level status of the latest spin result by level; resultVO must already be
        /// set.
        /// </summary>
        public string GetLevelStatusById(int level)
        {
            return resultVO.metaGameWins.levelStatus[level];
        }
    }

    /// <summary>
    /// Serializable so a track cell's transform and coin-award flag can be set in the Unity
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class RaceTrackCell
    {
        public Transform transform;
        public bool canShowCoinAward;
    }
}
