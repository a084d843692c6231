/*
 * Shows and fills the bet meter panel: a character portrait, a header, a place label and a coin
 * amount. SetBetMeter switches between the selected state (position -1) and the winnings state.
 * ResetBetMeter leaves the panel visible but hides its header, texts and portrait for a new level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceBetMeterView : VBSceneView
	{
		public GameObject betMeterPanel;
		public Image characterImage;
		public Image coinImage;
		public Text characterPosition;
		public Text betAmount;
		public Text betHeader;

		public override bool InitView()
		{
			base.InitView();
			return true;
		}

		public void ShowBetMeter()
		{
			betMeterPanel.SetActive(true);
		}

		public void HideBetBetMeter()
		{
			betMeterPanel.SetActive(false);
		}

		public void SetBetMeter(Sprite spr, int characterPos, int amount)
		{
			// A null sprite leaves the previous portrait and the header's visibility as they were.
			if (spr != null)
			{
				betHeader.gameObject.SetActive(true);
				characterImage.gameObject.SetActive(true);
				characterImage.sprite = spr;
			}

			betHeader.text = characterPos == -1 ? "SELECTED" : "WINNINGS";
			characterPosition.gameObject.SetActive(characterPos == -1 ? false : true);
			coinImage.gameObject.SetActive(characterPos == -1 ? false : true);
			betAmount.gameObject.SetActive(characterPos == -1 ? false : true);
			// For example, 2 gives "2nd Place". Any value outside 1 to 3 gives " Place", which
			// stays hidden only when the position is -1.
			characterPosition.text = GetPositionText(characterPos);
			betAmount.text = amount.ToString();
		}

		public void ResetBetMeter()
		{
			ShowBetMeter();
			betHeader.gameObject.SetActive(false);
			characterPosition.gameObject.SetActive(false);
			betAmount.gameObject.SetActive(false);
			characterImage.gameObject.SetActive(false);
		}

		private string GetPositionText(int pos)
		{
			string text = "";
			switch (pos)
			{
				case 1:
					text = "1st";
					break;
				case 2:
					text = "2nd";
					break;
				case 3:
					text = "3rd";
					break;
			}

			return String.Format("{0} Place", text);
		}

		public void ShowAwardText(GameObject prefabObj, string text, Transform parent, CoinAnimCallback callback = null)
		{
			// Sorting layer "UI" and order 4 are set on the object CoinAnimator returns, with 0.95
			// as the float duration argument.
			GameObject coin = CoinAnimator.ShowTextFloatEffect(prefabObj, parent, text, 0.95f, callBackFunction: callback);
			Canvas coinCanvas = coin.GetComponent<Canvas>();
			coinCanvas.sortingLayerName = "UI";
			coinCanvas.sortingOrder = 4;
		}

		public override void Cleanup()
		{
			try
			{
				characterImage.sprite = null;
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceBetMeterView]: Cleanup: Error", ex));
			}
			finally
			{
				// Runs in finally, so base cleanup happens even when clearing the sprite throws
				// and is logged.
				base.Cleanup();
			}
		}
	}
}
