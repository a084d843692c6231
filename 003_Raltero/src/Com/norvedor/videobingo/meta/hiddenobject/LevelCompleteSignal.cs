/*
 * Parameterless signal, bound as one shared instance by the hidden-object binder.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class LevelCompleteSignal : Signal
    {

    }
}
