/*
 * Balances are keyed by string id. Most methods take an optional id that defaults to null, while
 * SetBalance requires one. Changes are reported through two events and a UniRx stream.
 */
using System;
using UniRx;

namespace Frame.Balance
{
	public interface IBalanceModel
	{
		string DefaultBalanceId { get; }
		long GetBalance(string balanceId = null);
		bool HasBalance(long amount, string balanceId = null);
		void SetBalance(long newBalance, string balanceId);
		void AdjustBalance(long amount, string balanceId = null);

		event Action<String, long, long> BalanceUpdated;
		event Action<long, long> DefaultBalanceUpdated;
		IObservable<BalanceUpdate> BalanceUpdatedStream { get; }
	}
}
