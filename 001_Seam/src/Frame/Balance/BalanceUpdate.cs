/*
 * Immutable record of one balance change that BalanceModel pushes to its stream: the id, the old
 * value and the new value.
 */
namespace Frame.Balance
{
	public class BalanceUpdate
	{
		public readonly string BalanceId;
		public readonly long OldValue;
		public readonly long Value;

		public BalanceUpdate(string balanceId, long oldValue, long value)
		{
			BalanceId = balanceId;
			OldValue = oldValue;
			Value = value;
		}
	}
}
