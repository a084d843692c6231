/*
 * Signal type whose dispatches carry one ENUM_NODE_PROGRESSION_STATUS value to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class ShowSagaMainNodeAnimSignal : Signal<ENUM_NODE_PROGRESSION_STATUS>
    {
        public ShowSagaMainNodeAnimSignal()
        {
        }
    }
}
