/*
 * Shows the loading screen and moves its progress bar smoothly toward the latest target set by the
 * loader, then hides it once loading ends. SetLoadingProgress only changes the target; one
 * coroutine at a time reads it each frame and writes the bar. Turning the screen off raises the
 * target to 1. That lets the coroutine finish the bar, wait, hide the screen and dispatch
 * onLoadingScreenInactive.
 */
using System.Collections;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo {
	public class VBScreenLoadView : VBSceneView {
		private const string COROUTINES_MANAGER_NAME = "VBScreenLoadView-LoadingCoroutine";

		internal Signal<ENUM_SCREEN_TYPE, bool> loadScreenSignal = new Signal<ENUM_SCREEN_TYPE, bool>();

		internal Signal onLoadingScreenActive = new Signal();
		internal Signal onLoadingScreenInactive = new Signal();

		#region Serialised Variables

		public RectTransform loadingScreen;
		public Slider loadingProgressBar;

		#endregion

		#region Internal Variables

		private Coroutine progressUpdateCoroutine;

		private float latestProgressTarget = 0f;
		private float currentProgress = 0f;

		#endregion

		#region IView methods

		public override bool InitView() {
			// New signals replace the field values, so listeners must be attached after InitView.
			onLoadingScreenActive = new Signal();
			onLoadingScreenInactive = new Signal();

			base.InitView();
			return true;
		}

		public void SetUpPrefabInstanceInScene(GameObject gameObjectInstance, Transform screenParent) {
			gameObjectInstance.SetActive(true);

			var rect2D = gameObjectInstance.GetComponent<RectTransform>();

			gameObjectInstance.transform.SetParent(screenParent);
			// Stretching the anchors over the whole parent with zero offsets makes the instance
			// fill the container exactly.
			rect2D.anchorMin = Vector2.zero;
			rect2D.anchorMax = Vector2.one;
			rect2D.sizeDelta = Vector2.zero;
			gameObjectInstance.transform.localPosition = Vector3.zero;
			gameObjectInstance.transform.localScale = Vector3.one;
			rect2D.offsetMin = Vector2.zero;
			rect2D.offsetMax = Vector2.zero;
		}

		public void ToggleLoadingScreen(bool isOn) {
			// Any running progress routine is stopped first so that two routines never write the
			// bar at once.
			if (progressUpdateCoroutine != null) {
				CoroutineManager.StopCoroutine(COROUTINES_MANAGER_NAME, progressUpdateCoroutine);
				progressUpdateCoroutine = null;
			}

			if(isOn) {
				loadingScreen.gameObject.SetActive(true);
				currentProgress = 0f;
				latestProgressTarget = 0f;
				progressUpdateCoroutine = CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, (SmoothProgressUpdateRoutine(false)));
				onLoadingScreenActive.Dispatch();
			}
			else {
				// A target of 1 is above 0.9, so the new routine skips the smoothing loop and goes
				// straight to finishing and hiding.
				latestProgressTarget = 1f;
				progressUpdateCoroutine = CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, (SmoothProgressUpdateRoutine(true)));
			}
		}

		public void SetLoadingProgress(float value) {
			latestProgressTarget = value;
		}

		private IEnumerator SmoothProgressUpdateRoutine(bool canTurnOffOnComplete = false) {
			// Each frame the bar closes Time.deltaTime*0.2 of the remaining gap: at 60 fps that is
			// about 0.0033, so from 0 toward 0.4 the first step is about 0.0013. The loop ends
			// only once the target reaches 0.9.
			while (latestProgressTarget < 0.9f) {
				currentProgress = Mathf.Lerp(currentProgress, latestProgressTarget, Time.deltaTime*0.2f);

				loadingProgressBar.value = currentProgress;
				yield return null;
			}

			if (canTurnOffOnComplete) {
				float timeSpent = 0f;
				float startVal = loadingProgressBar.value;

				while (timeSpent < 0.5f) {
					timeSpent += Time.deltaTime;
					// timeSpent * 2 reaches 1 after 0.5 seconds, so the bar completes its move to
					// the target in half a second.
					loadingProgressBar.value = Mathf.Lerp(startVal, latestProgressTarget, timeSpent * 2f);
					yield return null;
				}

				loadingProgressBar.value = latestProgressTarget;
				yield return new WaitForSeconds(0.5f);

				loadingScreen.gameObject.SetActive(false);
				onLoadingScreenInactive.Dispatch();
			}
		}

		public override void Cleanup() {
			VBLog.LeaveBreadcrumb("[VBScreenLoad] : Cleanup ()");

			if (progressUpdateCoroutine != null) {
				CoroutineManager.StopAllCoroutines(COROUTINES_MANAGER_NAME);
			}

			base.Cleanup();
		}

		#endregion IView methods
	}
}
