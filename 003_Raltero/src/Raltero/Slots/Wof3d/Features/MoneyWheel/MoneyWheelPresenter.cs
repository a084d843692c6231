/*
 * Connects the money wheel model to its view: Spin reads the model's Index and
 * NumberOfPrizesInWheel and passes them to the view. SetView must run before Spin, or `_view` is
 * still null.
 */
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.View;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel
{
    public class MoneyWheelPresenter : IMoneyWheelPresenter, IMoneyWheelExecutor
    {
        private readonly IMoneyWheelModel _moneyWheelModel;

        /// <summary>
        /// Set after construction by SetView, which the view calls from its injected Init.
        /// </summary>
        private IMoneyWheelView _view;

        public MoneyWheelPresenter(IMoneyWheelModel moneyWheelModel)
        {
            _moneyWheelModel = moneyWheelModel;
        }

        public void SetView(IMoneyWheelView view)
        {
            _view = view;
        }

        public void Spin()
        {
            _view.Spin(_moneyWheelModel.Index, _moneyWheelModel.NumberOfPrizesInWheel);
        }
    }
}
