using UnityEngine;

namespace com.norvedor.videobingo
{
	public class MainGameFTUESwipeView : MainGameFTUEView
	{
		[HideInInspector]
		public ToggleSwipe toggleSwipe;
		[HideInInspector]
		public PlayerModel playerModel;

		private int disableSwipeCallId = -1;

		protected override GameObject GetParentGameObject()
		{
			return ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType);
		}

		public override void OnShow()
		{
			base.OnShow();
			// Swipe is disabled after 0.5 s instead of at once; the delayed call is cancelled when
			// leaving the first popup.
			disableSwipeCallId = LeanTween.delayedCall(0.5f, () => {
				toggleSwipe.Dispatch(false);
			}).id;
		}

		protected override void OnShowNext(string renderType)
		{
			base.OnShowNext(renderType);
			// dialogIndex here is still the popup being left, so this runs when leaving the first
			// popup.
			if (dialogIndex == 0)
			{
				LeanTween.cancel(disableSwipeCallId);
				disableSwipeCallId = -1;
				playerModel.DisableSwipeOnFTUE = false;
				toggleSwipe.Dispatch(true);
			}
		}
	}
}
