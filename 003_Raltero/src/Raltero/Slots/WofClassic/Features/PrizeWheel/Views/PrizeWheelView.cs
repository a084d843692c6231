/*
 * Turns the prize wheel transform. On injection it registers with the presenter and stores the
 * starting rotation. A spin snaps the wheel to a slot angle, and Rotate turns it by a delta.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Views
{
    public class PrizeWheelView : MonoBehaviour, IPrizeWheelView
    {
        [SerializeField] private Transform _prizeWheelTransform;

        private IPrizeWheelPresenter _prizeWheelPresenter;
        
        private Quaternion _defaultLocalRotation;

        [Inject]
        private void Init(IPrizeWheelPresenter prizeWheelPresenter)
        {
            _prizeWheelPresenter = prizeWheelPresenter;
            _prizeWheelPresenter.SetView(this);
            
            _defaultLocalRotation = _prizeWheelTransform.localRotation;
        }

        public void Spin(int prizeIndex, int prizesCount)
        {
            _prizeWheelTransform.localRotation = _defaultLocalRotation;
            // Uses integer division. With 8 prizes and index 3 the angle is 360/8*3 = 135 degrees
            // about Z. With 7 prizes, 360/7 truncates to 51, so index 3 gives 153.
            _prizeWheelTransform.localRotation = Quaternion.Euler(0f, 0f, 360 / prizesCount * prizeIndex);
        }

        public void Rotate(float delta)
        {
            // The delta is negated and applied about the local forward axis.
            _prizeWheelTransform.Rotate(Vector3.forward, -delta);
        }
    }
}
