/*
 * Shows and hides by toggling its own GameObject; being visible also requires every parent to be
 * active.
 */
using UnityEngine;
using Spine.Unity;

namespace JackpotBoogie
{
	public class View : AView {
		public override void Show() {
			gameObject.SetActive(true);
		}

		public override void Hide() {
			gameObject.SetActive(false);
		}

		public override bool IsVisible {
			get {
				return gameObject.activeInHierarchy;
			}
		}
	}
}
