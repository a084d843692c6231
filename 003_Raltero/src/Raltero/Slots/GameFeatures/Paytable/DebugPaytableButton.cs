/*
 * Asks the injected paytable executor to show the paytable each time OnClick is called, for
 * example from a UI button event.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class DebugPaytableButton : MonoBehaviour
	{
		private IPaytableExecutor executor;
        
		[Inject]
		public void Init(IPaytableExecutor executor)
		{
			this.executor = executor;
		}

		public void OnClick()
		{
			executor.ShowPaytable();
		}
	}
}
