/*
 * Signal carrying one int payload, bound as one shared instance in the hidden-object binder.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OnHiddenObjectClick : Signal<int>
    {

    }
}
