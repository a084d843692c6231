/*
 * View for the token balance HUD. It writes the formatted balance into its text field and toggles
 * its own GameObject to show or hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
	public class HUDTokenView : VBSceneView
	{
		public Text _TxtTokenBalance;
		public Transform _CoinFlyToMarker;

		public override void Cleanup()
		{
			Destroy(_TxtTokenBalance);
			base.Cleanup();
		}

		public void UpdateTokenBalanceText(long tokens)
		{
			// Uses Utility.FormatNumber, so 1234567 is shown as "1,234,567".
			_TxtTokenBalance.text = Utility.FormatNumber((ulong)tokens);
		}

		public void ShowTokenBalancePanel(bool show)
		{
			// On WebGL the panel is always shown, whatever value is passed.
			if (ConfigModel.DeviceType == ConfigModel.ENUM_DEVICE_TYPE.WEBGL)
			{
				gameObject.SetActive(true);
				return;
			}
			// SetActive is called only when the state actually changes.
			if (this.gameObject.activeSelf != show)
			{
				gameObject.SetActive(show);
			}
		}
	}
}
