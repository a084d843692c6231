/*
 * The money wheel's scene object. When injected, it registers itself with the presenter, and later
 * turns the wheel transform so the chosen prize slot is in place.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.View
{
    public class MoneyWheelView : MonoBehaviour, IMoneyWheelView
    {
        [SerializeField] private Transform _moneyWheelTransform;

        private IMoneyWheelPresenter _moneyWheelPresenter;
        private Quaternion _defaultLocalRotation;

        [Inject]
        private void Init(IMoneyWheelPresenter moneyWheelPresenter)
        {
            _moneyWheelPresenter = moneyWheelPresenter;
            _moneyWheelPresenter.SetView(this);
        }

        /// <summary>
        /// Rotation about Y is 360/prizesCount*index in integer arithmetic: with 8 prizes and index
        /// 3 that is 45*3 = 135 degrees. A prizesCount of 0 throws DivideByZeroException.
        /// </summary>
        public void Spin(int index, int prizesCount)
        {
            _moneyWheelTransform.localRotation = Quaternion.Euler(_defaultLocalRotation.x,
                360/prizesCount * index, _defaultLocalRotation.z);
        }
    }
}
