/*
 * Wraps the screen manager's loading screen in an orchestration task that completes once the
 * manager reports the screen shown; aborting completes it at once.
 */
using System;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;


namespace Frame.ScreenManagement
{
	[Task("ShowLoadingScreen", "Frame.ScreenManagement")]
	[Parameter("Screen ID", typeof(string), Index = 1)]
	public class ShowLoadingScreenTask : TimedAbstractTask, IAbortable
	{
		private readonly IScreenManager _screenManager;
		private readonly string _screenId;

		public ShowLoadingScreenTask(IScreenManager screenManager, string screenId = null)
		{
			_screenManager = screenManager;
			_screenId = screenId;
		}

		public void Abort()
		{
			Complete();
		}

		public override void Execute()
		{
			base.Execute();
			// Null uses the no-id overload, which takes the configured prefab or default asset;
			// ScreenManager also falls back to that default asset for an id that doesn't exist.
			if(_screenId == null)
				_screenManager.ShowLoadingScreen(Complete);
			else
				_screenManager.ShowLoadingScreen(_screenId, Complete);
		}
	}
}
