/*
 * Parameterless signal type that MetagameSaga binds as one shared instance.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaSagaTLCCompleteSignal : Signal
	{
	}
}
