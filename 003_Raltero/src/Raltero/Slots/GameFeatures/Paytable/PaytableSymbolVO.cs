/*
 * Immutable pair of a symbol count (Amount) and its payout (Pay). PaytableView keys each symbol's
 * pay texts by Amount.
 */
namespace Raltero.Slots.GameFeatures.Paytable
{
    public class PaytableSymbolVO
    {
        private int amount;

        private int pay;

        public PaytableSymbolVO(int amount, int pay)
        {
            this.amount = amount;
            this.pay = pay;
        }

        public int Amount
        {
            get
            {
                return amount;
            }
        }

        public int Pay
        {
            get
            {
                return pay;
            }
        }
    }
}
