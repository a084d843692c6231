/*
 * Wager-screen tutorial view whose highlights are found under the wager screen for the current
 * device. Timer actions schedule ShowNext, and a Play Bingo click sets DisableSwipeOnFTUE and then
 * advances.
 */
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo;

namespace com.norvedor.videobingo
{
	public class WagerScreenFTUEView : FTUEDialog
	{
		public TimeManager timeManager;
		public PlayerModel playerModel;

		protected override GameObject GetParentGameObject()
		{
			return ReferenceCache.instance.gameObjectRefs.GetWagerScreen(ConfigModel.DeviceType);
		}

		protected override void ExecuteAction(DialogAction action)
		{
			base.ExecuteAction(action);
			switch(action.type)
			{
				case "timer":
				Timer timer = new Timer();
				// Parsed the same way as in MainGameFTUEView, as culture-independent seconds; for
				// example "2.5" gives 2.5.
				timer.time = (float)double.Parse(action.value, System.Globalization.CultureInfo.InvariantCulture);
				timer.callback = ShowNext;
				timeManager.AddTimer(timer);
				break;
			}
		}

		public override void Cleanup()
		{
			timeManager = null;
			playerModel = null;
			base.Cleanup();
		}

		protected override void OnShowNext(string renderType)
		{
			base.OnShowNext(renderType);
		}

		public override void OnLoad()
		{
			base.OnLoad();
		}

		public void OnClickPlayBingo()
		{
			// MainGameFTUESwipeView clears this flag again when its first popup is left.
			playerModel.DisableSwipeOnFTUE = true;
			ShowNext();
		}
	}
}
