/*
 * Rocket power-up tutorial view whose highlights are looked up under the main-game object for the
 * current device. It advances when a purchase happens while the active action is a purchase with
 * the value close.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using com.norvedor.videobingo;

namespace com.norvedor.videobingo
{
	public class RocketPowerupFTUEView : FTUEDialog
	{
		[Inject]
		public ConfigModel configModel {set; get;}

		protected override GameObject GetParentGameObject()
		{
			return ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType);
		}

		protected override void OnShowNext(string renderType)
		{
			base.OnShowNext(renderType);	
		}

		public override void OnLoad()
		{
			base.OnLoad();
		}

		public void OnPurchase()
		{
			if (_activeDialogAction.type == "purchase" && _activeDialogAction.value == "close")
			{
				ShowNext();
			}
		}
	}
}
