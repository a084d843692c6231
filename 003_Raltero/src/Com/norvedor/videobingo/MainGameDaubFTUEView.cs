/*
 * Switches card swiping off as soon as the daub tutorial loads.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
	public class MainGameDaubFTUEView : MainGameFTUEView
	{
		[HideInInspector]
		public ToggleSwipe toggleSwipe;

		public override void OnLoad() {
			base.OnLoad();
			toggleSwipe.Dispatch(false);
		}
	}
}
