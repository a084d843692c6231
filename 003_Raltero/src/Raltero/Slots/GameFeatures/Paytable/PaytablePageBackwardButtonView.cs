/*
 * Asks the injected executor to page the paytable backward each time OnViewTouched is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytablePageBackwardButtonView : MonoBehaviour
	{
		private IPaytableExecutor executor;

		[Inject]
		public void Init(IPaytableExecutor executor)
		{
			this.executor = executor;
		}
		
		public void OnViewTouched()
		{
			executor.PageBackward();
		}
	}
}
