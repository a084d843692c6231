/*
 * Runs the end-of-round dialog. On load it fills in the payouts; for a winner it flies coins from
 * the dialog to the token counter, then shows the free-round-complete popup and the continue
 * button and updates the balance. Continue sends a click analytic and waits on the share dialogue
 * when that toggle is on. It then closes the dialog and moves either to the metagame or to the
 * wager screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using LTRichText;
using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{
	public class GameOverOnMenuDialogMediator : DialogSceneViewMediator
	{
		private GameOverOnMenuDialogView _view;

		[Inject]
		public GameOverOnMenuDialogView view
		{
			set
			{
				_view = value;
				base.view = _view;
			}
			get
			{
				return _view;
			}
		}

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs { set; get; }

		[Inject]
		public ConfigModel configModel { get; set; }

		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
		public UpdateTokenBalanceSignal updateTokenBalanceSignal { get; set; }

		[Inject]
		public ProgressionModel progressionModel { set; get; }

		[Inject]
		public VbSendAnalytics VbSendAnalytics { set; get; }

		[Inject]
		public INodeProgressionModel nodeProgressionModel { set; get; }

		[Inject]
		public IMetaGameModel metaGameModel { set; get; }

		[Inject]
		public GameModel gameModel { set; get; }
		
		[Inject]
		private IContainerManager containerManager { set; get; }
		
		[Inject]
		private DialogManager dialogManager { get; set; }

		[Inject]
		private ResetDefaultBetAmount resetDefaultBetAmount { set; get; }

		/// <summary>
		/// Set in OnLoad from the dialog's CoinBalance and read again when the coin animation
		/// starts and when it ends.
		/// </summary>
		private long winnings;
		private HUDTokenView tokenView;

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();

			view.payoutsView.Init();
			view.freeRoundCompleteView.Init();
			view.isMetaGameActive = progressionModel.isMetaGameActive;
			
			view._BtnContinue.onClick.AddListener(OnClickContinue);
			// Kept for PlayFlyCoinAnim, which counts up this view's balance text and, without the
			// new toolbar, flies the coins toward its marker.
			tokenView = commonGameObjectRefs.GetHUDTokenView(ConfigModel.DeviceType);
		}
		
		public override void Cleanup()
		{
			view._BtnContinue.onClick.RemoveListener(OnClickContinue);
			
			base.Cleanup();
		}

		/// <summary>
		/// Starts from the new-to-metagame flag or the node model's own check, then vetoes an
		/// inactive metagame, a first-time user or a finished metagame. It also clears
		/// IsFirstTimeUser, so a first-time user gets false on this call and is treated normally on
		/// later calls.
		/// </summary>
		private bool CanAutoOpenMetaGame()
		{
			bool canAutoOpenMetaGame = playerModel.IsUserNewToMetagame || nodeProgressionModel.CanAutoOpenMetagame();
			if (!progressionModel.isMetaGameActive || playerModel.IsFirstTimeUser)
			{
				canAutoOpenMetaGame = false;
			}
			if(metaGameModel != null)
			{
				if(metaGameModel.isMetaGameComplete)
				{
					canAutoOpenMetaGame = false;
				}
			}
			if(playerModel.IsFirstTimeUser)
			{
				playerModel.IsFirstTimeUser = false;
			}
			return canAutoOpenMetaGame;
		}

		private void OnClickContinue()
		{
			containerManager.SendAnalyticSignal(
				new ButtonClickAnalyticSignal(
					containerManager.GetTokenBalance(), 
					containerManager.GetCreditBalance(),
					gameModel.tlcName,
					gameModel.metagameType,
					gameModel.VBSessionID,
					"continue",
					"ingame"));
			TryToShareAndContinue();
		}

		private void TryToShareAndContinue()
		{
			// Share runs only when the toggle is both shown and switched on; OnLoad shows it only
			// on WebGL with a positive coin balance.
			bool isShareActive = view.BtnShare.IsActive();
			if (isShareActive && view.BtnShare.isOn)
			{
				StartCoroutine(containerManager.WaitOnDialogue(WaitDialogueType.SHARE, DoneShare));
			}
			else
			{
				DoneShare();
			}
		}

		private void DoneShare()
		{
			ContinueWithGame();
		}

		private void ContinueWithGame()
		{
			commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
			dialogManager.RemoveCurrent();
			VbAnalyticsVO signal = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMainGame, new object[] { false, Utility.TimeStamp() });
			VbSendAnalytics.Dispatch(signal);

			// A second call to CanAutoOpenMetaGame could return a different result for a
			// first-time user, because the first call clears that flag.
			if(CanAutoOpenMetaGame())
			{
				containerManager.SendAnalyticSignal(new ScreenAnalyticSignal(
					containerManager.GetTokenBalance(), 
					containerManager.GetCreditBalance(),
					gameModel.tlcName,
					gameModel.metagameType,
					gameModel.VBSessionID,
					"metagame_lobby",
					"continue"));
				commonGameObjectRefs.GetScreenTransition().DoAutoOpenMetagame(new GameOverDataVO(configModel.isPhone, false, 1f, 3));
			}
			else
			{
				containerManager.SendAnalyticSignal(new ScreenAnalyticSignal(
					containerManager.GetTokenBalance(), 
					containerManager.GetCreditBalance(),
					gameModel.tlcName,
					gameModel.metagameType,
					gameModel.VBSessionID,
					"wager_screen",
					"continue"));
				commonGameObjectRefs.GetScreenTransition().ShowWagerScreen();
			}
		}

		protected override void OnLoad()
		{
			base.OnLoad();
			// Payouts are shown for every result. Only winners get the coin animation, while a
			// loss goes straight to the free-round check.
			view.payoutsView.UpdatePayoutResult(view.dialogVO.BingoPayouts);
			if (view.dialogVO.IsWinner)
			{
				winnings = view.dialogVO.CoinBalance;
				if (configModel.IsNewToolbarActive)
				{
					Vector2 normalizedPos = new Vector2(0.12f, 0.97f);
					RectTransform gameCanvasRect = commonGameObjectRefs.GetRoot().GetComponent<RectTransform>();
					// Converts the normalized point into coordinates relative to the canvas
					// center. On a 1920 by 1080 canvas, x is 0.12 × 1920 − 960 = −729.6 and y is
					// 0.97 × 1080 − 540 = 507.6.
					Vector2 canvasPos = new Vector2(normalizedPos.x * gameCanvasRect.sizeDelta.x - (gameCanvasRect.sizeDelta.x * 0.5f), normalizedPos.y * gameCanvasRect.sizeDelta.y - (gameCanvasRect.sizeDelta.y * 0.5f));
					// TransformPoint scales, rotates and translates, so the result includes the
					// parent's position.
					Vector2 screenPos = view.transform.parent.TransformPoint(canvasPos);
					PlayFlyCoinAnim(view.coinAnimStartMarker.transform, screenPos);
				}
				else
				{
					// Without the new toolbar, the coins fly to the HUD token view's marker
					// instead.
					PlayFlyCoinAnim(view.coinAnimStartMarker.transform,tokenView._CoinFlyToMarker.position);
				}
				
			}
			else
			{
				ShowFreeGameCompletePopup();
			}
		}

		private void PlayFlyCoinAnim(Transform startMarker, Vector2 endPosition)
		{
			// Counts from the current balance up to balance plus winnings, for example from 1000
			// to 1250 for 250 winnings. Both values are cast to ulong for the animator.
			long targetCount = playerModel.tokenBalance + winnings;

			CoinAnimCallback flyCoinCallback = OnCoinFlyAnimComplete;
			CoinAnimator.CoinCountRunnerWithFlyAnim((ulong)playerModel.tokenBalance, (ulong)targetCount, tokenView._TxtTokenBalance,view.coinObj, startMarker, endPosition, flyCoinCallback, 1f, 0.25f);
		}

		/// <summary>
		/// The continue button appears only after the animation, and the balance update carries the
		/// same winnings that were animated.
		/// </summary>
		private void OnCoinFlyAnimComplete()
		{
			ShowFreeGameCompletePopup();
			view.ShowContinueButton(true);
			updateTokenBalanceSignal.Dispatch(winnings, true);
		}
		
			
		private void ShowFreeGameCompletePopup()
		{
			// For a free-round session, shows the completion popup, switches free rounds off and
			// resets the bet to its default; other sessions skip all of this.
			if(playerModel.IsFreeRoundSession())
			{
				view.freeRoundCompleteView.ShowFreeRoundPopup();
				playerModel.IsFreeRoundEnabled = false;
				resetDefaultBetAmount.Dispatch();
			}
		}
	}
}
