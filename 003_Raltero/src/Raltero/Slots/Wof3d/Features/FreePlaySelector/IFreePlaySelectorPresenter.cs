/*
 * Init takes the free play selector view; NotifySelection reports a selection.
 */
using Raltero.Slots.Wof3d.Features.FreePlaySelector.Views;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector
{
    public interface IFreePlaySelectorPresenter
    {
        void Init(FreePlaySelectorView freePlaySelectorView);

        void NotifySelection();
    }
}
