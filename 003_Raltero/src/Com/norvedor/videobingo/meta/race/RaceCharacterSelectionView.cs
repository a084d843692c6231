/*
 * Lets the player pick a race character. A pick enlarges that character's image and shows the Next
 * button, and Next closes the panel and dispatches the picked id through
 * OnCharacterSelectedSignal. Character ids are one-based, so id 1 maps to characterImages[0].
 */
using System;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceCharacterSelectionView : VBSceneView
	{
		[HideInInspector]
		public MetaRaceAssetReferences raceAssets;

		public GameObject characterSelectionPanel;
		public Text[] winAmounts;
		public Image[] characterImages;
		public Button nextButton;

		public Signal<int> OnCharacterSelectedSignal = new Signal<int>();

		/// <summary>
		/// Zero means no pick yet. It is reset only by InitView and Cleanup, not by OnClickNext.
		/// </summary>
		private int selectedCharacterId;

		public override bool InitView()
		{
			base.InitView();
			selectedCharacterId = 0;
			return true;
		}

		public void OnCharacterSelected(int characterId)
		{
			// Picking the same character again skips rescaling but still shows the Next button.
			if (selectedCharacterId != characterId)
			{
				ScaleSelectedCharacter(characterId);
				selectedCharacterId = characterId;
			}

			ShowNextButton();
		}

		public void ScaleSelectedCharacter(int id)
		{
			for (int i = 0; i < characterImages.Length; i++)
			{
				// Every image returns to scale 1 before the chosen one is set to 1.2, so only one
				// is enlarged at a time. An id of 0 or above the image count throws.
				characterImages[i].transform.localScale = new Vector3(1, 1, 1);
			}

			characterImages[id - 1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}

		public void OnClickNext()
		{
			HideCharacterSelectionPanel();
			OnCharacterSelectedSignal.Dispatch(selectedCharacterId);
			ResetCharactersImage();
		}

		public void ShowCharacterSelectionPanel()
		{
			characterSelectionPanel.SetActive(true);
		}

		public void HideCharacterSelectionPanel()
		{
			characterSelectionPanel.SetActive(false);
		}

		public void ShowNextButton()
		{
			nextButton.gameObject.SetActive(true);
		}

		public void HideNextButton()
		{
			nextButton.gameObject.SetActive(false);
		}

		public void SetBetWinAmount(int index, int amount)
		{
			winAmounts[index].text = amount.ToString();
		}

		public void ResetCharactersImage()
		{
			for (int i = 0; i < characterImages.Length; i++)
			{
				characterImages[i].transform.localScale = new Vector3(1, 1, 1);
			}
		}

		public override void Cleanup()
		{
			try
			{
				ResetCharactersImage();
				selectedCharacterId = 0;
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceCharacterSelectionView]: Cleanup: Error", ex));
			}

			// Called after the try/catch, so it still runs when the reset throws and is logged.
			base.Cleanup();
		}
	}
}
