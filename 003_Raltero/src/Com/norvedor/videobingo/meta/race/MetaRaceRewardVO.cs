/*
 * Dialog data carrying a race level id and its award amount, both set through the constructor.
 */
using com.first.common;
using UnityEngine;
using SRF;

namespace com.norvedor.videobingo.meta.race
{
    public class MetaRaceRewardVO : DialogVO
    {
        public int LevelId { get; set; }
        public long LevelAward { get; set; }

        public MetaRaceRewardVO(int levelId, long award)
        {
            LevelId = levelId;
            LevelAward = award;
        }
    }
}
