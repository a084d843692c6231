/*
 * A signal that hands a VbAnalyticsVO to whatever sends analytics.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class VbSendAnalytics : Signal<VbAnalyticsVO>
    {
    }
}
