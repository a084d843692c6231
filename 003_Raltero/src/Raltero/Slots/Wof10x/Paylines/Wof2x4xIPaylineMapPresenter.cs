/*
 * Registers the payline map view with the presenter.
 */
using Raltero.Slots.Wof10x.Paylines.Views;

namespace Raltero.Slots.Wof10x.Paylines {
    public interface Wof2x4xIPaylineMapPresenter
    {
        void RegisterView(Wof2x4xPaylineMapView paylineMapView);
    }
}
