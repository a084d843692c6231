/*
 * Broadcasts the open button's enabled state through EnabledUpdated: Enable sends true and Disable
 * sends false. Once Dispose clears the subscribers, neither call notifies anyone.
 */
using System;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytableOpenButtonPM : IPaytableOpenButtonPM, IPaytableOpenButtonExecutor, IDisposable
	{
		public event Action<bool> EnabledUpdated;
		
		public void Enable()
		{
			EnabledUpdated?.Invoke(true);
		}

		public void Disable()
		{
			EnabledUpdated?.Invoke(false);
		}

		public void Dispose()
		{
			EnabledUpdated = null;
		}
	}
}
