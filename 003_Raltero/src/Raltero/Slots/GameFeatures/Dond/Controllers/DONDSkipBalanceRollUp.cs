/*
 * Relays a skip request to whoever subscribed to OnSkip; disposing drops every subscriber.
 */
using System;

namespace Raltero.Slots.GameFeatures.Dond.Controllers
{
	public class DONDSkipBalanceRollUp : IDisposable
	{
		public event Action OnSkip;

		public void Skip()
		{
			this.OnSkip?.Invoke();
		}

		public void Dispose()
		{
			OnSkip = null;
		}
	}
}
