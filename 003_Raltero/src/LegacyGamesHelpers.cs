using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shared input checks of the older games, whose world objects take touches outside the UI.
/// </summary>
public static class LegacyGamesHelpers
{
	/// <summary>
	/// True when a touch may reach the given world object: no EventSystem is running, or the pointer
	/// is not over a UI element (a UI element on top takes the touch instead).
	/// </summary>
	public static bool EventSystemIsTouching(Transform target)
	{
		EventSystem eventSystem = EventSystem.current;
		return target != null && (eventSystem == null || !eventSystem.IsPointerOverGameObject());
	}
}
