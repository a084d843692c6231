/*
 * Keeps long balances in memory keyed by string id, where a null or empty id stands for
 * DefaultBalanceId, which is first taken from the config. Every write goes through
 * NotifyBalanceChange, which raises the per-id event, then the default-only event when the key is
 * the default, and then pushes a BalanceUpdate to the stream.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;
using Newtonsoft.Json;
using UniRx;

namespace Frame.Balance
{
	public class BalanceModel : IBalanceModel
	{
		public event Action<string, long, long> BalanceUpdated;
		public event Action<long, long> DefaultBalanceUpdated;

		public IObservable<BalanceUpdate> BalanceUpdatedStream => _balanceUpdatedStream;
		private Subject<BalanceUpdate> _balanceUpdatedStream = new Subject<BalanceUpdate>();		

		private readonly Dictionary<string, long> _balances = new Dictionary<string, long>();

		public BalanceModel(BalanceConfig config)
		{
			DefaultBalanceId = config.DefaultId;
		}

		/// <summary>
		/// A missing id logs an error and returns 0, so callers cannot tell an absent balance from
		/// a zero one.
		/// </summary>
		private long TryGetBalance(string balanceId)
		{
			if (!_balances.TryGetValue(balanceId, out var result))
			{
				RalteroLog.LogError($"balance {balanceId} does not exist");
			}

			return result;
		}

		public string DefaultBalanceId { get; set; }

		public long GetBalance(string balanceId)
		{
			var key = String.IsNullOrEmpty(balanceId) ? DefaultBalanceId : balanceId;
			return TryGetBalance(key);
		}

		public void SetBalance(long amount, string balanceId)
		{
			var key = String.IsNullOrEmpty(balanceId) ? DefaultBalanceId : balanceId;

			// A first set reports the same value as old and new, e.g. setting 50 on a new id sends
			// (id, 50, 50).
			if (!_balances.ContainsKey(key))
			{
				_balances.Add(key, amount);
				NotifyBalanceChange(key, amount, amount);
			}
			else
			{
				var oldBalance = _balances[key];
				_balances[key] = amount;
				NotifyBalanceChange(key, oldBalance, amount);
			}
		}

		public bool HasBalance(long amount, string balanceId)
		{
			var key = String.IsNullOrEmpty(balanceId) ? DefaultBalanceId : balanceId;
			return TryGetBalance(key) >= amount;
		}

		public void AdjustBalance(long amount, string balanceId)
		{
			var key = String.IsNullOrEmpty(balanceId) ? DefaultBalanceId : balanceId;
			// An unknown id counts as 0 here, so adjusting a missing id by 30 logs an error and
			// then creates the id at 30.
			var oldBalance = TryGetBalance(key);
			var newBalance = oldBalance + amount;
			_balances[key] = newBalance;
			NotifyBalanceChange(key, oldBalance, newBalance);
		}
		
		private void NotifyBalanceChange(string key, long oldBalance, long newBalance)
		{
			BalanceUpdated?.Invoke(key, oldBalance, newBalance);

			if (key == DefaultBalanceId)
			{
				DefaultBalanceUpdated?.Invoke(oldBalance, newBalance);
			}
			
			_balanceUpdatedStream.OnNext(new BalanceUpdate(key,oldBalance,newBalance));
		}
	}
}
