/*
 * Relays bonus game start and completion as C# events; each method raises its event only if
 * something subscribed.
 */
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace JackpotBoogie
{
	public class BonusGamePM : IBonusGamePM, IBonusGameExecutor, System.IDisposable
	{
		public event System.Action OnStartBonusGame;

		public event System.Action OnCompleteBonusGame;

		public void StartBonusGame()
		{
			OnStartBonusGame?.Invoke();
		}

		public void FireEventOnCompleteBonusGame()
		{
			OnCompleteBonusGame?.Invoke();
		}

		#region IDisposable Support
		/// <summary>
		/// Holds nothing to release.
		/// </summary>
		public void Dispose()
		{
			
		}
		#endregion
	}
}
