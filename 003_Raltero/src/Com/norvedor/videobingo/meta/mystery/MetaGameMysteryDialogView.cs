/*
 * Displays one mystery dialog line in either a detective panel or a suspect panel, with optional
 * enlarged-item, collectible and zoom images. SetDialogInfo first blanks every text and image,
 * then fills the panel chosen by character id and substitutes the player-name token. It then
 * activates only the images whose sprites are non-null. HideDialog deactivates the object and
 * blanks its contents, so each line starts from an empty state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaGameMysteryDialogView : VBSceneView
	{
		/// <summary>
		/// When true, the mediator advances lines on a one-second timer in addition to taps.
		/// </summary>
		public bool ShowDialogOnTimerBasic;
		public MetaGameMysteryDialogConfigScriptableObject dialogConfigScriptableObject;
		public GameObject detectivePanel;
		public GameObject suspectPanel;
		public Text detectiveName;
		public Text detectiveDialog;
		public Image detectiveImageHolder;

		public Text suspectName;
		public Text suspectDialog;
		public Image suspectImageHolder;

		public Image itemImageHolder;
		public Image itemSpriteHolder;

		public Image collectibleSpriteHolder;

		public Image ftueImageHolder;
		public Image ftueSpriteHolder;
		public Button DetectiveSkip;
		public Button SuspectSkip;
		public Button TaptoContinue;

        public override bool InitView()
		{
			base.InitView();
			ReseteDialogInfo();
			return true;
		}

		public void SetDialogInfo(string detectiveName,int characterId, string characterName, string dialog, Sprite characterSprite, Sprite enLargeSprite, Sprite collectibleSprite,bool canShowSkip, Sprite zoomSprite)
        {
			// Resetting first keeps images from the previous line hidden when this line passes
			// null sprites.
			ReseteDialogInfo();

			// For example, "Welcome, [PLAYER NAME]" with detectiveName "Rook" becomes "Welcome,
			// Rook"; a null or empty name puts "Detective Daub" in its place.
			if (dialog.Contains("[PLAYER NAME]"))
			{
				if (string.IsNullOrEmpty(detectiveName))
				{
					dialog = dialog.Replace("[PLAYER NAME]", "Detective Daub");
				}
				else
				{
					dialog = dialog.Replace("[PLAYER NAME]", detectiveName);
				}
			}

			// Id 0 shows the detective panel titled with the player's name; any other id shows the
			// suspect panel titled with characterName.
			if (characterId == 0)
            {
				if (string.IsNullOrEmpty(detectiveName))
				{
					detectiveName = "Detective Daub";
				}
				// Only the active panel's skip button follows canShowSkip; the other panel is
				// hidden along with its button.
				DetectiveSkip.gameObject.SetActive(canShowSkip);
				ToggleDetectivePanel(true);
				ToggleSuspectPanel(false);
				this.detectiveName.text = detectiveName;
				this.detectiveDialog.text = dialog;
				if (characterSprite != null)
                {
					detectiveImageHolder.gameObject.SetActive(true);
					detectiveImageHolder.sprite = characterSprite;
                }
            }
            else
            {
				SuspectSkip.gameObject.SetActive(canShowSkip);
				ToggleDetectivePanel(false);
				ToggleSuspectPanel(true);
				this.suspectName.text = characterName;
				this.suspectDialog.text = dialog;
				if (characterSprite != null)
				{
					suspectImageHolder.gameObject.SetActive(true);
					suspectImageHolder.sprite = characterSprite;
				}
			}

			// The holder object is toggled, while the sprite goes to the separate itemSpriteHolder
			// inside it.
			if (enLargeSprite != null)
            {
				itemImageHolder.gameObject.SetActive(true);
				itemSpriteHolder.sprite = enLargeSprite;
			}

			if (collectibleSprite != null)
            {
				collectibleSpriteHolder.gameObject.SetActive(true);
				collectibleSpriteHolder.sprite = collectibleSprite;
			}

			if (zoomSprite != null)
            {
				ftueImageHolder.gameObject.SetActive(true);
				ftueSpriteHolder.sprite = zoomSprite;
			}
		}

		/// <summary>
		/// Panels and skip buttons are left as they are; SetDialogInfo sets those for each line.
		/// </summary>
		public void ReseteDialogInfo()
        {
			detectiveName.text = "";
			detectiveDialog.text = "";
			detectiveImageHolder.gameObject.SetActive(false);
			detectiveImageHolder.sprite = null;

			suspectName.text = "";
			suspectDialog.text = "";
			suspectImageHolder.gameObject.SetActive(false);
			suspectImageHolder.sprite = null;

			itemImageHolder.gameObject.SetActive(false);
			itemSpriteHolder.sprite = null;

			collectibleSpriteHolder.gameObject.SetActive(false);
			collectibleSpriteHolder.sprite = null;

			ftueSpriteHolder.sprite = null;
			ftueImageHolder.gameObject.SetActive(false);
		}

		void ToggleDetectivePanel(bool toggle)
		{
			detectivePanel.SetActive(toggle);
		}

		void ToggleSuspectPanel(bool toggle)
		{
			suspectPanel.SetActive(toggle);
		}

		internal void ShowDialog()
		{
			// This only activates the object; SetDialogInfo supplies the contents.
			gameObject.SetActive(true);
		}

		internal void HideDialog()
		{
			gameObject.SetActive(false);
			ReseteDialogInfo();
		}

		/// <summary>
		/// Exceptions from the base cleanup are logged instead of propagated.
		/// </summary>
		public override void Cleanup()
		{
			try
			{
				base.Cleanup();
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[MetaGameMysteryDialogView]: Cleanup: Error", e));
			}
		}
	}
}
