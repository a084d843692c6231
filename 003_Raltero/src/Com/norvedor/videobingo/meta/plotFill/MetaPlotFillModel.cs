/*
 * Holds the client state of the plot-fill metagame. UpdateLevelData copies the level state and
 * plot result out of resultVO. It parses the string plot types and award keys into enums, ignoring
 * case, and stores them in sorted dictionaries. Bucket progress lives in currentBucketData:
 * InitializeBucketData seeds it from the level state, UpdateBucketDataForType replaces entries for
 * existing types, and IsLastBucketToFill counts the full buckets. Level queries search
 * engineConfig.levels by id, so engineConfig and resultVO must be set before the methods that read
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.plotFill
{
    /// <summary>
    /// A collected/required pair. The model replaces a BucketData instance rather than editing it.
    /// </summary>
    public class BucketData
    {
        public int count;
        public int required;

        public BucketData(int count, int req)
        {
            this.count = count;
            this.required = req;
        }
    }

    public class MetaPlotFillModel : MetagameModel
    {
        #region PROPERTIES

        public MetaPlotFillGameEngine engineConfig { get; set; }
        public MetaPlotFillSpinResultVO resultVO { get; set; }

        public int currentPlotCount;
        public int currentExtraItemReward;
        public int currentBucketFullReward;
        public int numberOfBucketFull;
        public PlotLevelState currentLevelInfoState;
        public PlotResult currentPlotResult;

        public SortedDictionary<int, E_META_ITEM_TYPE> currentPlotTypes;

        public SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> AwardPayouts;

        public bool canUpdateBucketData;

        public Dictionary<E_META_ITEM_TYPE, BucketData> currentBucketData;

        public bool isLevelComplete;
        public MetaPlotFillSaveData saveData { get; set; }
        public long awardTokenBalance;

        #endregion PROPERTIES

        /// <summary>
        /// Only the per-node counters are zeroed. Level state, plot types, award payouts and bucket
        /// data are left as they are.
        /// </summary>
        public override void ResetOnNodeComplete()
        {
            currentPlotCount = 0;
            currentExtraItemReward = 0;
            currentBucketFullReward = 0;
            numberOfBucketFull = 0;
        }

        public override void ResetOnSave()
        {
            isLevelComplete = false;
        }

        /// <summary>
        /// isLevelComplete is cleared first, before the new level state and plot result are read.
        /// </summary>
        public void UpdateLevelData()
        {
            ResetOnSave();

            currentLevelInfoState = resultVO.metaGameWins.currentLevelState;

            currentPlotResult = resultVO.metaGameWins.plotResult;
            // With a null plot result, currentPlotTypes and AwardPayouts keep whatever the
            // previous result left in them.
            if (currentPlotResult != null)
            {
                if (currentPlotTypes == null)
                {
                    currentPlotTypes = new SortedDictionary<int, E_META_ITEM_TYPE>();
                }

                currentPlotTypes.Clear();
                foreach (var plotState in currentPlotResult.plotState)
                {
                    // Parsing ignores case, so "x" and "X" give the same member. A name that
                    // matches no member throws, which leaves the map partly filled.
                    E_META_ITEM_TYPE type = (E_META_ITEM_TYPE)Enum.Parse(typeof(E_META_ITEM_TYPE), plotState.Value, true);
                    currentPlotTypes.Add(plotState.Key, type);
                }

                if (AwardPayouts == null)
                {
                    AwardPayouts = new SortedDictionary<E_META_TOKEN_AWARD_TYPE, int>();
                }

                AwardPayouts.Clear();
                foreach (var tokenAward in currentPlotResult.tokenAwards)
                {
                    E_META_TOKEN_AWARD_TYPE type = (E_META_TOKEN_AWARD_TYPE)Enum.Parse(typeof(E_META_TOKEN_AWARD_TYPE), tokenAward.Key, true);
                    AwardPayouts.Add(type, tokenAward.Value);
                }
            }
        }

        /// <summary>
        /// Uses a linear search by level id and returns 0 when no level matches.
        /// </summary>
        public override int GetCollectiblesRequiredForLevel(int level)
        {
            foreach (var sLevel in engineConfig.levels)
            {
                if (sLevel.id == level)
                {
                    return sLevel.collectiblesRequired;
                }
            }

            return 0;
        }

        public int GetAwardForLevel(int level)
        {
            MetaPlotFillLevelInfo info = engineConfig.levels.Find(z => z.id == level);

            return info != null ? info.levelAward : 0;
        }

        /// <summary>
        /// currentLevel is inherited from MetagameModel. The result is null when the config has no
        /// level with that id.
        /// </summary>
        public MetaPlotFillLevelInfo GetCurrentLevelInfo()
        {
            return GetLevelInfo(currentLevel);
        }

        public MetaPlotFillLevelInfo GetLevelInfo(int level)
        {
            MetaPlotFillLevelInfo info = engineConfig.levels.Find(z => z.id == level);

            return info != null ? info : null;
        }

        public E_META_ITEM_TYPE GetSpriteType(string tileType)
        {
            return (E_META_ITEM_TYPE)Enum.Parse(typeof(E_META_ITEM_TYPE), tileType, true);
        }

        /// <summary>
        /// The null check on currentPlotResult short-circuits, so AwardPayouts is never read when
        /// there is no plot result.
        /// </summary>
        public bool HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            return (currentPlotResult != null && AwardPayouts.ContainsKey(tokenAwardType));
        }

        /// <summary>
        /// The indexer throws when the type is absent, so call HasTokenAwardOfType first.
        /// </summary>
        public int GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE tokenAwardType)
        {
            return AwardPayouts[tokenAwardType];
        }

        /// <summary>
        /// The dictionary is rebuilt from scratch, which discards any counts written earlier
        /// through UpdateBucketDataForType.
        /// </summary>
        public void InitializeBucketData()
        {
            currentBucketData = null;
            currentBucketData = new Dictionary<E_META_ITEM_TYPE, BucketData>();

            foreach (var type in currentLevelInfoState.GetBucketState())
            {
                currentBucketData.Add(type.Key, new BucketData(type.Value.itemsCollected, type.Value.itemsRequired));
            }
        }

        public BucketData GetBucketDataForItem(E_META_ITEM_TYPE type)
        {
            if (currentBucketData.ContainsKey(type))
            {
                return currentBucketData[type];
            }

            return null;
        }

        /// <summary>
        /// Types without an existing bucket are ignored; this method never adds a bucket.
        /// </summary>
        public void UpdateBucketDataForType(E_META_ITEM_TYPE type, int count, int required)
        {
            if (currentBucketData.ContainsKey(type))
            {
                currentBucketData[type] = new BucketData(count, required);
            }
        }

        /// <summary>
        /// As a side effect it recounts numberOfBucketFull, and it returns true only when exactly
        /// one bucket is not full. For example, buckets at 5/5, 2/4 and 3/3 give 2 full, and 3 == 2
        /// + 1 returns true. With all three full, 3 == 4 returns false. An empty dictionary gives 0
        /// == 1, which is false.
        /// </summary>
        public bool IsLastBucketToFill()
        {
            numberOfBucketFull = 0;
            foreach (E_META_ITEM_TYPE key in currentBucketData.Keys)
            {
                BucketData newBucketData = currentBucketData[key];
                if (newBucketData.count >= newBucketData.required)
                {
                    numberOfBucketFull++;
                }

            }

            if (currentBucketData.Count == (numberOfBucketFull + 1))
            {
                return true;
            }

            return false;
        }
    }
}
