/*
 * Turns popup actions into tutorial progress. A timer action schedules ShowNext through
 * TimeManager. Clicks, swipes, swaps and daubs advance only when the active action names that
 * event and has the value close.
 */
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo;

namespace com.norvedor.videobingo
{
	public class MainGameFTUEView : FTUEDialog
	{
		public TimeManager timeManager;

		protected override void OnShowNext(string renderType)
		{
			// Uses the loaded data's type, not the argument, to choose how the current popup is
			// hidden.
			base.OnShowNext(vo.type);
		}

		protected override void ExecuteAction(DialogAction action)
		{
			base.ExecuteAction(action);
			switch (action.type)
			{
				case "timer":
					Timer timer = new Timer();
					// action.value holds seconds as text with a dot as the decimal separator,
					// whatever the device's culture; text that isn't a number throws.
					timer.time = (float)double.Parse(action.value, System.Globalization.CultureInfo.InvariantCulture);
					// When the timer elapses it calls ShowNext, which moves to the next popup or
					// closes the dialog.
					timer.callback = ShowNext;
					timeManager.AddTimer(timer);
					break;
			}
		}

		public override void Cleanup()
		{
			timeManager = null;
			base.Cleanup();
		}

		public override void OnLoad()
		{
			base.OnLoad();
		}

		public override void OnClick(Button sender)
		{
			base.OnClick(sender);
			// Any click advances when the active action's value is close, whatever the action's
			// type.
			if (_activeDialogAction.value == "close")
			{
				ShowNext();
			}
		}

		public void OnSwipe()
		{
			if (_activeDialogAction.type == "swipe" && _activeDialogAction.value == "close")
			{
				ShowNext();
			}
		}
		public void OnSwap()
		{
			if (_activeDialogAction.type == "swap" && _activeDialogAction.value == "close")
			{
				ShowNext();
			}
		}

		public void OnDaub()
		{
			if(_activeDialogAction.type == "daub" && _activeDialogAction.value == "close")
			{
				ShowNext();
			}
		}
	}
}
