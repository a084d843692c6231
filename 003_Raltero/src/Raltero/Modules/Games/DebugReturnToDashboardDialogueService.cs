/*
 * Shows the reconnect dialogue as a new bare GameObject carrying a DebugRetryDialogue, with
 * retryCallback attached to that dialogue's RetryPressed event.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.Games
{
	
	public partial class DebugReturnToDashboardDialogueService : IReturnToDashboardDialogueService
	{

		public void ShowReconnectOrReturnToDashboardDialogue(Action retryCallback)
		{
			GameObject go = new GameObject();
			DebugRetryDialogue dialogue = go.AddComponent<DebugRetryDialogue>();
			dialogue.RetryPressed += retryCallback;
		}
	}
}
