/*
 * Orchestration task that asks the screen manager to show its spinner and completes right away,
 * without waiting for the spinner to load.
 */
using System;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;


namespace Frame.ScreenManagement
{
	[Task("ShowSpinner","Frame.ScreenManagement")]
	[Parameter("Text", typeof(string), Index = 1)]
	public class ShowSpinnerTask: TimedAbstractTask
	{
		private readonly IScreenManager _screenManager;
		private readonly string _text;

		public ShowSpinnerTask(IScreenManager screenManager, string text = null) {
			_screenManager = screenManager;
			_text = text;
		}

		public override void Execute() {
			base.Execute();
			// In ScreenManager, a null text falls back to the configured default spinner text.
			_screenManager.ShowSpinner(_text);
			Complete();
		}
	}
}
