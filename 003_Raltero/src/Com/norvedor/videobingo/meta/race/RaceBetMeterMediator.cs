/*
 * Drives the bet meter from race signals. When the meter is shown, it displays the chosen
 * character as selected. When an update for that character arrives, it waits, then shows the
 * character's win position and winnings, plus a position token award if the model has one. A new
 * level resets the meter and OnTLCCompleteSignal hides it. Listeners are added in OnInit and
 * removed in Cleanup, which also removes the named coroutine manager that runs the delayed update.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceBetMeterMediator : VBSceneMediator
	{
		private RaceBetMeterView _view;
		[Inject] public RaceBetMeterView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject] public ShowBetMeterSignal showBetMeterSignal { get; set; }
		[Inject] public OnUpdateBetMeterSignal onUpdateBetMeterSignal { get; set; }
		[Inject] public MetaRaceAssetReferences raceAssets { get; set; }
		[Inject] public MetaRaceModel metaRaceModel { get; set; }
		[Inject] public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject] public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }
		[Inject] private VBAudioController vbAudioController { get; set; }

		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.race.RaceBetMeterMediator";

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			view.HideBetBetMeter();
			showBetMeterSignal.AddListener(ShowBetMeter);
			onUpdateBetMeterSignal.AddListener(UpdateBetMeter);
			onLoadNewLevelSignal.AddListener(OnLoadNewLevel);
			onTLCCompleteSignal.AddListener(OnTlcComplete);
		}

		private void OnLoadNewLevel()
		{
			view.ResetBetMeter();
		}

		void OnTlcComplete()
		{
			view.HideBetBetMeter();
		}

		void ShowBetMeter()
		{
			view.ShowBetMeter();
			var characterImage = raceAssets.GetMetaNPCSpriteById(metaRaceModel.selectedCharId);
			// Position -1 makes the view show the "SELECTED" header and hide the position, coin
			// and amount fields, so the coin value passed here is not displayed.
			int selectedCharPos = -1;
			int coins = metaRaceModel.GetWinAmountForPosition(selectedCharPos);
			view.SetBetMeter(characterImage, selectedCharPos, coins);
		}

		void UpdateBetMeter(int id, bool canShowAward)
		{
			// Updates for any other character are ignored, so only the selected character moves
			// the meter.
			if (metaRaceModel.selectedCharId == id)
			{
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitToUpdateBetMeter(canShowAward));
			}
		}

		private IEnumerator WaitToUpdateBetMeter(bool canShowAward)
		{
			// Fixed 1.25 pause before the meter changes. The model is read after the pause, so the
			// position and amount reflect its state at that moment.
			yield return new WaitForSeconds(1.25f);
			var characterImage = raceAssets.GetMetaNPCSpriteById(metaRaceModel.selectedCharId);
			int charPos = metaRaceModel.GetWinPositionForCharId(metaRaceModel.selectedCharId);
			int coins = metaRaceModel.GetWinAmountForPosition(charPos);
			view.SetBetMeter(characterImage, charPos, coins);
			// The win sound plays only when the caller allows an award. The award text then also
			// needs a POSITION token award in the model.
			if (canShowAward)
			{
				vbAudioController.PlaySound("SFX_Bet_Won");
				if (metaRaceModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.POSITION))
				{
					GameObject coinAward = raceAssets.GetPrefabByName("PfTokenAward");
					// The award text floats from this mediator's transform, not from the meter
					// panel.
					view.ShowAwardText(coinAward, metaRaceModel.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.POSITION).ToString(), transform);
				}
			}
		}

		public override void Cleanup()
		{
			try
			{
				onTLCCompleteSignal.RemoveListener(OnTlcComplete);
				onLoadNewLevelSignal.RemoveListener(OnLoadNewLevel);
				showBetMeterSignal.RemoveListener(ShowBetMeter);
				onUpdateBetMeterSignal.RemoveListener(UpdateBetMeter);
				// Clean up the coroutine manager
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(new LogException("[RaceBetMeterMediator]: Cleanup: Error", ex));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
