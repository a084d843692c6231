/*
 * Signal carrying a NodeTooltipVO, which NodeTooltipMediator listens to in order to show a
 * tooltip.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class ShowNodeTooltip : Signal<NodeTooltipVO>
    {
        public ShowNodeTooltip()
        {

        }
    }
}
