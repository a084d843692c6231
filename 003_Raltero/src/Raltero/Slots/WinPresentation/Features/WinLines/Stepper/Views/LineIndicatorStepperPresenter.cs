/*
 * Relay for line indicators. IndicateWinline and Stop raise events that LineIndicatorsStepperView
 * turns into Animator parameters. With no subscribers the calls do nothing, and Dispose drops
 * every handler.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
	public class LineIndicatorStepperPresenter : ILineIndicatorStepperPresenter, ILineIndicatorStepperExecutor, IDisposable
	{
		public event Action<BinaryWinlineVO> ShowLineIndicatorRequested;

		public void IndicateWinline(BinaryWinlineVO vo)
		{
			ShowLineIndicatorRequested?.Invoke(vo);
		}

		public event Action StopLineIndicatorRequested;

		public void Stop()
		{
			StopLineIndicatorRequested?.Invoke();
		}

		public void Dispose()
		{
			ShowLineIndicatorRequested = null;
			StopLineIndicatorRequested = null;
		}
	}
}
