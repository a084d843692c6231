/*
 * Registers itself with the prize wheel presenter when injected and turns the wheel transform.
 * Spin sets an absolute angle, and Rotate turns the wheel relative to its current angle.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Views
{
	public class Wof2x4xPrizeWheelView : MonoBehaviour, Wof2x4xIPrizeWheelView
	{
		[SerializeField]
		private Transform _prizeWheelTransform;
		private Wof2x4xIPrizeWheelPresenter _prizeWheelPresenter;
		private Quaternion _defaultLocalRotation;

		[Inject]
		void Init(Wof2x4xIPrizeWheelPresenter prizeWheelPresenter)
		{
			_prizeWheelPresenter = prizeWheelPresenter;
			_prizeWheelPresenter.SetView(this);
			_defaultLocalRotation = _prizeWheelTransform.localRotation;
		}

		public void Spin(int prizeIndex, int prizesCount)
		{
			_prizeWheelTransform.localRotation = _defaultLocalRotation;
			// Integer arithmetic: with 9 prizes and index 3, 360 / 8 = 45, times 2 gives 90
			// degrees about z. Index 1 gives 0 degrees, and prizesCount must be above 1 to avoid
			// division by zero.
			_prizeWheelTransform.localRotation = Quaternion.Euler(0, 0, (360 / (prizesCount - 1) * (prizeIndex - 1)));
		}
		
		public void Rotate(float delta)
		{
			// Rotates about the wheel's local forward axis, by -delta degrees.
			_prizeWheelTransform.Rotate(Vector3.forward, -delta);
		}
	}
}
