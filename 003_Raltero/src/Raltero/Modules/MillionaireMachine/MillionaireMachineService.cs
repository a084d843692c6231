/*
 * Runs a medallion-drop reward machine. InitMillionaireMachine loads the jackpot configuration,
 * follows jackpot status signals and keeps last-winner details in the machine model. A drop spends
 * one medallion and adds one step to the machine progression. It then picks a result slot through
 * the WinomaticPlayback, claims the progressive jackpot when that slot comes up, plays the drop
 * and raises ResultHit when the ball lands. ClaimReward then pays out using _reward and
 * _jackpotWon, which the drop sets. SetWinomaticPlayback must be called before any drop, and
 * medallions can also be bought through the store.
 */
using Frame.AssetLoading;
using Frame.Balance;
using Frame.FeatureConfig;
using Frame.Inventory;
using Frame.Logger;
using Frame.Progressions;
using Frame.Purchases;
using Frame.Rewards;
using Frame.ScreenManagement;
using Gruelbox.EncryptionPlayerPrefs;
using Raltero.Modules.Analytics;
using Raltero.Modules.FX;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Rewards;
using Raltero.Services.ProgressiveJackpot;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace Raltero.Modules.MillionaireMachine
{
	public class MillionaireMachineService: Feature, IMillionaireMachineService
	{
		public event Action<long, float>	ResultHit;
		public event Action<int>			SetWinningSlotRequested;
		public event Action					TurnOffRewardTriggersRequested;
		public event Action					LastJackpotWinnerUpdated;

		/// <summary>
		/// The feature config must be active and the machine progression must exist;
		/// MachineIsUnlocked and JackpotIsEnabled both build on this.
		/// </summary>
		public bool IsActive => base.IsActive && _progressionModel.GetProgression(_mmProgression) != null;

		/// <summary>
		/// Slot indices into the machine config's reward list. Slot 5 is the jackpot, and slot 4
		/// stands in for it while the jackpot is disabled.
		/// </summary>
		public const int LowestRewardIndex = 3;
		public const int HighestRewardIndex = 4;
		public const int JackpotRewardIndex = 5;
		
		public long NumberOfTriesLeft 
		{
			// Read from the balance model, so UserCanDrop is false at a balance of zero or below.
			get { return _balanceModel.GetBalance("medallion"); }
		}

		public bool UserCanDrop { get { return NumberOfTriesLeft > 0; } }

		public string JackpotName { get; private set; }

		public long JackpotValue
		{
			get
			{
				if(JackpotIsEnabled)
					return _jackpotService.GetJackpotValue(JackpotName, _mmJackpotTier);
				else
					return 0;
			}
		}

		/// <summary>
		/// Example: at machine level 1 this is false and JackpotValue returns 0; from level 2 on it
		/// follows IsActive.
		/// </summary>
		public bool JackpotIsEnabled => IsActive && _machineModel.MachineLevel >= JackpotAvailableLevel;

		public string MachineSku { get; private set; }

		public bool MachineIsInInventory
		{
			get { return IsActive && _inventoryService.Inventory.Contains(MachineSku) ; }
		}

		public bool MachineIsUnlocked
		{
			get
			{
				return IsActive && _user.IsMachineUnlocked(MachineSku) && _progressionModel.GetProgression(_mmProgression) != null;
			}
		}
	
		//Balance token
		private const string BalanceUpdateSource = "millionaireMachine";
	
		private readonly string							_mmProgression;
		private readonly string							_mmJackpotTier;
		private readonly string							_medallionSku;
		private IMillionaireMachineModel				_machineModel;
		private readonly IBalanceService					_balanceService;
		private readonly IBalanceModel						_balanceModel;
		private readonly IPopupService					_popupService;
		private readonly IProgressionsModel				_progressionModel;
		private readonly IProgressionsService				_progressionService;
		private readonly IPurchaseService					_purchaseService;
		private readonly IStoreService						_storeService;
		private readonly IInventoryService					_inventoryService;
		private readonly IScreenManager					_screenManager;
		private readonly IScreenModel					_screenModel;
		private readonly IVFXService						_fxService;
		private readonly IProgressiveJackpotService		_jackpotService;
		private readonly SignalBus						_signalBus;
		private readonly IGrandUser						_user;

		private IStoreProduct							_medallionProduct;
		private WinomaticPlayback						_playback;
		/// <summary>
		/// Jackpot status subscription; it is disposed at the start of each InitMillionaireMachine
		/// so repeated calls don't stack subscriptions.
		/// </summary>
		private IDisposable								_onJackpotUpdate;
		/// <summary>
		/// Payout of the current drop, set before playback starts and read by the ResultHit event
		/// and ClaimReward.
		/// </summary>
		private long									_reward;
		private bool									_jackpotWon;
		private IAssetLoadingService					_assetLoadingService;

		public MillionaireMachineService(string featureConfigKey, string progressionName, string jackpotName, string jackpotTier, 
			string medallionSku, string machineSku, IMillionaireMachineModel machineModel, 
			IBalanceService balanceService, IBalanceModel balanceModel, IProgressionsModel progressionModel, IProgressionsService progressionService, 
			IPurchaseService purchaseService, IStoreService storeService, IInventoryService inventoryService, IScreenManager screenManager, 
			IScreenModel screenModel, IVFXService fxService, IPopupService popupService, IProgressiveJackpotService jackpotService,
			IAssetLoadingService assetLoadingService, SignalBus signalBus, IGrandUser user)
		{
			_mmJackpotTier = jackpotTier;
			IsActiveKey = featureConfigKey;
			JackpotName = jackpotName;
			_mmProgression = progressionName;
			_medallionSku = medallionSku;
			MachineSku = machineSku;
			_machineModel = machineModel;
			_screenManager = screenManager;
			_screenModel = screenModel;
			_fxService = fxService;
			_popupService = popupService;
			_balanceService = balanceService;
			_balanceModel = balanceModel;
			_progressionService = progressionService;
			_progressionModel = progressionModel;
			_purchaseService = purchaseService;
			_storeService = storeService;
			_inventoryService = inventoryService;
			_jackpotService = jackpotService;
			_signalBus = signalBus;
			_user = user;
			_assetLoadingService = assetLoadingService;
			// Subscribed for the lifetime of the service; no unsubscribe appears here.
			_progressionModel.ProgressionLevelUp += OnProgressionLevelUp;
		}

		/// <summary>
		/// Handles only this machine's progression. It marks JustLeveledUp so the next drop uses
		/// the previous config, then totals balance rewards by type. Example: 100 tokens plus 2
		/// medallions fires LevelUpRewardSignal with 100 and 2, while rewards of neither type fire
		/// only LevelUpSignal.
		/// </summary>
		private void OnProgressionLevelUp(string progressionId, List<RewardModel> rewards)
		{
			if(progressionId == _mmProgression)
			{
				_machineModel.JustLeveledUp = true;
				long tokens = 0;
				long medallions = 0;
				foreach(var reward in rewards)
				{
					if (reward.Product is GrandBalanceRewardProduct balanceReward)
					{
						if (balanceReward.BalanceType == "token")
						{
							tokens += balanceReward.BalanceAmount;
						}
						else if (balanceReward.BalanceType == "medallion") 
						{
							medallions += balanceReward.BalanceAmount;
						}
					}
				}
				_signalBus?.Fire(new LevelUpSignal() { ProgressionID = progressionId });
				if(tokens != 0 || medallions != 0)
					_signalBus.Fire(new LevelUpRewardSignal() { ProgressionID = progressionId, TokensGained = tokens, MedallionsGained = medallions });
			}
		}
		
		/// <summary>
		/// Invokes the callback, together with MMConfigSignal, after the status fetch when the
		/// jackpot service is active and the jackpot available; otherwise it invokes them from the
		/// check at the end.
		/// </summary>
		public void InitMillionaireMachine(Action callback)
		{
			_onJackpotUpdate?.Dispose();
			_jackpotService.GetJackpotConfiguration(JackpotName, new Action<ProgressiveJackpotConfigModel>(result =>
			{
				if (_jackpotService.IsServiceDown)
				{
					ClearJackpotInfo();
				}
				else
				{
					if (_jackpotService.IsActive && result.JackpotAvailable)
					{
						// Only status signals for this jackpot name and tier reach
						// HandleUpdatedJackpotEvent.
						_onJackpotUpdate = _signalBus.GetStream<ProgressiveJackpotStatusSignal>()
							.Where(s => s.GameID == JackpotName && s.Tier == _mmJackpotTier)
							.Subscribe(HandleUpdatedJackpotEvent);
						
						_jackpotService.GetJackpotStatus(JackpotName, new Action<ProgressiveJackpotStatusModel>(status =>
						{
							if (status?.TierStatus != null && status.TierStatus.Count > 0)
							{
								var tier = status.TierStatus.Find(t => t.Tier == this._mmJackpotTier);
								if (tier != null)
								{
									var lastWinner = tier.LastWinner;
									// Missing winner fields fall back to an empty name, an amount
									// of 0 and the current UTC time.
									UpdateLastJackpotWinner(lastWinner?.Name ?? string.Empty, lastWinner?.Amount ?? 0, lastWinner?.Date ?? DateTime.UtcNow);
								}
							}

							ReportMMConfigured();
							callback?.Invoke();
						}));
					}
					else
					{
						ClearJackpotInfo();
					}
				}  

				// Caches the medallion product early with no error handler; PurchaseMedallion
				// fetches it again if it is still null.
				if (_medallionProduct == null)
				{
					_storeService.GetProductBySkuAsync(_medallionSku, new Action<IStoreProduct>(purchasableProduct =>
					{
						_medallionProduct = purchasableProduct;
					}), null);	
				}
				
				// Mirrors the condition above, so the callback runs here only when the status
				// branch was not taken.
				if (!_jackpotService.IsActive || !result.JackpotAvailable)
				{
					ReportMMConfigured();
					callback?.Invoke();
				}
			}));
		}

		public void SetWinomaticPlayback(WinomaticPlayback playback)
		{
			_playback = playback;
		}

		private void ClearJackpotInfo()
		{
			UpdateLastJackpotWinner(string.Empty, 0, DateTime.UtcNow);
		}

		private void HandleUpdatedJackpotEvent(ProgressiveJackpotStatusSignal signal)
		{
			// Signals with no winner name are ignored, so the model keeps the previous winner.
			if (!String.IsNullOrEmpty(signal.LastWinnerName))
			{
				UpdateLastJackpotWinner(signal.LastWinnerName, signal.LastWinnerAmount, signal.LastWinnerDate);
			}
		}

		private void UpdateLastJackpotWinner(string name, long value, DateTime date)
		{
			_machineModel.LastJackpotWinner = name;
			_machineModel.LastJackpotReward = value;
			_machineModel.LastJackpotWinTime = date;
			LastJackpotWinnerUpdated?.Invoke();
		}

		/// <summary>
		/// Takes one medallion first; a resulting balance of 0 or more proceeds. If the progression
		/// contribution fails, the medallion is added back after the error popup is dismissed and
		/// errorCallback runs. A negative result shows the popup with errorCallback directly. On
		/// success the callback gets the chosen slot index.
		/// </summary>
		public void AttemptDropBall(Action<int> callback, Action errorCallback)
		{
			// We need to retrieve balance then update 
			_balanceService.UpdateBalanceAsync("medallion", -1, new Action<long>((balance) =>
				{
					// We try to drop a ball
					if(balance >= 0)
					{
						_signalBus.Fire(new MMDropRequestedSignal());
						_progressionService.ContributeProgression(_mmProgression, 1, 
							()=> StartDropAndGetJackpot(callback),
							()=> ShowErrorPopup("Oops", "We couldn't validate your medallion drop. Please, try again later.", 
								()=> 
							{
								// Add back the medallion that we tried to use because we got an error
								_balanceService.UpdateBalanceAsync("medallion", 1, null, null, true, "", false);
								errorCallback?.Invoke();
							}));
					}
					else    // Edge case if the success is not successful even if user has correct balance
					{
						ShowErrorPopup("Oops", "We couldn't validate your medallion drop. Please, try again later.", errorCallback);
					}
				}
				), null, false, BalanceUpdateSource, false );
		}

		private void StartDropAndGetJackpot(Action<int> callback)
		{
			// Right after a level-up the previous level's chances and rewards are used for the
			// drop.
			var machineConfig = _machineModel.JustLeveledUp ? _machineModel.PreviousMachineConfig : _machineModel.CurrentMachineConfig;
			_playback.SetChances(machineConfig.Chances);
			int predictedResultIndex = _playback.PredictResult();
			if (predictedResultIndex == JackpotRewardIndex)
			{
				if (JackpotIsEnabled)
				{
					// On a claim failure, rigging is cleared and the slot is predicted again until
					// it is not the jackpot, and the reward comes from the config. On success the
					// reward is the claimed amount.
					_jackpotService.ClaimMMJackpot(JackpotName, _mmJackpotTier, _playback.rigged != -1, amount =>
					{
						this._reward = amount;
						this._jackpotWon = true;
						this.Proceed(predictedResultIndex, callback);
					}, ()=>
					{
						do
						{
							_playback.rigged = -1;
							predictedResultIndex = _playback.PredictResult();
						} while (predictedResultIndex == JackpotRewardIndex);
					
						this._reward = machineConfig.Rewards[predictedResultIndex];
						this._jackpotWon = true;
						this.Proceed(predictedResultIndex, callback);
					});
				}
				else
				{
					// Example: a jackpot prediction at machine level 1 becomes slot 4, paying
					// Rewards[4].
					predictedResultIndex = HighestRewardIndex;
					this._reward = machineConfig.Rewards[predictedResultIndex];
					this._jackpotWon = false;
					this.Proceed(predictedResultIndex, callback);
				}
			}
			else
			{
				this._reward = machineConfig.Rewards[predictedResultIndex];
				this._jackpotWon = false;
				this.Proceed(predictedResultIndex, callback);
			}
		}

		/// <summary>
		/// Pins the playback to the chosen slot so the ball lands there, and listens for the hit.
		/// The caller learns the slot at once, before the ball lands.
		/// </summary>
		private void Proceed(int predictedResultIndex, Action<int> callback)
		{
			_playback.rigged = predictedResultIndex;
			_playback.Play ();
			_playback.onResultIndexHit += OnResultIndexHit;
			callback?.Invoke (predictedResultIndex);
		}
		

		/// <summary>
		/// Unsubscribing limits each drop to one hit. Rigging resets to -1 so the next prediction
		/// is not pinned, and ResultHit then carries the reward and the hit time.
		/// </summary>
		private void OnResultIndexHit (int resultIndex, float time)
		{
			RalteroLog.LeaveBreadcrumbTrail ();
			_playback.onResultIndexHit -= OnResultIndexHit;

			ReportRewardReached ();

			_playback.rigged = -1;
			if (this.ResultHit != null)
				this.ResultHit (_reward, time);
		}

		public void ClaimReward(Vector2 ballViewportPosition)
		{
			_fxService.RequestViewportRelativeVFX (ballViewportPosition, VFXType.Tokens);
			// A normal reward is added through the balance service; after a jackpot the balance is
			// reloaded instead of adding _reward locally.
			if (!_jackpotWon)
				_balanceService.UpdateBalanceAsync(_reward, null, null, false, BalanceUpdateSource, false);
			else
				_balanceService.LoadBalanceAsync(null, null);
		}

		public void ClaimLevelUpReward(Action onSuccess)
		{
			AddHostMedallions(1, false, onSuccess);
		}

		/// <summary>
		/// Spawns medallions 5 units apart, centred on x = 0 and 50 units in front of the render
		/// camera, with rising collect delays. Example: 3 medallions start at x = -5 and, when the
		/// loads finish in request order, sit at -5, 0 and 5 with delays 1, 2 and 3.
		/// </summary>
		public void AddHostMedallions(long medallionsAmount, bool updateBalance, Action onSuccess)
		{
			
			float x = -2.5f * (medallionsAmount - 1);
			int delay = 1;
			for (int i = 0; i < medallionsAmount; ++i)
			{
				_assetLoadingService.InstantiatePrefab(_machineModel.MedallionPrefabName, obj =>
				{
					obj.transform.position = new Vector3(x, 0f, _screenModel.RenderCamera.transform.position.z + 50f);
					var medallion = obj.GetComponent<PickableMedallion>();
					medallion.SetAutollectCollectParameters(delay, updateBalance, (_)=>onSuccess?.Invoke(), onSuccess);
					medallion.balanceAdjustValue = 1;
					x += 5;
					delay++;
				});
			}
		}
		
		/// <summary>
		/// Shows the spinner, then buys with the cached product or fetches it first; a failed fetch
		/// shows the error popup with the callback.
		/// </summary>
		public void PurchaseMedallion(Action callback)
		{
			RalteroLog.LeaveBreadcrumbTrail();
			_screenManager.ShowSpinner();
			if (_medallionProduct != null)
			{
				ActuallyPurchaseMedallion(callback);
			}
			else
			{
				_storeService.GetProductBySkuAsync(_medallionSku, new Action<IStoreProduct>(purchasableProduct =>
				{
					_medallionProduct = purchasableProduct;
					ActuallyPurchaseMedallion(callback);
				}), new Action<string>((error =>
				{
					ShowErrorPopup("Oops", "There was a problem with your purchase. Please, try again later.", callback);
				})));
			}
		}

		private void ActuallyPurchaseMedallion(Action callback)
		{
			_signalBus.Fire(new MMPurchaseBeginSignal(new PurchaseBeginSignal()
			{
				Product = _medallionProduct
			}, "buy_button"));
			_purchaseService.PurchaseItem(_medallionProduct, (statusInfo =>
				{
					OnPurchaseStatusChanged(statusInfo, callback);
				}),
				false);
		}

		/// <summary>
		/// Each handled status hides the spinner and fires its own signal before reaching the
		/// callback; any other status does nothing here.
		/// </summary>
		private void OnPurchaseStatusChanged(PurchaseStatusInfo statusInfo, Action callback)
		{
			RalteroLog.LeaveBreadcrumbTrail(_medallionProduct.Sku + " " + statusInfo.PurchaseStatus.ToString());
			switch (statusInfo.PurchaseStatus)
			{
				case PurchaseStatus.Completed:
					_screenManager.HideSpinner();
					_signalBus.Fire(new MMPurchaseSuccessSignal(new PurchaseSuccessSignal() 
					{ 
						MedallionsGained = 1,
						TransactionId = statusInfo.NativeStoreTransactionID
					}));
					OnPurchaseSuccess(callback);
					break;
				case PurchaseStatus.Cancelled:
					_screenManager.HideSpinner();
					_signalBus.Fire(new MMPurchaseCancelledSignal());
					callback?.Invoke();
					break;
				case PurchaseStatus.Error:
					_screenManager.HideSpinner();
					_signalBus.Fire(new MMPurchaseFailSignal(new PurchaseFailSignal()
					{
						ErrorDescription = statusInfo.Message
					}));
					ShowErrorPopup("Oops", "There was a problem with your purchase. Please, try again later.", callback);
					break;
			}
		}
		

		private void OnPurchaseSuccess(Action callback)
		{
			RalteroLog.LeaveBreadcrumbTrail();
			// The extra action reloads the medallion balance so NumberOfTriesLeft reflects the
			// purchase.
			this._popupService.ShowMessageDialog("Thank you!", "Your purchase is ready! Enjoy your medallion!", "OK", callback,
				() =>
				{
					_balanceService.LoadBalanceAsync("medallion", null, null);
				}, false, true);
		}
		
		private void ShowErrorPopup(string title, string message, Action callback)
		{
			RalteroLog.LeaveBreadcrumbTrail();
			_popupService.ShowMessageDialog(title, message, "OK", callback, null, false, false);
		}
		
		private void ReportMMConfigured()
		{
			_signalBus.Fire(new MMConfigSignal());
		}

		private void ReportRewardReached()
		{
			_signalBus.Fire(new MMCollectedSignal(_reward));
		}

		/// <summary>
		/// Forwards the request to listeners of SetWinningSlotRequested; nothing else happens here.
		/// </summary>
		public void SetWinningSlot(int slot)
		{
			SetWinningSlotRequested?.Invoke(slot);
		}

		public void TurnOffRewardTriggers()
		{
			TurnOffRewardTriggersRequested?.Invoke();
		}

		public void EndJackpotCelebration()
		{
			// Signals that the celebration for this machine's jackpot name and tier has ended.
			_signalBus.Fire(new ProgressiveJackpotCelebrationSignal(JackpotName, _mmJackpotTier, ProgressiveJackpotCelebrationSignal.CelebrationAction.EndCelebration));
		}

		/// <summary>
		/// Machine level from which JackpotIsEnabled can be true.
		/// </summary>
		public const int JackpotAvailableLevel = 2;
	}
}
