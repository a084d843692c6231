/*
 * Sets a bool parameter on the main animator to a fixed value each time the win-line looper shows
 * a line. Execute subscribes to the looper's notifier and completes straight away. Both
 * subscriptions last until the notifier reports the lines completed, which the looper does when a
 * stop of a running loop is requested.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Data;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;

namespace WildSavanna
{
    
    [SPKTask("WildSavannaStartSetMainAnimBoolParamWinlineLoopIterTask", Description = "Sets a bool parameter on main animator every time there is a winline loop iteration from StartWinlinesLoop task")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    [SPKParameter("Value", typeof(bool), Index = 1)]
    public class WildSavannaStartSetMainAnimBoolParamWinlineLoopIterTask : AbstractTask
    {
        private IMainAnimatorCustomParameterExecutor _mainAnimatorCustomParameterExecutor;
        private IWinLinesAnimationLooperNotifier _winLinesAnimationLooperNotifier;
        private string _name;
        private bool _value;

        public WildSavannaStartSetMainAnimBoolParamWinlineLoopIterTask(IMainAnimatorCustomParameterExecutor mainAnimator,
            IWinLinesAnimationLooperNotifier notifier, string name, bool value)
        {
            _mainAnimatorCustomParameterExecutor = mainAnimator;
            _winLinesAnimationLooperNotifier = notifier;
            _name = name;
            _value = value;
        }
        /// <summary>
        /// The looper shows its first line synchronously when looping starts, so this task must run
        /// before the start task for that line to set the parameter.
        /// </summary>
        public override void Execute()
        {
            // Both handlers are detached once lines complete.
            _winLinesAnimationLooperNotifier.WinlinesCompleted += OnWinlinesCompleted;
            _winLinesAnimationLooperNotifier.WinlineShown += OnWinLinwShow;
            Complete();
        }

        private void OnWinlinesCompleted()
        {
            _winLinesAnimationLooperNotifier.WinlinesCompleted -= OnWinlinesCompleted;
            _winLinesAnimationLooperNotifier.WinlineShown -= OnWinLinwShow;
        }

        /// <summary>
        /// Sets the same name and value on every line; the line data itself is not read.
        /// </summary>
        private void OnWinLinwShow(WinLineVO vo)
        {
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_name, _value);
        }
        
        
    }
}
