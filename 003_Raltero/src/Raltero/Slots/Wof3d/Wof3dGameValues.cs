/*
 * Plain data holders: nullable numbers let a missing value differ from zero, and Envelope pairs a
 * result with a payout.
 */
namespace Raltero.Slots.Wof3d
{
    public class Wof3dGameValues
    {
        public int? multiplier;
        public int? freespins;
        public int? freespinsRemaining;
        public long? runningTotalWin;
        public Envelope envelope;
        public MoneyWheel moneyWheel;
    }

    public class Envelope
    {
        public EnvelopeResult result;
        public long payout;
    }
}
