/*
 * Toggles input through an InteractionVO, toggles the game-end timer and panel with a bool, and
 * provides a debug signal to daub all.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class ToggleInteraction : Signal<InteractionVO>
	{
	}

	public class ToggleGameEndTimer : Signal<bool>
	{
	}

	public class ToggleGameEndPanel : Signal<bool>
	{
	}

	public class DebugDaubAll : Signal
	{
	}
}
