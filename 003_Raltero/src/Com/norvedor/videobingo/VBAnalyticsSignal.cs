/*
 * A signal that carries a VbAnalyticDataVO to analytics listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class VBAnalyticsSignal : Signal<VbAnalyticDataVO>
    {
    }
}
