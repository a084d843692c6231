/*
 * Holds the hint button, the collectible pop-up and the optional completion dialog, and exposes
 * show and hide calls that the hint mediator drives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery{
	public class MetaGameMysteryHintView : VBSceneView
	{
		public Button hintButton;
		public GameObject collectCollectiblePopUp;
		public GameObject tlcCompleteDialog;

		public override bool InitView ()
		{
			base.InitView ();
			return true;
		}
		/// <summary>
		/// The flag is inverted: true makes the button non-interactable and false re-enables it.
		/// </summary>
		public void ToggleHintButton(bool toggle){
			hintButton.interactable = !toggle;
		}
		public void ShowHintButton(){
			hintButton.gameObject.SetActive(true);
		}
		public void HideHintButton(){
			hintButton.gameObject.SetActive(false);
		}

		public void ShowCollectiblePopUp(){
			collectCollectiblePopUp.SetActive(true);
		}

		public void HideCollectiblePopUp(){
			collectCollectiblePopUp.SetActive(false);
		}


		/// <summary>
		/// These toggle this view's whole GameObject, not a child panel.
		/// </summary>
		public void ShowDialog(){
			this.gameObject.SetActive(true);
		}
		public void HideDialog(){
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// The dialog reference may be left unassigned; in that case the call does nothing.
		/// </summary>
		public void ShowTlcCompleteDialog(){
			if (tlcCompleteDialog != null)
			{
				tlcCompleteDialog.SetActive(true);
			}
		}



		public override void Cleanup ()
		{
			base.Cleanup();
		}
	}
}
