/*
 * Relay between tasks and the view. Tasks call HighlightWinLine and Stop through the executor
 * interface, and these raise events that BackgroundHighlightStepperView handles. The view calls
 * NotifyCompleted after a blink ends. With no subscribers each call does nothing, and Dispose
 * drops all subscribers.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
	public class BackgroundHighlightStepperPresenter : IBackgroundHighlightStepperPresenter, IBackgroundHighlightStepperExecutor, IDisposable
	{
		public event Action Completed;

		public event Action<BackgroundHighlightStepperVO> ShowHighlightRequested;
		
		public event Action StopHighlightRequested;
		public void HighlightWinLine(BackgroundHighlightStepperVO backgroundHighlightStepperVo)
		{
			ShowHighlightRequested?.Invoke(backgroundHighlightStepperVo);
		}

		public void Stop()
		{
			StopHighlightRequested?.Invoke();
		}

		public void NotifyCompleted()
		{
			Completed?.Invoke();
		}

		public void Dispose()
		{
			Completed = null;
			ShowHighlightRequested = null;
			StopHighlightRequested = null;
		}
	}
}
