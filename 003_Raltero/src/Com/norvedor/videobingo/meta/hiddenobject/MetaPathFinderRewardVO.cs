/*
 * Dialog payload: a level id, which the reward mediator turns into a photo-frame sprite index, and
 * a coin amount.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderRewardVO : DialogVO
    {
        public int id {get;set;}

        public long coins {get; set;}

        public MetaPathFinderRewardVO(int inId, long inCoins): base()
        {
            id = inId;
            coins = inCoins;
        }
    }
}
