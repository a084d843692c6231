/*
 * Screen-loading signals: load and loaded events name the screen by ENUM_SCREEN_TYPE, and the
 * loading screen is toggled by a bool and reports active and inactive. Loaded main game and
 * metagame prefabs travel as GameObjects, while the unload and init signals carry nothing.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class LoadScreenSignal : Signal<ENUM_SCREEN_TYPE>
	{
	}

	public class ToggleLoadingScreenSignal : Signal<bool>
	{
		/// <summary>
		/// An explicit empty constructor that behaves like the default one.
		/// </summary>
		public ToggleLoadingScreenSignal() { }
	}

	public class OnLoadingScreenActive : Signal
	{
		public OnLoadingScreenActive() { }
	}

	public class OnLoadingScreenInactive : Signal
	{
		public OnLoadingScreenInactive() { }
	}

	public class UnloadActiveScreenSignal : Signal { }

	public class ScreenLoadedSignal : Signal<ENUM_SCREEN_TYPE>
	{
	}

    public class MainGamePrefabLoadedSignal : Signal<UnityEngine.GameObject>
    {
    }

    public class MetaGamePrefabLoadedSignal : Signal<UnityEngine.GameObject>
    {
    }

	public class InitLoadedScreen : Signal
	{
	}
}
