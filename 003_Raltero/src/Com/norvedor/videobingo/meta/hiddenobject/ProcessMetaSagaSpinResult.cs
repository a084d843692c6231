/*
 * Parameterless signal both saga mediators handle after a spin result.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class ProcessMetaSagaSpinResult : Signal
    {
        public ProcessMetaSagaSpinResult()
        {
        }
    }
}
