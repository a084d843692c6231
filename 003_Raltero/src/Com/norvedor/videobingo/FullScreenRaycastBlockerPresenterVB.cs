/*
 * Declares payload-free signals that ask for a full-screen raycast blocker to be shown or hidden.
 * What showing or hiding does is left to whoever listens.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;
using StateMachine = Stateless.StateMachine<
	com.norvedor.videobingo.ENUM_FULL_SCREEN_RAYCAST_STATE,
	com.norvedor.videobingo.ENUM_FULL_SCREEN_RAYCAST_TRIGGER>;
using Text = UnityEngine.UI.Text;

namespace com.norvedor.videobingo
{
	public class ShowFullScreenRaycastBlocker : Signal
	{
	}

	public class HideFullScreenRaycastBlocker : Signal
	{
	}
}
