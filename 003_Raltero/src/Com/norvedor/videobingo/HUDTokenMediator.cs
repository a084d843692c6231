/*
 * Drives the token balance HUD when the new toolbar is inactive. When the new toolbar is active,
 * the HUD is hidden and nothing is subscribed. Otherwise the HUD shows the player's current
 * balance, redraws on either token-balance signal, and shows or hides its panel as screens change.
 * Cleanup checks the same config flag, so listeners are removed only when they were added.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class HUDTokenMediator : VBSceneMediator
	{
		private HUDTokenView _view;

		[Inject]
		public HUDTokenView view
		{
			get { return _view; }
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
		public ConfigModel configModel { get; set; }

		[Inject]
		public OnShowMainGame onShowMainGame { get; set; }

		[Inject]
		public OnShowWagerScreen onShowWagerScreen { get; set; }

		[Inject]
		public OnShowMetaGame onShowMetaGame { get; set; }

		[Inject]
		public OnTokenBalanceChanged onTokenBalanceChanged { get; set; }

		[Inject]
		public RalteroTokenBalanceChangedSignal ralteroTokenBalanceChangedSignal { get; set; }

		[Inject]
		public ShowPuzzleProgression showPuzzleProgression { get; set; }

		[Inject]
		public ShowGameOverDialog showGameOverDialog { get; set; }

		[Inject]
		public OutOfBallsSignal OutOfBallsSignal { get; set; }

		public override void OnInit()
		{
			base.OnInit();

			// Hides the whole HUD object when the new toolbar replaces it.
			view.gameObject.SetActive(!configModel.IsNewToolbarActive);

			if (!configModel.IsNewToolbarActive)
			{
				view.InitView();

				// Shows the stored balance at once, instead of waiting for the first
				// balance-change signal.
				view.UpdateTokenBalanceText(playerModel.tokenBalance);
				OutOfBallsSignal.AddListener(OnOutOfBalls);
				onShowMainGame.AddListener(OnShowMainGame);
				onShowWagerScreen.AddListener(OnShowWagerScreen);
				onShowMetaGame.AddListener(OnShowMetaGame);
				onTokenBalanceChanged.AddListener(OnTokenBalanceChanged);
				ralteroTokenBalanceChangedSignal.AddListener(OnTokenBalanceChanged);
				showGameOverDialog.AddListener(OnGameOverDialogShown);
				showPuzzleProgression.AddListener(OnShowPuzzleProgression);
			}
		}

		public override void Cleanup()
		{
			try
			{
				// Mirrors the check in OnInit, so removal matches registration for the same flag
				// value.
				if (!configModel.IsNewToolbarActive)
				{
					OutOfBallsSignal.RemoveListener(OnOutOfBalls);
					onShowMainGame.RemoveListener(OnShowMainGame);
					onShowWagerScreen.RemoveListener(OnShowWagerScreen);
					onShowMetaGame.RemoveListener(OnShowMetaGame);
					onTokenBalanceChanged.RemoveListener(OnTokenBalanceChanged);
					ralteroTokenBalanceChangedSignal.RemoveListener(OnTokenBalanceChanged);
					showGameOverDialog.RemoveListener(OnGameOverDialogShown);
					showPuzzleProgression.RemoveListener(OnShowPuzzleProgression);
				}
				base.Cleanup();
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[HUDTokenMediator]: Cleanup: Error", e));
			}
		}

		private void OnShowMainGame()
		{
			// The main game hides the panel on phones and shows it on other device types.
			if (configModel.isPhone)
			{
				view.ShowTokenBalancePanel(false);
			}
			else
			{
				view.ShowTokenBalancePanel(true);
			}
		}

		private void OnShowWagerScreen()
		{
			view.ShowTokenBalancePanel(true);
		}

		private void OnShowMetaGame()
		{
			view.ShowTokenBalancePanel(false);
		}

		private void OnShowPuzzleProgression()
		{
			view.ShowTokenBalancePanel(false);
		}


		/// <summary>
		/// Handler for the signal that carries previous, current and delta balances. Only the
		/// current balance is displayed.
		/// </summary>
		private void OnTokenBalanceChanged(long prevBalance, long currBalance, long deltaBalance)
		{
			view.UpdateTokenBalanceText(currBalance);
		}

		/// <summary>
		/// Overload for the single-value signal. Both overloads redraw the same text.
		/// </summary>
		private void OnTokenBalanceChanged(long currBalance)
		{
			view.UpdateTokenBalanceText(currBalance);
		}

		void OnGameOverDialogShown(GameOverDataVO gameOverVO)
		{
			view.ShowTokenBalancePanel(true);
		}

		void OnOutOfBalls()
		{
			// Running out of balls hides the panel everywhere except on phones.
			if (!configModel.isPhone)
			{
				view.ShowTokenBalancePanel(false);
			}
		}
	}
}
