/*
 * Tutorial dialog view for the eagle power-up, placed under the main-game object for the current
 * device type.
 */
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
	public class EaglePowerupFTUEView : FTUEDialog
	{
		[Inject]
		public ConfigModel configModel { get; set; }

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
		/// <summary>
		/// Advances only while the active step's action type is "purchase" and its value is
		/// "close".
		/// </summary>
		public void OnPurchase()
		{
			if(_activeDialogAction.type == "purchase" && _activeDialogAction.value == "close")
			{
				ShowNext();	
			}
		}
	}
}
