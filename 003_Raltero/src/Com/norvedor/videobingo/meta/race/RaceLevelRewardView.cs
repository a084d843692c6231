/*
 * A dialog view that starts hidden, toggles its GameObject with OnShow and OnHide, and shows the
 * award as a formatted number followed by " Coins".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceLevelRewardView : DialogSceneView
	{
		public Text TxtReward;
		public Button BtnClose;

		public override bool InitView ()
		{
			base.InitView ();
			gameObject.SetActive (false);

			return true;
		}

		internal void SetAwardText (long award)
		{
			// The long award is cast to ulong before formatting.
			TxtReward.text = string.Format("{0} Coins", Utility.FormatNumber((ulong) award));
		}

		public override void OnShow ()
		{
			base.OnShow ();
			gameObject.SetActive (true);
		}

		public override void OnHide ()
		{
			base.OnHide ();
			gameObject.SetActive(false);
		}

		public override void Cleanup()
		{
			try {
				// Destroys the close Button component, not its GameObject, and drops the
				// reference.
				Destroy(BtnClose);
				BtnClose = null;
			} catch (Exception e) {
				VBLog.LogHandledException (new LogException (
					$" [PlotFillLevelRewardView]: Cleanup: Error : ", e));
			} finally {
				base.Cleanup ();
			}
		}
	}
}
