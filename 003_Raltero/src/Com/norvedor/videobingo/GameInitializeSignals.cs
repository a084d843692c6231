/*
 * Four payload-free signals for startup steps: device layout, game, skin and transform-update
 * initialisation.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class InitDeviceLayoutSignal : Signal
	{

	}

	public class InitGameSignal : Signal
	{

	}

	public class InitSkinSignal : Signal
	{

	}

	public class InitTransformUpdateSignal : Signal
	{

	}
}
