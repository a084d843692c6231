/*
 * Delegate tagged as the SaveCurrentSpinResult task, for saving the current result.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Services.Providers
{
	public class SpinDataProviderDelegates
	{
		[SPKTask("SaveCurrentSpinResult")]
		public delegate void SaveCurrentResult();
	}
}
