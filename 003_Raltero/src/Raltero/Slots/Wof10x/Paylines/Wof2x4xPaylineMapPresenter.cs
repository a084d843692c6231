/*
 * Resolves a payline ID to its row map by combining the entries from the registered map view with
 * the paylines model. The view must register before GetPaylineCoords is called.
 */
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Wof10x.Paylines.Views;
using Raltero.Slots.Wof10x.CelebrationPhase;
using Raltero.Slots.WinPresentation.Features.WinLines;

namespace Raltero.Slots.Wof10x.Paylines
{
    public class Wof2x4xPaylineMapPresenter
        : Wof2x4xIPaylineMapExecutor, Wof2x4xIPaylineMapPresenter
    {
        private readonly IPaylinesModel _paylinesModel;
        private Wof2x4xPaylineMapView _paylineMapView;

        public Wof2x4xPaylineMapPresenter(IPaylinesModel paylinesModel)
        {
            _paylinesModel = paylinesModel;
        }

        public void RegisterView(Wof2x4xPaylineMapView paylineMapView)
        {
            _paylineMapView = paylineMapView;
        }

        /// <summary>
        /// Scans the entries in order and returns the first payline whose ID matches and whose
        /// index is within the model's list. If none matches, it returns null, and callers that
        /// read Length then throw.
        /// </summary>
        public int[] GetPaylineCoords(string paylineId)
        {
            foreach (Wof2x4xPaylineMapEntry paylineMapEntry in _paylineMapView.PaylineMap)
            {
                if (paylineMapEntry.id == paylineId && _paylinesModel.Paylines.Count > paylineMapEntry.index)
                {
                    return _paylinesModel.Paylines[paylineMapEntry.index];
                }
            }
            return null;
        }
    }
}
