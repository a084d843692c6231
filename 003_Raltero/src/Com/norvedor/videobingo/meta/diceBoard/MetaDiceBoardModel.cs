/*
 * Holds dice-board metagame state: the engine configuration with its level list, the latest spin
 * result and save data, the tile, dice and level state copied out of that result, and per-level
 * counters. Level lookups search engineConfig.levels by id and return 0 or null when no level
 * matches. UpdateBoardData must run after resultVO is set; it refreshes the current state and
 * rebuilds AwardPayouts, which HasTokenAwardOfType and GetTokenAwardByType then read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardModel : MetagameModel
    {
        public MetaDiceBoardGameEngine engineConfig { get; set; }
        public MetaDiceBoardSpinResultVO resultVO { get; set; }
        public MetaDiceBoardSaveData saveData { get; set; }

        public int BoardId { get; set; }

        /// <summary>
        /// Filled by UpdateBoardData from the current level's configured tiles, kept in sorted key
        /// order.
        /// </summary>
        public SortedDictionary<int, BoardTileInfo> currentTilesState;
        public DiceState currentDiceState;
        public BoardLevelState currentLevelInfoState;
        public DiceResult currentDiceResult;

        /// <summary>
        /// Token awards of the latest dice result, keyed by parsed award type; created on first use
        /// and rebuilt by each UpdateBoardData that has a dice result.
        /// </summary>
        public SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> AwardPayouts;

        public bool isLevelComplete;
        public long awardTokenBalance;
        
        public int diceTapsPerLevel  { get; set; }
        public int positionsMovedPerLevel { get; set; }
        public int boardCoinsWonPerLevel { get; set; }
        public Dictionary<string,int> candysWonPerLevel  { get; set; }

        public bool isAckCall = false;

        public int startPositionFromACK = 1;

        /// <summary>
        /// The candy dictionary is created here so ResetOnNodeComplete can clear it without a null
        /// check.
        /// </summary>
        public MetaDiceBoardModel()
        {
            diceTapsPerLevel = 0;
            positionsMovedPerLevel = 0;
            boardCoinsWonPerLevel = 0;

            candysWonPerLevel = new Dictionary<string, int>();
        }

        /// <summary>
        /// Clears the dictionary in place, so any other holder of the same candysWonPerLevel
        /// instance sees it emptied too.
        /// </summary>
        public override void ResetOnNodeComplete()
        {
            diceTapsPerLevel = 0;
            positionsMovedPerLevel = 0;
            boardCoinsWonPerLevel = 0;
            candysWonPerLevel.Clear();
        }

        public override int GetCollectiblesRequiredForLevel(int level)
        {
            // The first level whose id matches wins; an unknown level gives 0 collectibles.
            foreach(MetaDiceBoardLevelInfo ixdefenInfo in engineConfig.levels)
            {
                if(ixdefenInfo.id == level)
                {
                    return ixdefenInfo.collectiblesRequired;
                }
            }
            return 0;
        }

        public int GetAwardForLevel(int level)
        {
            var levelInfo = engineConfig.levels.Find(z=>z.id == level);
            if(levelInfo!=null)
                return levelInfo.levelAward;
            return 0;
        }

        public int GetCurrentBoardId()
        {
            return GetBoardId(currentLevel);
        }
        
        public int GetBoardId(int level)
        {
            var levelInfo = engineConfig.levels.Find(z=>z.id == level);
            if(levelInfo!=null)
                return levelInfo.boardId;

            return 0;
        }
        
        public MetaDiceBoardLevelInfo GetCurrentLevelInfo()
        {
            return GetLevelInfo(currentLevel);
        }

        public MetaDiceBoardLevelInfo GetLevelInfo(int level)
        {
            var levelInfo = engineConfig.levels.Find(z=>z.id == level);
            if(levelInfo!=null)
                return levelInfo;

            return null;
        }
        
        public E_META_BOARD_TILE_TYPE GetTileType(string tileType)
        {
            return (E_META_BOARD_TILE_TYPE)(Enum.Parse(typeof(E_META_BOARD_TILE_TYPE), tileType, true));
        }
        
        public E_META_BOARD_TILE_SPRITE_TYPE GetSpriteType(string tileType)
        {
            return (E_META_BOARD_TILE_SPRITE_TYPE)(Enum.Parse(typeof(E_META_BOARD_TILE_SPRITE_TYPE), tileType, true));
        }

        public E_META_BOARD_TILE_SPRITE_TYPE GetSpriteType(string tileType, int awardCount)
        {
            // NONE and TOKEN tiles, and any tile with an award count of exactly 1, use the plain
            // sprite. Other types with any other count use the name plus "_GROUP"; for example,
            // count 3 on a tile named X parses "X_GROUP". Enum.Parse throws if no member matches.
            if (GetTileType(tileType) == E_META_BOARD_TILE_TYPE.NONE || GetTileType(tileType) == E_META_BOARD_TILE_TYPE.TOKEN)
                return GetSpriteType(tileType);

            if (awardCount == 1)
                return GetSpriteType(tileType);
                
            return (E_META_BOARD_TILE_SPRITE_TYPE)(Enum.Parse(typeof(E_META_BOARD_TILE_SPRITE_TYPE), tileType + "_GROUP", true));
        }
        

        public void UpdateBoardData()
        {
            // Clears isLevelComplete before the new state is copied in.
            ResetOnSave();
            currentTilesState = GetLevelInfo(currentLevel).tiles;
            currentDiceState = resultVO.metaGameWins.diceState;
            currentLevelInfoState = resultVO.metaGameWins.currentLevelState;
            currentDiceResult = resultVO.metaGameWins.diceResult;

            // When the result has no dice result, AwardPayouts keeps its old entries;
            // HasTokenAwardOfType checks currentDiceResult so those entries are not reported.
            if(currentDiceResult != null)
            {
                if(AwardPayouts == null)
                {
                    AwardPayouts = new SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> ();
                }
                AwardPayouts.Clear();
                foreach(KeyValuePair<string,int> _ in currentDiceResult.tokenAwards)
                {
                    E_META_TOKEN_AWARD_TYPE type = (E_META_TOKEN_AWARD_TYPE)Enum.Parse(typeof(E_META_TOKEN_AWARD_TYPE),_.Key, true);
                    // Add throws if two keys parse to the same award type, for example names that
                    // differ only in case.
                    AwardPayouts.Add(type,_.Value) ;
                }
            }
        }

        public override void ResetOnSave()
        {
            isLevelComplete = false;
        }

        public bool HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            if(currentDiceResult != null && AwardPayouts.ContainsKey(tokenAwardType))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// The indexer throws KeyNotFoundException for a missing type, so check HasTokenAwardOfType
        /// first.
        /// </summary>
        public int GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            return AwardPayouts[(tokenAwardType)];
        }
    }
}
