/*
 * Connects the prize wheel model to its view. SpinPrizeWheel takes the next spin from the model
 * and has the view show it, and RotatePrizeWheel forwards drag deltas. SetView must run before
 * either, which the view does on injection.
 */
using Raltero.Slots.Wof10x.Features.PrizeWheel.Data;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Views;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel
{
    public class Wof2x4xPrizeWheelPresenter : Wof2x4xIPrizeWheelPresenter, Wof2x4xIPrizeWheelExecutor
    {
        private readonly Wof2x4xIPrizeWheelModel _prizeWheelModel;
        private readonly Wof2x4xPrizeWheelConfiguration _prizeWheelConfiguration;
        private Wof2x4xIPrizeWheelView _view;
        
        public Wof2x4xPrizeWheelPresenter(Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public void SetView(Wof2x4xIPrizeWheelView view)
        {
            _view = view;
        }

        public void SpinPrizeWheel()
        {
            PrizeWheelSpin spin = _prizeWheelModel.DispatchNextPrizeWheelSpin();
            // The spin's id is passed straight in as the prize index, so id 1 maps to 0 degrees in
            // the view's angle formula.
            _view.Spin(spin.id, _prizeWheelModel.NumberOfWheelPrizes);
        }
        
        public void RotatePrizeWheel(float delta)
        {
            _view.Rotate(delta);
        }
    }
}
