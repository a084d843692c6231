/*
 * Connects the character selection view to the race model and signals. On
 * ShowCharacterSelectionSignal it opens the panel with the payout for each finishing place. When
 * the view reports a pick, it closes the panel, resets the images and dispatches
 * RaceCharSelectedSignal with false and the chosen id. During OnInit it also hands the view the
 * shared asset references.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceCharacterSelectionMediator : VBSceneMediator
	{
		private RaceCharacterSelectionView _view;
		[Inject] public RaceCharacterSelectionView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject] public ShowCharacterSelectionSignal showCharacterSelectionSignal { get; set; }
		[Inject] public MetaRaceModel metaRaceModel { get; set; }
		[Inject] public MetaRaceAssetReferences raceAssets { get; set; }
		[Inject] public RaceCharSelectedSignal raceCharSelectedSignal { get; set; }

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			view.HideCharacterSelectionPanel();
			view.HideNextButton();
			view.raceAssets = raceAssets;
			view.OnCharacterSelectedSignal.AddListener(OnCharacterSelected);
			showCharacterSelectionSignal.AddListener(ShowCharacterSelection);
		}

		private void ShowCharacterSelection()
		{
			view.ShowCharacterSelectionPanel();
			// Index i shows the amount for place i + 1. With three rewards, view slots 0, 1 and 2
			// get the 1st, 2nd and 3rd place amounts, so winAmounts needs at least
			// winRewards.Count entries.
			for (int i = 0; i < metaRaceModel.currentLevelInfo.winRewards.Count; i++)
			{
				view.SetBetWinAmount(i, metaRaceModel.GetWinAmountForPosition(i + 1));
			}
		}

		public void OnCharacterSelected(int characterId)
		{
			view.HideCharacterSelectionPanel();
			view.HideNextButton();
			view.ResetCharactersImage();
			raceCharSelectedSignal.Dispatch(false, characterId);
		}

		public override void Cleanup()
		{
			try
			{
				view.OnCharacterSelectedSignal.RemoveListener(OnCharacterSelected);
				showCharacterSelectionSignal.RemoveListener(ShowCharacterSelection);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceCharacterSelectionMediator]: Cleanup: Error", ex));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
