/*
 * Connects the transition view's requests and the game-wide signals to screen changes between the
 * wager screen, the main game and the meta game, and sends an analytics event as each screen is
 * shown. Show requests from the view are forwarded as signals, but the meta game is reached only
 * by asking the screen loader to load it. Returning from the meta game reloads the main game and
 * waits once for its prefab. It then picks the next screen from the game-over data kept on the
 * view, or from the game model. OnInit must run before any of this, and Cleanup detaches what
 * OnInit attached.
 */
using System;
using com.norvedor.common;
using com.norvedor.pixie;
using com.norvedor.pixie.common;
using com.norvedor.pixie.gameconfig;
using com.norvedor.pixie.meta_game;
using com.norvedor.pixie.sweep_manager;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo {
	public class ScreenTransitionMediator : VBSceneMediator {
		[Inject] private IContainerManager containerManager;
		private ScreenTransition _view;

		// injected
		[Inject] public ScreenTransition view {
			get { return _view; }
			// Also hands the instance to the base mediator so both refer to the same view.
			set {
				_view = value;
				base.view = _view;
			}
		}

		[Inject] public GameModel gameModel { get; set; }
		[Inject] public OnShowWagerScreen onShowWagerScreen { get; set; }
		[Inject] public OnShowMainGame onShowMainGame { get; set; }
		[Inject] public OnShowMetaGame onShowMetaGame { get; set; }

		[Inject] public ShowWagerScreen showWagerScreen { get; set; }
		[Inject] public ShowMainGame showMainGame { get; set; }
		[Inject] public LeaveMetagame leaveMetaGame { get; set; }
		[Inject] public ShowPuzzleProgression showPuzzleProgression { get; set; }

		[Inject] public VbSendAnalytics VbSendAnalytics { get; set; }

		[Inject] public HideLoadingScreenSignal hideLoadingScreen { get; set; }
		[Inject] public OnClickPlayBingo onClickPlayBingo { get; set; }
		[Inject] public OnBackToBingo onBackToBingo { get; set; }

		[Inject] public UpdateCollectibleCount updateCollectibleCount { get; set; }
		[Inject] public CollectionsModel collectionModel { get; set; }

		[Inject] public LoadScreenSignal loadScreenSignal { get; set; }
		[Inject] public MainGamePrefabLoadedSignal mainGamePrefabLoadedSignal { get; set; }
		[Inject] public MetaGamePrefabLoadedSignal metaGamePrefabLoadedSignal { get; set; }
		[Inject] public ToggleLoadingScreenSignal toggleLoadingScreen { get; set; }
		[Inject] public OnMainGameActiveSignal onMainGameActiveSignal { get; set; }
		[Inject] public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

		public override void OnInit() {
			base.OnInit();

			// Every handler attached here must be removed again in Cleanup, or it would keep
			// calling into this mediator afterwards.
			hideLoadingScreen.AddListener(OnHideLoadScreen);
			onMainGameActiveSignal.AddListener(OnMainGameActive);

			view.ShowWagerScreenSignal.AddListener(ShowWagerScreen);
			view.ShowMainGameSignal.AddListener(ShowMainGame);
			view.ShowMetaGameSignal.AddListener(ShowMetaGame);
			view.ShowPuzzleProgressionSignal.AddListener(ShowPuzzleProgression);
			view.OnShowWagerScreenSignal.AddListener(OnShowWagerScreen);
			view.OnShowMainGameSignal.AddListener(OnShowMainGame);
			view.OnShowMetaGameSignal.AddListener(OnShowMetaGame);

			view.autoOpenMetagame.AddListener(AutoOpenMetagame);
			view.backToBingoSignal.AddListener(OnBackToBingo);
			onBackToBingo.AddListener(OnBackToBingo);

			// The view is initialised only after its signals have listeners, so anything it
			// dispatches during InitView already reaches this mediator.
			view.InitView();
		}

		public override void Cleanup() {
			// An exception while detaching is logged, but it also skips the remaining removals and
			// base.Cleanup.
			try {
				view.ShowWagerScreenSignal.RemoveListener(ShowWagerScreen);
				view.ShowMainGameSignal.RemoveListener(ShowMainGame);
				view.ShowMetaGameSignal.RemoveListener(ShowMetaGame);
				view.ShowPuzzleProgressionSignal.RemoveListener(ShowPuzzleProgression);
				view.backToBingoSignal.RemoveListener(OnBackToBingo);
				view.autoOpenMetagame.RemoveListener(AutoOpenMetagame);

				view.OnShowWagerScreenSignal.RemoveListener(OnShowWagerScreen);
				view.OnShowMainGameSignal.RemoveListener(OnShowMainGame);
				view.OnShowMetaGameSignal.RemoveListener(OnShowMetaGame);
				onBackToBingo.RemoveListener(OnBackToBingo);
				metaGamePrefabLoadedSignal.RemoveAllListeners();

				onMainGameActiveSignal.RemoveListener(OnMainGameActive);
				hideLoadingScreen.RemoveListener(OnHideLoadScreen);

				base.Cleanup();
			} catch (Exception e) {
				VBLog.LogHandledException(new LogException("[ScreenTransitionMediator]: Cleanup: Error", e));
			}
		}

		/// <summary>
		/// Only the wager state reacts when the loading screen is hidden; other states leave the
		/// view unchanged.
		/// </summary>
		private void OnHideLoadScreen() {
			ENUM_GAME_STATE state = gameModel.gameState;
			switch (state) {
				case ENUM_GAME_STATE.WAGER_SCREEN:
					view.ShowWagerScreen();
					break;
			}
		}

		#region Auto-Open 'Meta Game'

		private void AutoOpenMetagame(GameOverDataVO vo) {
			// Kept on the view so that the later return from the meta game can read whether to
			// continue a round or go to the wager screen.
			view.gameOverDataVO = vo;
			ShowMetaGame();
		}

		#endregion //Auto-Open 'Meta Game'

		#region BackToBingo from MetaGame

		private void OnBackToBingo() {
			// For reload of main game.
			gameModel.gameLoadState = GameLoadState.GameSavedReload;

			// The main game is loaded through the screen loader, and the handler is attached once
			// so it runs for this load only.
			loadScreenSignal.Dispatch(ENUM_SCREEN_TYPE.MAIN_GAME);
			mainGamePrefabLoadedSignal.AddOnce(OnMainGameLoadFromBackToBingo);

			VbAnalyticsVO data = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMetagame, false, Utility.TimeStamp(), false);
			VbSendAnalytics.Dispatch(data);
		}

		private void OnMainGameLoadFromBackToBingo(GameObject mainGameGo) {
			// Game-over data from an auto-opened meta game takes precedence over the game model:
			// isContinue starts the next round, otherwise the wager screen opens.
			if (view.gameOverDataVO != null) {
				if (view.gameOverDataVO.isContinue) {
					onClickPlayBingo.Dispatch();
					// Called directly because the load state was set to GameSavedReload just
					// before, so this hides the loading screen.
					OnMainGameActive();
				}
				else {
					ShowWagerScreen();
				}

				// Cleared so that a later return without a new game over falls back to the game
				// model.
				view.gameOverDataVO = null;
			}
			else {
				if (gameModel.isGameInProgress) {
					ShowMainGame();
				}
				else {
					ShowWagerScreen();
				}
			}

			// Every branch ends here: the meta game is left, the collectible counter is refreshed
			// from the collections model and the button event is logged.
			leaveMetaGame.Dispatch();
			updateCollectibleCount.Dispatch(collectionModel.GetCollectiblesCount(), collectionModel.maxRequired);
			VbAnalyticsVO data = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BtnBackToBingo);
			VbSendAnalytics.Dispatch(data);
		}

		#endregion //BackToBingo from MetaGame

		#region Events

		private void OnShowWagerScreen() {
			onShowWagerScreen.Dispatch();
			
			// The wager and meta screens hide the loading screen as soon as they show; the main
			// game does so only through OnMainGameActive.
			toggleLoadingScreen.Dispatch(false);


			VbAnalyticsVO data = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenWager, true, Utility.TimeStamp());

			VbSendAnalytics.Dispatch(data);
		}

		private void OnShowMainGame() {
			onShowMainGame.Dispatch();
			VbAnalyticsVO data = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMainGame, true, Utility.TimeStamp());
			
			VbSendAnalytics.Dispatch(data);
		}
		private void OnMainGameActive() {
			// Only a reload after returning from the meta game hides the loading screen here;
			// other load states leave it as it is.
			if (gameModel.gameLoadState == GameLoadState.GameSavedReload) {
				toggleLoadingScreen.Dispatch(false);
			}
		}


		private void OnShowMetaGame() {
			onShowMetaGame.Dispatch();
			
			toggleLoadingScreen.Dispatch(false);

			// Analytics
			VbAnalyticsVO data = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMetagame, true, Utility.TimeStamp(), false);
			VbSendAnalytics.Dispatch(data);
		}

		#endregion

		#region Dispatch

		private void ShowWagerScreen() {
			showWagerScreen.Dispatch();
		}

		private void ShowMainGame() {
			VBLog.LeaveBreadcrumb("STM :  ShowMainGame() ... DISPATCH [showMainGame]");
			showMainGame.Dispatch();
		}

		private void ShowMetaGame() {
			// Unlike the other show requests, the meta game is not shown directly; it appears once
			// the screen loader has built its prefab.
			loadScreenSignal.Dispatch(ENUM_SCREEN_TYPE.META_GAME);
		}

		private void ShowPuzzleProgression() {
			showPuzzleProgression.Dispatch();
		}

		#endregion

		private void SendCTWOAnalyticEvent() {
			var analyticMap = new System.Collections.Generic.Dictionary<string, object>();

			analyticMap.Add("game_name", "video_bingo");
			analyticMap.Add("coins_balance", containerManager.GetTokenBalance());
			analyticMap.Add("raltero_credits_balance", containerManager.GetCreditBalance());

			VbAnalyticDataVO data = new VbAnalyticDataVO("BINGO", "ENTER", "");
			foreach (var kp in analyticMap)
				data.AddEventData(kp.Key, kp.Value);

			vbAnalyticsSignal.Dispatch(data);
		}
	}
}
