/*
 * Parameterless signal MetaSagaMapMediator sends after a node status update;
 * MetaSagaNodeInfoMediator refreshes its panel on it.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class UpdateSagaNodeInfo : Signal
    {
        public UpdateSagaNodeInfo()
        {
        }
    }
}
