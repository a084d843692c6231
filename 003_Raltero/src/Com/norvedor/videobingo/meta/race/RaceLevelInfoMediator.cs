/*
 * Keeps the level header and podium in step with the race. The header is hidden on init, shown and
 * refilled on each new level with the podium cleared, and hidden when the collection is complete.
 * Podium slots fill from bet meter updates as characters finish.
 */
using Zenject;
using System;
using UnityEngine;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceLevelInfoMediator : VBSceneMediator
	{
		private RaceLevelInfoView _view;

		[Inject]
		public RaceLevelInfoView view { get { return _view; } set { _view = value; base.view = _view; } }

		[Inject]
		public MetaRaceModel metaRaceModel { get; set; }
		[Inject]
		public MetaRaceAssetReferences raceAssets { get; set; }

		[Inject]
		public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject]
		public OnUpdateBetMeterSignal updateBetMeterSignal { get; set; }
		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

		[Inject]
		private VBAudioController vbAudioController { get; set; }

		public override void OnInit ()
		{
			base.OnInit ();

			//Initialize View
			view.InitView ();
			// Starts hidden until the first onLoadNewLevelSignal.
			view.ShowLevelInfo (false);

			view.ResetRaceWinners ();

			onLoadNewLevelSignal.AddListener (OnLoadNewLevel);
			updateBetMeterSignal.AddListener (ShowRaceWinners);
			onTLCCompleteSignal.AddListener (OnTlcComplete);
		}

		public void OnLoadNewLevel()
		{
			view.ResetRaceWinners ();
			view.ShowLevelInfo (true);
			LoadLevelInfo ();
		}

		public void OnTlcComplete()
		{
			view.ShowLevelInfo (false);
		}

		private void LoadLevelInfo()
		{
			//Current level name
			int levelId = metaRaceModel.CurrentLevel;
			// Example: level 3 gives "Level 3".
			string levelName = string.Format ("Level {0}", levelId);
			//Current Token Award
			int tokenAward = metaRaceModel.currentLevelInfo.levelAward;

			view.SetLevelInfo (levelName, tokenAward);
		}

		/// <summary>
		/// GetWinPositionForCharId returning -1 means no place, so nothing is shown. Places are
		/// 1-based and slots are 0-based, so 1st place goes to raceWinners[0]. UpdateBetMeter
		/// passes false, so finishers already present at level load appear silently.
		/// </summary>
		public void ShowRaceWinners(int id,bool canPlayAudio)
		{
			int positionWon = metaRaceModel.GetWinPositionForCharId (id);
			if (positionWon != -1) {
				if (canPlayAudio) {
					vbAudioController.PlaySound ("SFX_Podium_Update", false);
				}
				view.DispalyRaceWinners (positionWon - 1, raceAssets.GetMetaNPCSpriteById (id));
			}
		}

		public override void Cleanup ()
		{
			try {
				onTLCCompleteSignal.RemoveListener (OnTlcComplete);
				onLoadNewLevelSignal.RemoveListener (OnLoadNewLevel);
				updateBetMeterSignal.RemoveListener (ShowRaceWinners);
			} catch (Exception e) {
				VBLog.LogHandledException (new LogException (
					$"[RaceLevelInfoMediator]: Cleanup: Error", e));
			}
			base.Cleanup ();
		}
	}
}
