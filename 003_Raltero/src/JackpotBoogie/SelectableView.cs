/*
 * Queues a ViewSelected event carrying this view when pressed, delivered on the manager's next
 * Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace JackpotBoogie
{	
	public class SelectableView : View {

		public enum Events {
			ViewSelected = 1
		}

		protected virtual void OnPress () {
			EventManagerTyped.Queue(Events.ViewSelected, this);
		}

	}
}
