using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.ScreenManagement
{
	/// <summary>
	/// Screen navigation on top of ShowScreen: a screen with parameters, the initial screen, and
	/// sub-screens shown one after another as main screens with a history to return through.
	/// </summary>
	public partial class ScreenManager
	{
		private string _initialScreen;
		private readonly Stack<KeyValuePair<string, object>> _subScreenHistory = new Stack<KeyValuePair<string, object>>();

		/// <summary>
		/// Like ShowScreen, and hands the parameters to the screen's PopupScreenView, if it has one.
		/// </summary>
		public void ShowScreen(string screenName, object param)
		{
			CloseAllModalScreens();
			InstantiateScreen(screenName, OnScreenReady, screen =>
			{
				OnScreenInstantiated(screen);
				var view = screen.GetComponent<PopupScreenView>();
				if (view != null)
					view.SetParams(param);
			});
		}

		/// <summary>
		/// Remembers the screen as the initial one and shows it; onCompleted runs once it is loaded.
		/// </summary>
		public void ShowInitialScreen(string screenName, Action onCompleted = null)
		{
			_initialScreen = screenName;
			_subScreenHistory.Clear();
			Action loaded = null;
			loaded = () =>
			{
				ScreenLoaded -= loaded;
				onCompleted?.Invoke();
			};
			ScreenLoaded += loaded;
			ShowScreen(screenName);
		}

		/// <summary>
		/// Shows the initial screen again, dropping the sub-screen history; nothing happens before
		/// an initial screen was shown.
		/// </summary>
		public void ForceShowInitialScreen()
		{
			if (string.IsNullOrEmpty(_initialScreen))
				return;

			_subScreenHistory.Clear();
			ShowScreen(_initialScreen);
		}

		public void ShowSubScreen(string subScreenName, object param = null)
		{
			_subScreenHistory.Push(new KeyValuePair<string, object>(subScreenName, param));
			ShowScreen(subScreenName, param);
		}

		/// <summary>
		/// Shows the sub-screen shown before the current one, or the initial screen when the
		/// current one was the first.
		/// </summary>
		public void ReturnToPreviousSubscreen()
		{
			if (_subScreenHistory.Count == 0)
				return;

			_subScreenHistory.Pop();
			if (_subScreenHistory.Count > 0)
			{
				var previous = _subScreenHistory.Peek();
				ShowScreen(previous.Key, previous.Value);
			}
			else
			{
				ForceShowInitialScreen();
			}
		}

		/// <summary>
		/// Destroys the current screen and forgets the sub-screen history.
		/// </summary>
		public void ClearLoadedScreens()
		{
			_subScreenHistory.Clear();
			if (_currentScreen)
				GameObject.Destroy(_currentScreen);
			_currentScreen = null;
			CurrentScreenId = null;
		}
	}
}
