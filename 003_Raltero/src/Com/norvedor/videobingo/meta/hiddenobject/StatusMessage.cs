/*
 * Shows a status panel for three seconds. SetText fills the location, status and collectible
 * texts; SetStatusText shows only a status line and clears the other two. Each call activates the
 * object, cancels the pending hide in its named coroutine manager and starts a new one, so the
 * three-second timer restarts on every call. Destroying the component removes the manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class StatusMessage : MonoBehaviour
	{
		public Text locationName;
		public Text status;
		public Text collectibleReq;

        const string COROUTINE_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.statusMessage";

		const float HIDE_AFTER_SECONDS = 3f;

		Coroutine coroutine;

        private void OnDestroy(){
            CoroutineManager.RemoveManager (COROUTINE_MANAGER_NAME);
        }

		public void SetText(string locationName, string status, string collectibleReq)
		{
            this.gameObject.SetActive(true);
			this.locationName.text = locationName;
			this.status.text = status;
			this.collectibleReq.text = collectibleReq;

			if (coroutine != null) {
                // Stops every coroutine in this manager, not only the stored one.
                CoroutineManager.StopAllCoroutines(COROUTINE_MANAGER_NAME);
            }
			coroutine = CoroutineManager.StartCoroutine (COROUTINE_MANAGER_NAME, HideAfterSeconds (HIDE_AFTER_SECONDS));
        }

		public void SetStatusText(string statusMessage){
			this.gameObject.SetActive (true);

			locationName.text = "";
			collectibleReq.text = "";
			status.text = statusMessage;

			if (coroutine != null) {
                // Stops only the stored hide coroutine.
                CoroutineManager.StopCoroutine(COROUTINE_MANAGER_NAME, coroutine);
			}
			coroutine = CoroutineManager.StartCoroutine (COROUTINE_MANAGER_NAME, HideAfterSeconds (HIDE_AFTER_SECONDS));
		}

		IEnumerator HideAfterSeconds(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			// Hides the whole object rather than just clearing the texts.
			this.gameObject.SetActive(false);
		}
	}
}
