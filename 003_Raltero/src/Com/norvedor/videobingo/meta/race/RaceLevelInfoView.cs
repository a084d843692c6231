/*
 * Shows the level name, token award and podium images. A newly placed winner bounces through
 * scales 1.25, 0.85, 1.1 and 1.0 at 0.25 s each, about 1 s in all.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceLevelInfoView : VBSceneView
	{
		public Text levelNameText;
		public Text tokenAwardText;
		public Image[] raceWinners;

		/// <summary>
		/// Descriptor of the first bounce stage; cleared once the last stage ends.
		/// </summary>
		private LTDescr tween;

		public override bool InitView ()
		{
			base.InitView ();
			return true;
		}

		public void ShowLevelInfo(bool show)
		{
			this.gameObject.SetActive (show);
		}

		/// <summary>
		/// Either text field may be unset and is then skipped. The award is cast to ulong before
		/// formatting.
		/// </summary>
		public void SetLevelInfo(string levelName,int award)
		{
			if (levelNameText != null) {
				levelNameText.text = levelName;
			}
			if (tokenAwardText != null) {
				tokenAwardText.text = Utility.FormatNumber((ulong) award);
			}
		}

		public void DispalyRaceWinners(int index,Sprite spr)
		{
			raceWinners [index].gameObject.SetActive (true);
			raceWinners [index].sprite = spr;
			// Each stage starts the next in its completion callback, so the stages run strictly
			// one after another on the same slot.
			tween = LeanTween.scale (raceWinners [index].gameObject, new Vector3 (1.25f, 1.25f, 1.25f), 0.25f).setOnComplete (()=> {
				LeanTween.scale (raceWinners [index].gameObject, new Vector3 (0.85f, 0.85f, 0.85f), 0.25f).setOnComplete (()=> {
					LeanTween.scale (raceWinners [index].gameObject, new Vector3 (1.1f, 1.1f, 1.1f), 0.25f).setOnComplete (()=> {
						LeanTween.scale (raceWinners [index].gameObject, new Vector3 (1.0f, 1.0f, 1.0f), 0.25f).setOnComplete (()=> {
							tween = null;
						});
					});
				});
			});
		}

		/// <summary>
		/// Hides every podium slot, leaving the sprites assigned until the next display.
		/// </summary>
		public void ResetRaceWinners()
		{
			for (int i = 0; i < raceWinners.Length; i++) {
				raceWinners [i].gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Cancels tweens registered on this view's own GameObject, but only while a bounce is
		/// recorded.
		/// </summary>
		private void RemoveTween()
		{
			if (tween != null && tween.id > -1) {
				LeanTween.cancel(base.gameObject);
				tween = null;
			}
		}

		public override void Cleanup ()
		{
			try {
				RemoveTween();
				ResetRaceWinners();
			} catch(Exception e) {
					VBLog.LogHandledException (new LogException (
						$"[RaceLevelInfoView]: Cleanup: Error", e));
			}
			base.Cleanup ();
		}
	}
}
