/*
 * Dialog payload carrying a level id and its coin award, which the reward mediator reads when the
 * dialog is shown.
 */
namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardRewardVO : DialogVO
    {
        public int LevelId { get; set; }
        public long LevelAward { get; set; }

        public MetaDiceBoardRewardVO(int levelId, long award)
        {
            LevelId = levelId;
            LevelAward = award;
        }
    }
}
