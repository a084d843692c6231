/*
 * Turns payline ids into payline coordinate arrays. The view registers its serialized id-to-index
 * table, and each lookup resolves an id through that table into the paylines model's list.
 */
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.WofClassic.Paylines.Views;

namespace Raltero.Slots.WofClassic.Paylines
{
    public class PaylineMapPresenter : IPaylineMapExecutor, IPaylineMapPresenter
    {
        private readonly IPaylinesModel _paylinesModel;
        private PaylineMapView _paylineMapView;

        public PaylineMapPresenter(IPaylinesModel paylinesModel)
        {
            _paylinesModel = paylinesModel;
        }

        public void RegisterView(PaylineMapView paylineMapView)
        {
            _paylineMapView = paylineMapView;
        }

        /// <summary>
        /// Returns the row array of the first entry whose id matches and whose index is inside the
        /// model's list. For example, with 20 paylines, an entry pointing at index 20 is skipped.
        /// Returns null when nothing matches. RegisterView must have been called first.
        /// </summary>
        public int[] GetPaylineCoords(string paylineId)
        {
            foreach (var paylineMapEntry in _paylineMapView.PaylineMap)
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
