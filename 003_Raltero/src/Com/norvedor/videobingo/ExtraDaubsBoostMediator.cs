/*
 * Connects the extra-daubs boost view to game signals, purchases and the server. When balls run
 * out, a free-round session with a pending free extra daub shows the panel with FTUE buttons.
 * Otherwise the panel shows only for returning players with no free daub pending. Selecting the
 * boost pauses the game and locks main-game interaction. A free daub goes straight to a
 * guaranteed-daub network call, while a paid one needs a successful purchase first. The result
 * then drives updateGuaranteedDaub, the view animation, applyGuaranteedDaub and, after the
 * matching valid daub, completion and resume.
 */
using System;
using System.Collections;
using com.norvedor.videobingo.requests;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class ExtraDaubsBoostMediator : VBSceneMediator
	{
		private ExtraDaubsBoostView _view;

		[Inject]
		public ExtraDaubsBoostView view
		{
			get
			{
				return _view;
			}

			set
			{
				_view = value;
				// Copies the injected view into the base class's view member as well, so both
				// refer to the same instance.
				base.view = _view;
			}
		}

		[Inject]
		public FTUEDataModel ftueModel { get; set; }

		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
		public BoostsModel boostsModel { get; set; }

		[Inject]
		public OutOfBallsSignal outOfBallsSignal { get; set; }

		[Inject]
		public ExtraBallsPurchasedSignal extraBallsPurchasedSignal { get; set; }

		[Inject]
		private IContainerManager containerManager;

		[Inject]
		private IBingoBoostPurchaseService bingoBoostPurchaseService;

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public VbSendAnalytics vbSendAnalytics { get; set; }

		[Inject]
		public OnGuaranteedDaubBallsListUpdated onGuaranteedDaubBallsListUpdated { get; set; }

		[Inject]
		public UpdateGuaranteedDaub updateGuaranteedDaub { get; set; }

		[Inject]
		public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal { get; set; }

		[Inject]
		protected IVBNetworkService networkService;

		[Inject]
		public ExtraDaubsBoostCompleteSignal extraDaubsBoostCompleteSignal { get; set; }

		[Inject]
		public ApplyGuaranteedDaub applyGuaranteedDaub { get; set; }

		[Inject]
		public PauseGameSignal pauseGameSignal { get; set; }

		[Inject]
		public ResumeGameSignal resumeGameSignal { get; set; }

		[Inject]
		public ShowMainGameRocketPowerupFTUE ShowMainGameRocketPowerupFTUE { get; set; }

		[Inject]
		public ToggleInteraction toggleInteraction { get; set; }

		[Inject]
		public OnValidDaub OnValidDaub { get; set; }

		public bool IsCreditsEnabled { get; private set; }

		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.ExtraDaubsBoostMediator";

		public override void OnInit()
		{
			base.OnInit();

			// The flag is read once and copied into the view before InitView, because InitView's
			// ShowFTUEButtons call already depends on it.
			IsCreditsEnabled = containerManager.IsCreditsEnabled();
			view.IsCreditsEnabled = IsCreditsEnabled;

			view.InitView();
			view.onExtraDaubsBoostSelected.AddListener(OnExtraDaubsBoostSelected);
			// Buying extra balls hides this panel.
			extraBallsPurchasedSignal.AddListener(view.Hide);

			outOfBallsSignal.AddListener(OnOutOfBalls);
		}

		public override void Cleanup()
		{
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);

			view.onExtraDaubsBoostSelected.RemoveListener(OnExtraDaubsBoostSelected);
			extraBallsPurchasedSignal.RemoveListener(view.Hide);
			outOfBallsSignal.RemoveListener(OnOutOfBalls);
			// The OnValidDaub listener is added only after the view animation ends. Removing it
			// here also covers a cleanup that happens before the daub arrives.
			this.OnValidDaub.RemoveListener(ExtraDaubSwitchCard);

			base.Cleanup();
		}

		private void CheckRocketAvailability()
		{
			// Returning players with no pending free extra daub see the panel. Everyone else gets
			// Hide, which animates out only if the panel is active.
			if (!playerModel.IsFirstTimeUser && !playerModel.ShowFreeExtraDaubPU())
			{
				view.Show();
			}
			else
			{
				view.Hide();
			}
		}

		private void ShowRocketFTUE()
		{
			// In a free-round session the panel appears only when a free extra daub is due.
			// Outside one, the normal availability check applies.
			if (playerModel.IsFreeRoundSession())
			{
				if (playerModel.ShowFreeExtraDaubPU())
				{
					ShowMainGameRocketPowerupFTUE.Dispatch(ftueModel.GetExtraDaubPUData());
					ShowPowerupFTUE();
				}
			}
			else
			{
				CheckRocketAvailability();
			}
		}

		private void OnOutOfBalls()
		{
			ShowRocketFTUE();
		}

		private void ShowPowerupFTUE()
		{
			var vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.FtueMain, "complete");
			vbSendAnalytics.Dispatch(vo);
			view.ShowWithFTUE();
		}

		private void OnExtraDaubsBoostSelected()
		{
			// The pause and the interaction lock are undone on every failure or cancel path below.
			// On success, OnPowerUpDaubCellComplete and ResumeGame undo them.
			pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
			toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));

			// A free extra daub skips the purchase and goes straight to the server request.
			if (playerModel.ShowFreeExtraDaubPU())
			{
				GetGuaranteedDaubSpinData();
			}
			else
			{
				containerManager.SendAnalyticSignal(
					new ButtonClickAnalyticSignal(
						containerManager.GetTokenBalance(),
						containerManager.GetCreditBalance(),
						gameModel.tlcName,
						gameModel.metagameType,
						gameModel.VBSessionID,
						"doubledaub","ingame"));
				var vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupRocketClick);
				vbSendAnalytics.Dispatch(vo);
				containerManager.SendExtraDaubsBoostPurchaseBeginEvent(null, 0);

				// Results go to OnExtraDaubsBoostPurchaseResult. On an error, the failure is
				// reported and a dialog is shown; once it is dismissed, the button, interaction
				// and game are restored.
				bingoBoostPurchaseService.QueryForExtraDaubsPurchase(OnExtraDaubsBoostPurchaseResult, (error) =>
				{
					containerManager.SendExtraDaubsBoostPurchaseFailEvent(error);
					containerManager.ShowMessageDialog("Purchase error",
						"An error happened wile processing your purchase, please, try again later", "OK",
						() =>
						{
							VBLog.LeaveBreadcrumb("[ExtraDaubsBoostMediator]: OnExtraDaubsBoostSelected purchase failed");

							view.ToggleButtonInteractable(true);
							toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
							resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
						});
				});
			}
		}

		private void GetGuaranteedDaubSpinData()
		{
			var cardGroupSize = gameModel.betPerCard;
			// The guaranteed daub is requested for one card at the current bet per card.
			const int numCards = 1;
			var parameters = new VBSpinParameters(cardGroupSize, numCards);

			networkService.UseGuaranteedExtraDaub(parameters, OnExtraDaubBoostDataReceived);
		}

		private void OnExtraDaubsBoostPurchaseResult(bool result, PurchaseProductInfo productInfo)
		{
			if (result)
			{
				// The price is rounded to two decimals, so 1.999 becomes 2.00. A null productInfo
				// gives 0.
				gameModel.extraDaubAmount = productInfo != null ? (double)Math.Round(productInfo.Price, 2) : 0;
				VBLog.LeaveBreadcrumb("[ExtraDaubsBoostMediator]: OnExtraDaubsBoostPurchaseResult: true");
				containerManager.SendExtraDaubsBoostPurchaseSuccessEvent(
					productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
				GetGuaranteedDaubSpinData();

				var vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupRocket);
				vbSendAnalytics.Dispatch(vo);
			}
			else
			{
				// A cancelled purchase restores the button and interaction and resumes the game,
				// just as a failed one does.
				containerManager.SendExtraDaubsBoostPurchaseCancelEvent(
					productInfo.Id, Convert.ToSingle(productInfo.Price));
				VBLog.LeaveBreadcrumb("[ExtraDaubsBoostMediator]: OnExtraDaubsBoostPurchaseResult: false");

				view.ToggleButtonInteractable(true);
				toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
				resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
			}
		}

		private void OnExtraDaubBoostDataReceived(VBSpinResult spinResult)
		{
			try
			{
				if (spinResult != null)
				{
					VBLog.LeaveBreadcrumb(
						$"[ExtraDaubsBoostMediator]: OnExtraDaubBoostDataReceived: {JsonConvert.SerializeObject(spinResult)}");

					// The counter rises only when the server returned a result, for free and paid
					// daubs alike.
					boostsModel.numberOfExtraDaubsPurchased += 1;
					
					if (playerModel.ShowFreeExtraDaubPU())
					{
						// Using the free daub marks the rocket FTUE as used.
						playerModel.IsFTUERocketUsed = true;
					}
					
					var result = spinResult;
					// The listener is attached before dispatching, so an update raised during
					// updateGuaranteedDaub is still caught. The handler removes itself on its
					// first call.
					onGuaranteedDaubBallsListUpdated.AddListener(OnGuaranteedDaubBallsUpdated);
					updateGuaranteedDaub.Dispatch(result);
					extraDaubsBoostPurchasedSignal.Dispatch();
				}
				else
				{
					// A null result undoes the pause and lock set in OnExtraDaubsBoostSelected.
					VBLog.LeaveBreadcrumb("[ExtraDaubsBoostMediator]: OnExtraDaubBoostDataReceived: HasException");
					view.ToggleButtonInteractable(true);
					toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
					resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
				}
			}
			catch (Exception e)
			{
				// Exceptions are logged here and not rethrown.
				VBLog.LogHandledException(new LogException("[ExtraDaubsBoostMediator]: OnExtraDaubBoostDataReceived: Error", e));
			}
		}

		private void OnGuaranteedDaubBallsUpdated()
		{
			onGuaranteedDaubBallsListUpdated.RemoveListener(OnGuaranteedDaubBallsUpdated);
			// view.Play is a coroutine: it runs the main animation and particle burst, calls
			// OnExtraDaubsAnimationComplete, and then hides the view.
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.Play(OnExtraDaubsAnimationComplete));
		}

		internal void OnExtraDaubsAnimationComplete()
		{
			// Subscribing before applying the daub ensures the OnValidDaub it produces reaches
			// ExtraDaubSwitchCard.
			this.OnValidDaub.AddListener(ExtraDaubSwitchCard);
			applyGuaranteedDaub.Dispatch(ENUM_DAUB_TYPE.EXTRADAUBS_BOOST);
		}

		public void ExtraDaubSwitchCard(DaubVO vo)
		{
			// Only a daub of this boost's type continues the sequence. Any valid daub still
			// unsubscribes, so the handler runs once per apply.
			if (vo.daubType == ENUM_DAUB_TYPE.EXTRADAUBS_BOOST)
			{
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OnPowerUpDaubCellComplete());
			}

			this.OnValidDaub.RemoveListener(ExtraDaubSwitchCard);
		}

		private IEnumerator OnPowerUpDaubCellComplete()
		{
			// Fixed 1.7-second pause after the boost daub before completion is signalled.
			yield return new WaitForSeconds(1.7f);
			
			extraDaubsBoostCompleteSignal.Dispatch();
			toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));

			// Uses StartCoroutine directly instead of the named manager. ResumeGame waits one
			// frame, so the resume comes after the complete and interaction signals.
			StartCoroutine(ResumeGame());
		}

		private IEnumerator ResumeGame()
		{
			yield return null;
			resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
			view.Hide();
		}
	}
}
