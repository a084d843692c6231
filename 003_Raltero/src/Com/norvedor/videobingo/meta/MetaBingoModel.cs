/*
 * Holds meta bingo card state: pattern and token settings plus the latest spin result. The
 * result's metaDaubData list works as a queue of daub groups, and each group's daubList works as a
 * queue of daubs. The group accessors read or remove the front entries, so they need resultVo set
 * and at least one group present.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.app;

namespace com.norvedor.videobingo.meta
{
    public class MetaBingoAssets
    {
        public MetaBingoReferenceCache References { get; set; }
    }

    public class MetaBingoTheme1Model : MetagameModel
    {
        public List<Pattern> patterns { get; set; }
        public int bingoTokenAmount { get; set; }
        public int maxProgress { get; set; }
        public int metaGameCompleteBonusTokens { get; set; }

        public VBMetaBingoSpinResultVO resultVo { get; set; }

        public VBMetaBingoDaubData GetDaubData()
        {
            // Throws ArgumentOutOfRangeException once every group has been removed.
            return resultVo.metaDaubData[0];
        }

        public void RemoveDaubData()
        {
            resultVo.metaDaubData.RemoveAt(0);
        }
        
        public VBMetaBingoDaub GetDaub()
        {
            // Pops the front daub: for [d1, d2] it returns d1 and leaves [d2].
            var daub = resultVo.metaDaubData[0].daubList[0];
            resultVo.metaDaubData[0].daubList.RemoveAt(0);
            return daub;
        }
        
        public int GetCollectibleCount()
        {
            // Pre-decrement: a stored count of 5 becomes 4, and 4 is returned.
            return --resultVo.collectibleCount;
        }

        public bool isMetaGameCompleted => resultVo.isMetaGameCompleted;
        public bool isMetaBingo => resultVo.metaDaubData[0].isPatternMatch;
        public int tokensEarned => resultVo.metaDaubData[0].tokensEarned;
        /// <summary>
        /// Float division, so 3 of 10 gives 0.3; a maxProgress of zero gives Infinity, or NaN for
        /// 0/0, rather than an exception.
        /// </summary>
        public float progressPercentage => (float) resultVo.metaDaubData[0].currentBingoCount / (float) maxProgress;
        public int currentBingoCount => resultVo.metaDaubData[0].currentBingoCount;
        public List<int> patternId => resultVo.metaDaubData[0].matchedPatternIds;
        public int availableDaubCount => resultVo.metaDaubData[0].daubList.Count;
        public int availableCount => resultVo.metaDaubData.Count;

        public void UpdatePatterns(List<Pattern> patterns)
        {
            // The Pattern objects are shared with the caller's list and each overlay is replaced
            // by its transpose, so the engine's patterns change too, and a second call on the same
            // list transposes them back.
            this.patterns = new List<Pattern>();
            foreach (var pattern in patterns)
            {
                this.patterns.Add(pattern);
                pattern.overlay = Utility.Transpose(pattern.overlay);
            }
        }

        public Pattern GetPatternById(int id)
        {
            // Returns the first pattern with a matching id, or null if none matches; patterns must
            // have been set by UpdatePatterns first.
            foreach (var pattern in patterns)
            {
                if (pattern.patternId == id)
                {
                    return pattern;
                }
            }
            
            return null;
        }
    }
}
