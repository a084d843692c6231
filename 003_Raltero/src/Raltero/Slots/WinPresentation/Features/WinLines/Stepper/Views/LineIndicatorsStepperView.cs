/*
 * Shows and hides win line indicators on the main stepper animator in response to presenter events
 * subscribed in Init. For a show request it writes one float per reel, then sets the
 * BoolShowLineWins flag; a stop request only clears that flag, so the per-reel values stay as they
 * were.
 */
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
	public class LineIndicatorsStepperView : MonoBehaviour
	{
		private IMainStepperAnimatorPresenter _animatorPresenter;

		[Inject]
		public void Init(ILineIndicatorStepperPresenter presenter, IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
		{
			presenter.ShowLineIndicatorRequested += OnShowLineIndicatorRequested;
			presenter.StopLineIndicatorRequested += OnStopLineIndicatorRequested;
			_animatorPresenter = mainStepperAnimatorPresenter;
		}

		private void OnStopLineIndicatorRequested()
		{
			_animatorPresenter.Animator.Component.SetBool("BoolShowLineWins", false);
		}

		private void OnShowLineIndicatorRequested(BinaryWinlineVO binaryWinlineVo)
		{
			// Names are 1-based: index 0 becomes "LineIndicator1". Reels beyond the list's length
			// keep their previous values.
			for (int i = 0; i < binaryWinlineVo.ReelHighlights.Count; i++)
			{
				_animatorPresenter.Animator.Component.SetFloat("LineIndicator" + (i + 1),
					binaryWinlineVo.ReelHighlights[i]);

			}
			// The bool is set after the floats, so the per-reel values are already in place when
			// the show flag turns on.
			_animatorPresenter.Animator.Component.SetBool("BoolShowLineWins",
			true);
		}
	}
}
