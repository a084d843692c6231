/*
 * Defines an app-to-game message carrying a spin result as JSON text, set once at construction,
 * and an empty debug-panel toggle message.
 */
namespace Raltero.GameIntegration.MessageBus.AppToGameMessages
{
	public class SpinResponseMessage
	{
		public string JsonSpinResult { get; private set; }

		public SpinResponseMessage(string jsonSpinResult)
		{
			JsonSpinResult = jsonSpinResult;
		}
	}

	public class ToggleDebugPanelMessage
	{
		public ToggleDebugPanelMessage()
		{
		}
	}
}
