/*
 * Asynchronous balance operations, each with an overload that takes a balance id string, and
 * completions receive a long.
 */
using System;

namespace Frame.Balance
{
	public interface IBalanceService
	{
		void LoadBalanceAsync(Action<long> onComplete = null, Action onFailure = null);
		void LoadBalanceAsync(String balanceId, Action<long> onComplete = null, Action onFailure = null);
		void SetBalanceAsync(long balance, Action<long> onComplete = null);
		void SetBalanceAsync(String balanceId, long balance, Action<long> onComplete = null);
		/// <summary>
		/// Update takes an increment plus autoLogout (default true), source (default empty) and
		/// freeItems (default false). Set and Delete have no failure callback.
		/// </summary>
		void UpdateBalanceAsync(long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, String source = "", bool freeItems = false);
		void UpdateBalanceAsync(String balanceId, long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, String source = "", bool freeItems = false);
		void DeleteBalanceAsync(Action onComplete = null);
		void DeleteBalanceAsync(String balanceId, Action onComplete = null);
	}
}
