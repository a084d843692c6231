/*
 * Connects the prize wheel model to its view. The view registers itself through SetView. A spin
 * takes the next dispatched prize from the model and shows its id as a wheel slot out of the
 * model's prize count. Rotation deltas pass straight through to the view.
 */
using Raltero.Slots.WofClassic.Features.PrizeWheel.Data;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Views;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel
{
    public class PrizeWheelPresenter : IPrizeWheelPresenter, IPrizeWheelExecutor
    {
        private readonly IPrizeWheelModel _prizeWheelModel;
        private readonly PrizeWheelConfiguration _prizeWheelConfiguration;

        /// <summary>
        /// Null until the view calls SetView; both SpinPrizeWheel and RotatePrizeWheel need it set.
        /// </summary>
        private IPrizeWheelView _view;

        public PrizeWheelPresenter(IPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public void SetView(IPrizeWheelView view)
        {
            _view = view;
        }

        public void SpinPrizeWheel()
        {
            // Each call takes the model's next spin, and prize.id is used as the slot index on the
            // wheel.
            PrizeWheelSpin prize = _prizeWheelModel.DispatchNextPrizeWheelSpin();
            _view.Spin(prize.id, _prizeWheelModel.NumberOfWheelPrizes);
        }

        public void RotatePrizeWheel(float delta)
        {
            _view.Rotate(delta);
        }
    }
}
