/*
 * Dialog payload that passes a level id and its coin award to PlotFillLevelRewardMediator, which
 * displays the award.
 */
namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillRewardVO : DialogVO
    {
        public int LevelId { get; set; }
        public long LevelAward { get; set; }

        public MetaPlotFillRewardVO(int levelId, long award)
        {
            LevelId = levelId;
            LevelAward = award;
        }
    }
}
