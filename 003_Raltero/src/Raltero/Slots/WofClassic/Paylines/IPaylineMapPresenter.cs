/*
 * Registers the payline map view with the presenter.
 */
using Raltero.Slots.WofClassic.Paylines.Views;

namespace Raltero.Slots.WofClassic.Paylines {
    public interface IPaylineMapPresenter
    {
        void RegisterView(PaylineMapView paylineMapView);
    }
}
