/*
 * A task that sets a fixed bool parameter on the main animator each time the win-line looper shows
 * a line. Execute only subscribes and then completes at once. The subscriptions stay live across
 * loop iterations, including repeats after the list wraps. They are dropped when the looper raises
 * WinlinesCompleted, which it does at the start of each StopLooping call.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Data;
using System;

namespace Buffalo
{
	[SPKTask("ABSStartSetMainAnimBoolParamWinlineLoopIter",
		Description = "Sets a bool parameter on main animator every time there is a winline loop iteration from StartWinlinesLoop task")]
	[SPKParameter("Param name", typeof(string), Index = 0)]
	[SPKParameter("Value", typeof(bool), Index = 1)]
	public class ABSStartSetMainAnimBoolParamWinlineLoopIterTask : AbstractTask
	{
		private IMainAnimatorCustomParameterExecutor _mainAnimatorCustomParameterExecutor;
		private IWinLinesAnimationLooperNotifier _winLinesAnimationLooperNotifier;
		private string _name;
		private bool _value;

		public ABSStartSetMainAnimBoolParamWinlineLoopIterTask(IMainAnimatorCustomParameterExecutor mainAnimator,
			IWinLinesAnimationLooperNotifier notifier, string name, bool value)
		{
			_mainAnimatorCustomParameterExecutor = mainAnimator;
			_winLinesAnimationLooperNotifier = notifier;
			_name = name;
			_value = value;
		}

		public override void Execute()
		{
			// The completion handler removes itself together with the win line handler.
			_winLinesAnimationLooperNotifier.WinlinesCompleted += OnWinlinesCompleted;

			// The looper raises WinlineShown right after it starts each line's highlight, so the
			// parameter is set again on every iteration, not just once per spin.
			_winLinesAnimationLooperNotifier.WinlineShown += OnWinLinwShow;
			
			Complete();
		}

		private void OnWinlinesCompleted()
		{
			_winLinesAnimationLooperNotifier.WinlinesCompleted -= OnWinlinesCompleted;
			_winLinesAnimationLooperNotifier.WinlineShown -= OnWinLinwShow;
		}

		private void OnWinLinwShow(WinLineVO vo)
		{
			_mainAnimatorCustomParameterExecutor.SetBoolParameter(_name, _value);
		}
	}
}
