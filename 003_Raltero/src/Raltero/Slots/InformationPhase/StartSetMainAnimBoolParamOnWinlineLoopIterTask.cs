/*
 * Makes the main animator set a fixed bool parameter each time the win-line looper shows a line,
 * and completes immediately. The handlers stay attached after Complete and are removed only when
 * the notifier raises WinlinesCompleted. Each Execute adds another pair of handlers.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.InformationPhase
{
	[SPKTask("StartSetMainAnimBoolParamOnWinlineLoopIter", Description = "Sets a bool parameter on main animator every time there is a winline loop iteration from StartWinlinesLoop task")]
	[SPKParameter("Param name", typeof(string), Index = 0)]
	[SPKParameter("Value", typeof(bool), Index = 1)]
	public class StartSetMainAnimBoolParamOnWinlineLoopIterTask : AbstractTask
	{
		IMainAnimatorCustomParameterExecutor _mainAnimatorCustomParameterExecutor;
		IWinLinesAnimationLooperNotifier _winLinesAnimationLooperNotifier;
		string _name;
		bool _value;

		public StartSetMainAnimBoolParamOnWinlineLoopIterTask(IMainAnimatorCustomParameterExecutor mainAnimator,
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

            _winLinesAnimationLooperNotifier.WinlineShown += OnWinLinwShow;

            Complete();
		}

		/// <summary>
		/// Removes both subscriptions together, so later loops no longer touch the animator.
		/// </summary>
		private void OnWinlinesCompleted()
		{
			_winLinesAnimationLooperNotifier.WinlinesCompleted -= OnWinlinesCompleted;
			_winLinesAnimationLooperNotifier.WinlineShown -= OnWinLinwShow;
		}

		private void OnWinLinwShow(WinLineVO vo)
		{
			// Sets the same name and value on every shown line; the line itself is ignored.
			_mainAnimatorCustomParameterExecutor.SetBoolParameter(_name, _value);
		}
	}
}
