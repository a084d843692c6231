/*
 * Small value objects passed between game components. ResetViewVO and its subclass
 * ResetViewPositionVO carry only the phone flag inherited from DataVO. BingoPayoutVO pairs a bingo
 * count with a winning amount, and both are zero when it is built without arguments.
 */
namespace com.norvedor.videobingo
{
    public class DataVO
    {
        public bool isPhone { get; set; }
    }

    public class ResetViewVO : DataVO
    {
        public ResetViewVO(bool isPhone) : base()
        {
            this.isPhone = isPhone;
        }
    }

    public class ResetViewPositionVO : ResetViewVO
    {
        public ResetViewPositionVO(bool isPhone) : base(isPhone)
        {
        }
    }

    public class BingoPayoutVO
    {
        public BingoPayoutVO()
        {
            this.bingoCount = 0;
            this.bingoWinning = 0;
        }

        public BingoPayoutVO(int bingoCount, long bingoWinning)
        {
            this.bingoCount = bingoCount;
            this.bingoWinning = bingoWinning;
        }

        public int bingoCount { get; set; }
        public long bingoWinning { get; set; }
    }
}
