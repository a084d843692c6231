/*
 * Holds one reward bracket: a rank range from RankFrom to RankTo and the chip and medallion
 * amounts for it, all fixed at construction.
 */
namespace Raltero.Modules.WinnersRush
{
    public class RewardInfoDataModel
    {
        public int RankFrom { get; }
        public int RankTo { get; }
        public long ChipReward { get; }
        public long MedallionReward { get; }

        public RewardInfoDataModel(int rankFrom, int rankTo, long chipReward, long medallionReward)
        {
            RankFrom = rankFrom;
            RankTo = rankTo;
            ChipReward = chipReward;
            MedallionReward = medallionReward;
        }
    }
}
