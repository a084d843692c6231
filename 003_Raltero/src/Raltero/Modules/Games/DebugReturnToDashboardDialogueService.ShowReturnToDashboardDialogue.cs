using UnityEngine;

namespace Raltero.Modules.Games
{
	public partial class DebugReturnToDashboardDialogueService
	{
		/// <summary>
		/// Shows the debug dialogue with nothing to retry; pressing it only closes it.
		/// </summary>
		public void ShowReturnToDashboardDialogue()
		{
			GameObject go = new GameObject();
			go.AddComponent<DebugRetryDialogue>();
		}
	}
}
