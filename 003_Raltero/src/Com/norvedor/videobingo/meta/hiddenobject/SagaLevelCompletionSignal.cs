/*
 * Signal type whose dispatches carry one bool value to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class SagaLevelCompletionSignal : Signal<bool>
    {
        public SagaLevelCompletionSignal()
        {
        }
    }
}
