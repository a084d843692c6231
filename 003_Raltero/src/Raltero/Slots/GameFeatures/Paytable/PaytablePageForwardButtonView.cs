/*
 * Asks the injected executor to page the paytable forward each time OnViewTouch is called.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytablePageForwardButtonView : MonoBehaviour
	{
		private IPaytableExecutor executor;

		[Inject]
		public void Init(IPaytableExecutor executor)
		{
			this.executor = executor;
		}
		
		public void OnViewTouch()
		{
			executor.PageForward();
		}
	}
}
