/*
 * A win range given as bet multiples, where a max of int.MaxValue means no upper bound, and one
 * token entry to show, possibly a fake-out.
 */
namespace Raltero.Slots.Features.TokenFairy
{
    public class WinRangeHolder{
        public int min;
        public int max;

        public WinRangeHolder(int min,int max){
            this.min = min;
            this.max = max;
        }

    }
    public class TokenData {
        public WinType winType;
        public long winAmout;
        public bool isFakeOut;
    }
}
