/*
 * Drives the race meta screen through one result cycle. A ProcessResult call, triggered by
 * processResultSignal, does one of three things: it shows the collection-complete panel, hands a
 * changed level to LoadRaceLevel, or refreshes the current level by broadcasting the new-level,
 * bet-meter and coin-spawn signals. A drink-animation signal then starts NPC movement for each
 * track and counts the moving NPCs in view.npcCount. Each movement-complete signal lowers that
 * count, and at zero the mediator either opens the level reward dialog or updates the token
 * balance and unlocks the buttons. Closing that dialog dispatches raceLevelCompletionSignal.
 */
using Zenject;
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceGameMediator : VBSceneMediator
	{
		private RaceGameView _view;
		private bool loadNewLevel = false;
		/// <summary>
		/// Level handled by the last LoadRaceLevel call; starting at -1 sends the first
		/// ProcessResult through LoadRaceLevel.
		/// </summary>
		private int currentLevelID = -1;

		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.race.RaceGameMediator";

		[Inject]
		public RaceGameView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject]
		public MetaRaceAssetReferences raceAssets { get; set; }

		[Inject]
		public ProcessResultSignal processResultSignal { get; set; }
		[Inject]
		public ShowCharacterSelectionSignal showCharacterSelectionSignal { get; set; }
		[Inject]
		public UpdateCollectiblesCountersSignal updateCollectiblesCountersSignal { get; set; }
		[Inject]
		public StartCharDrinkAnimSignal startCharDrinkAnimSignal { get; set; }
		[Inject]
		public StartNPCMovementSignal startNPCMovementSignal { get; set; }
		[Inject]
		public NPCMovementCompleteSignal npcMovementCompleteSignal { get; set; }

		[Inject]
		public MetaRaceModel metaRaceModel { get; set; }
		[Inject]
		public PlayerModel playerModel { get; set; }
		[Inject]
		public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject]
		public MetaRaceObjRefs metaRaceObjRefs { get; set; }
		[Inject]
		public RaceLevelCompletionSignal raceLevelCompletionSignal { get; set; }
		[Inject]
		public ShowBetMeterSignal showBetMeterSignal { get; set; }
		[Inject]
		public OnUpdateBetMeterSignal onUpdateBetMeterSignal { get; set; }
		[Inject]
		public RaceRewardPanelClosedSignal rewardPanelClosed { get; set; }
		[Inject]
		public ShowDialogSignal showDialogSignal { get; set; }
		[Inject]
		public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }
		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }
		[Inject]
		public MapMovementSignal mapMovemntSignal { get; set; }
		[Inject]
		public RaceCoinSpawnSignal coinSpawnSignal { get; set; }
		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs { get; set; }
		[Inject]
		public VBAudioController vbAudioController { get; set; }

		/// <summary>
		/// Registers the three signal handlers that Cleanup removes; for a user new to the metagame
		/// the back-to-bingo and help buttons start disabled.
		/// </summary>
		public override void OnInit ()
		{
			base.OnInit ();

			//Initialize View
			view.InitView ();

			raceAssets.Init ();

			processResultSignal.AddListener (ProcessResult);
			startCharDrinkAnimSignal.AddListener (StartNPCDrinkAnim);
			npcMovementCompleteSignal.AddListener (OnNpcMovementComplete);

			if (playerModel.IsUserNewToMetagame)
			{
				ShowBackToBingo (false);	
			}
		}

		public void ProcessResult()
		{
			// The load screen covers the track while the result is applied; every branch below
			// hides it again except the LOCKED case in LoadRaceLevel, which leaves it up behind
			// character selection.
			view.levelLoadScreenObject.SetActive (true);

			// Buttons stay locked until a branch below decides whether the player may leave.
			ShowBackToBingo (false);

			if (!metaRaceModel.IsMetaGameComplete) {

				// Example: currentLevelID -1 and CurrentLevel 1 sets currentLevelID to 1 and loads
				// the level; a later call with CurrentLevel still 1 skips this and takes the
				// refresh path.
				if (currentLevelID != 0 && currentLevelID != metaRaceModel.CurrentLevel) {
					currentLevelID = metaRaceModel.CurrentLevel;
					LoadRaceLevel ();
					// Returning skips the refresh path, because LoadRaceLevel performs the same
					// setup and also updates the bet meter and moves the map.
					return;
				}

				onLoadNewLevelSignal.Dispatch ();
				StartCoroutine (RebuildLayout ());
				view.levelLoadScreenObject.SetActive (false);

				SpawnCoin ();

				showBetMeterSignal.Dispatch ();

				// With a collectible to award, the counters update after a 2.5 s wait and the
				// buttons stay locked; otherwise the hint shows and the buttons unlock at once.
				if (metaRaceModel.HasCollectible ()) {
					
					StartCoroutine (UpdateCollectiblesCounters ());
					ShowBackToBingo (false);

				} else {
				
					metaRaceObjRefs.GetHintObj ().SetActive (true);
					ShowBackToBingo (true);
				}

			} else {
				metaRaceObjRefs.GetTLCCompletePanel ().SetActive (true);
				ShowBackToBingo (true);
				view.levelLoadScreenObject.SetActive (false);
				onTLCCompleteSignal.Dispatch ();
				vbAudioController.PlaySound ("MUSIC_Collection_Completion_Fanfare", false);
			}
		}

		/// <summary>
		/// A LOCKED level needs a character choice first, so only the selection popup is shown.
		/// Otherwise the level is set up, and onLoadNewLevelSignal goes before mapMovemntSignal so
		/// RaceMapView has its cell counts and scroll ratios before it scrolls.
		/// </summary>
		private void LoadRaceLevel()
		{
			//Show the character selection popup.
			if (metaRaceModel.GetLevelStatusById(metaRaceModel.CurrentLevel) == "LOCKED") {

				ShowCharacterSelection ();

			} else {

				view.levelLoadScreenObject.SetActive (false);
				onLoadNewLevelSignal.Dispatch ();
				StartCoroutine (RebuildLayout ());

				showBetMeterSignal.Dispatch ();

				UpdateBetMeter ();

				mapMovemntSignal.Dispatch ();

				SpawnCoin ();

				if (metaRaceModel.HasCollectible ()) {

					StartCoroutine (UpdateCollectiblesCounters ());
					ShowBackToBingo (false);

				} else {

					metaRaceObjRefs.GetHintObj ().SetActive (true);
					ShowBackToBingo (true);
				}
					
			}
		}

		/// <summary>
		/// Both buttons always change together; true lets the player leave the race screen.
		/// </summary>
		private void ShowBackToBingo(bool isInteractive)
		{
			metaGameObjectRefs.GetBackToBingoBtn ().interactable = isInteractive;
			metaGameObjectRefs.GetMetagameHelpBtn ().interactable = isInteractive;
		}

		/// <summary>
		/// A TOKEN award in the result places the coin at its previous position, otherwise at its
		/// next position.
		/// </summary>
		private void SpawnCoin()
		{
			CoinInfo coinInfo = metaRaceModel.coinInfo;
			if (metaRaceModel.HasTokenAwardOfType (E_META_TOKEN_AWARD_TYPE.TOKEN)) {
				coinSpawnSignal.Dispatch (coinInfo.prevPosition.row, coinInfo.prevPosition.col);
			} else {
				coinSpawnSignal.Dispatch (coinInfo.nextPosition.row, coinInfo.nextPosition.col);
			}
		}

		/// <summary>
		/// Waiting for end of frame makes the forced rebuild of the content RectTransform run after
		/// this frame's UI changes, including those made by onLoadNewLevelSignal listeners.
		/// </summary>
		private IEnumerator RebuildLayout()
		{
			yield return new WaitForEndOfFrame ();
			LayoutRebuilder.ForceRebuildLayoutImmediate (view.content.transform as RectTransform);
		}

		/// <summary>
		/// Reports each character whose track starts at the last column, already at the finish, so
		/// the podium shows it with audio off. Character ids are row index plus one. Example:
		/// trackCol 20 and character 2 with fromPositionIndex 20 dispatches (2, false).
		/// </summary>
		public void UpdateBetMeter()
		{
			int trackCol = metaRaceModel.currentLevelInfo.trackCol;

			for (int rowItr = 0; rowItr < metaRaceModel.currentLevelInfo.trackRow; rowItr++) {

				if (metaRaceModel.GetTrackDataForCharId (rowItr + 1).fromPositionIndex == trackCol) {

					onUpdateBetMeterSignal.Dispatch (rowItr + 1, false);
				}

			}
		}

		public void ShowCharacterSelection()
		{
			showCharacterSelectionSignal.Dispatch ();
		}

		public IEnumerator UpdateCollectiblesCounters()
		{
			yield return new WaitForSeconds (2.5f);
			updateCollectiblesCountersSignal.Dispatch ();
		}

		public void StartNPCDrinkAnim()
		{
			StartNPCMovement ();
		}

		/// <summary>
		/// Dispatches movement for each track whose to index exceeds its from index and counts each
		/// one in view.npcCount, which OnNpcMovementComplete counts down. Only the first track
		/// whose advance equals the largest advance gets sound. Example: advances 3, 5, 5 give
		/// maxTile 5, track 2 plays sound, track 3 does not, and npcCount is 3. Tracks with no
		/// advance are neither dispatched nor counted.
		/// </summary>
		public void StartNPCMovement()
		{
			view.npcCount = 0;
			int maxTile = GetMaxTile ();
			bool playSound = true;
			for (int trackId = 0; trackId < metaRaceModel.trackInfoMap.Count; trackId++) {
				
				TrackInfo trackInfo = metaRaceModel.GetTrackDataForCharId (trackId + 1);

				//track applies to this level
				if (trackInfo.toPositionIndex - trackInfo.fromPositionIndex > 0) {
					
					if (trackInfo.toPositionIndex - trackInfo.fromPositionIndex == maxTile) {
						view.npcCount++;
						startNPCMovementSignal.Dispatch (trackId + 1, playSound);
						playSound = false;
					} else {
						view.npcCount++;
						startNPCMovementSignal.Dispatch (trackId + 1, false);
					}

				}
			}
		}

		/// <summary>
		/// Largest to-minus-from advance over all tracks, or 0 when none advance.
		/// </summary>
		private int GetMaxTile()
		{
			int value = 0;
			for (int trackId = 0; trackId < metaRaceModel.trackInfoMap.Count; trackId++) {

				TrackInfo trackInfo = metaRaceModel.GetTrackDataForId (trackId + 1);

				if (trackInfo.toPositionIndex - trackInfo.fromPositionIndex > 0) {

					if (trackInfo.toPositionIndex - trackInfo.fromPositionIndex > value) {
						value = trackInfo.toPositionIndex - trackInfo.fromPositionIndex;

					}
				}
			}
			return value;
		}


		/// <summary>
		/// Acts only when the last moving NPC reports in; a LEVEL_COMPLETE award opens the reward
		/// dialog after 1 s.
		/// </summary>
		public void OnNpcMovementComplete()
		{
			view.npcCount--;
			if (view.npcCount == 0) {

					if (metaRaceModel.HasTokenAwardOfType (E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE)) {
						LeanTween.delayedCall (1.0f, () => {
							HandleLevelRewardPanel ();
						});
					} else {
						if (metaRaceModel.resultVO.totalPayout != 0) {
							setTokenBalanceSignal.Dispatch (metaRaceModel.resultVO.GetTokenBalance (), false);
						}

						metaRaceObjRefs.GetHintObj ().SetActive (true);


						metaGameObjectRefs.GetBackToBingoBtn ().interactable = true;
						metaGameObjectRefs.GetMetagameHelpBtn ().interactable = true;
					}
			}
		}

		/// <summary>
		/// Listens to rewardPanelClosed only while the dialog is open. OnLevelRewardPanelClosed
		/// unsubscribes, and Cleanup also removes the listener if the screen goes away first.
		/// </summary>
		private void HandleLevelRewardPanel()
		{
			MetaRaceRewardVO vo = new MetaRaceRewardVO(metaRaceModel.resultVO.GetCurrentLevel(),
				metaRaceModel.AwardPayouts [E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE]);
			showDialogSignal.Dispatch (vo, view.rewardDialog);
			rewardPanelClosed.AddListener (OnLevelRewardPanelClosed);

			if (metaRaceModel.resultVO.totalPayout != 0) {
				setTokenBalanceSignal.Dispatch (metaRaceModel.resultVO.GetTokenBalance (), false);
			}
		}

		private void OnLevelRewardPanelClosed ()
		{
			// Covers the track again before the completion signal goes out with true and the
			// selected character.
			view.levelLoadScreenObject.SetActive(true);

			rewardPanelClosed.RemoveListener (OnLevelRewardPanelClosed);
			raceLevelCompletionSignal.Dispatch(true,metaRaceModel.selectedCharId);
		}

		/// <summary>
		/// Listener removal is wrapped so that a failure is logged and base.Cleanup still runs.
		/// </summary>
		public override void Cleanup ()
		{
			try {
				rewardPanelClosed.RemoveListener (OnLevelRewardPanelClosed);
				processResultSignal.RemoveListener (ProcessResult);
				startCharDrinkAnimSignal.RemoveListener (StartNPCDrinkAnim);
				npcMovementCompleteSignal.RemoveListener (OnNpcMovementComplete);

			} catch (Exception e) {
				VBLog.LogHandledException (new LogException (
					$"[RaceGameView]: Cleanup: Error", e));
			}
			base.Cleanup ();
		}
	}
}
