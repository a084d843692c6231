/*
 * Runs the client side of a timed leaderboard competition. It polls a ranking backend, turns
 * ranked users and reward ranges into an IWinnersRushDataModel, and raises OnDataUpdate once
 * profile images are downloaded. Bet and winnings amounts become score contributions. Reward
 * results are fetched and claimed through a separate rewards client. An orientation-specific
 * widget is spawned once the player reaches the unlock level. A timer follows the round end so
 * results can be marked pending, and analytics signals all share one mutable _commonData instance.
 * Polling begins only through StartFetchInterval and stops when the user service reports logout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Networking;
using Frame.ScreenManagement;
using Frame.Progressions;
using Raltero.Modules.Analytics;
using Raltero.Modules.DeviceOrientation;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Messaging.LocalNotifications;
using Raltero.Modules.Rewards;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.rewards;
using Seam.SDK.rewards.Model;
using Seam.SDK.rewards.Path;
using Seam.SDK.rewards.Result;
using Seam.SDK.winnerrush;
using Seam.SDK.winnerrush.Model;
using Seam.SDK.winnerrush.Result;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.WinnersRush
{
	public class WinnersRushService : Feature, IWinnersRushService
	{
		/// <summary>
		/// Longest single wait StartTimer arms; rounds ending further away are re-checked in steps
		/// of this length.
		/// </summary>
		private const int RefreshTimeInDays = 30;

		private readonly string _notificationTitle;
		private readonly string _notificationMessage;

		/// <summary>
		/// Both backend clients are built in the constructor from the same environment credentials
		/// and options.
		/// </summary>
		private SeamWinnerrush _seamWinnerrushClientProxy;
		private SeamRewards _seamRewardsProxy;
		private IAuthenticationService _authenticationService;
		private IAssetLoadingService _assetsService;
		private IScreenManager _screenManager;
		private IOrientationService _orientationService;
		/// <summary>
		/// Non-null while polling runs; StartFetchInterval uses it as a guard and DisposeInterval
		/// resets it to null so polling can start again after logout.
		/// </summary>
		private IDisposable _interval;

		private IProgressionsModel _progressionsModel;
		private ProgressionsConfig _progressionsConfig;

		private IImageLoadingService _imageLoadingService;
		private ILocalNotificationService _localNotificationService;

		/// <summary>
		/// Server time from the last fetch, paired with _localUpdateTime (the local clock when it
		/// was stored) so CurrentTime can extrapolate between fetches.
		/// </summary>
		private DateTime _currentTime;
		private DateTime _endTime;
		private DateTime _localUpdateTime;

		private IDisposable _timer;
		/// <summary>
		/// Set when the round has ended and cleared once a results request completes; each data
		/// model built from a fetch copies the value current at that moment.
		/// </summary>
		private bool _resultsPending;
		
		private GameConfigurationHelper _gameConfigHelper;
		private IGrandUser _grandUser;
		private WinnersRushInstallerConfig _config;
		/// <summary>
		/// Number of results the player has been shown, compared against CurrentResults by
		/// AreTheLastResultsNew.
		/// </summary>
		private int _lastResultsCount = 0;

		private SignalBus _bus;

		/// <summary>
		/// One instance is attached to every analytics signal and mutated in place, so each signal
		/// carries the latest tier, rank, points and time left.
		/// </summary>
		private WinnersRushCommonData _commonData = new WinnersRushCommonData();

		public event Action<IWinnersRushDataModel> OnDataUpdate;

		public IWinnersRushDataModel LastFetchedData { get; private set; }
		public WinnersRushConfiguration WinnersRushConfiguration { get; private set; }
		public List<IResultDataModel> CurrentResults { get; } = new List<IResultDataModel>();

		public event Action OnResultsShown;
		public event Action OnPopupClosed;
		
		public bool IsFTUE { get; private set; }

		public DateTime CurrentTime
		{
			get
			{
				// Adds the local time elapsed since the setter ran; for example, a server time of
				// 12:00:00 stored at local 09:00:00 reads as 12:05:30 at local 09:05:30, whatever
				// the time-zone gap between the two clocks.
				return _currentTime.Add(DateTime.Now.Subtract(_localUpdateTime));
			} 
			set
			{
				_currentTime = value;
				_localUpdateTime = DateTime.Now;
			}
		}
		
		public DateTime EndTime
		{
			get => _endTime;
			set
			{
				// Reschedules the reminder only when the end date changes, so repeated polls
				// reporting the same end time do not resubmit it.
				if (!_endTime.Equals(value))
				{
					SubmitLocalNotification(value);
				}

				_endTime = value;
			}
		}

		/// <summary>
		/// True when results arrived after the last ResultsShown call, e.g. 3 held results against
		/// 2 seen.
		/// </summary>
		public bool AreTheLastResultsNew => CurrentResults.Count > _lastResultsCount;

		public string FirstWinnersRushId
		{
			// Persisted in PlayerPrefs so it survives restarts; SetString followed by Save writes
			// it out immediately.
			get => PlayerPrefs.GetString(_config.FirstWinnersRushIdKey);
			private set
			{
				PlayerPrefs.SetString(_config.FirstWinnersRushIdKey, value);
				PlayerPrefs.Save();
			}
		}
		
		public WinnersRushService(
			string featureConfigKey, 
			string notificationTitle,
			string notificationMessage,
			WinnersRushInstallerConfig installerConfig,
			IAssetLoadingService assetsService,
			IScreenManager screenManager,
			IOrientationService orientationService,
			IProgressionsModel progressionsModel,
			ProgressionsConfig progressionsConfig,
			IImageLoadingService imageLoadingService,
			IAuthenticationService authenticationService,
			SeamEnvironment environment,
			SeamOptions options,
			GameConfigurationHelper gameConfigHelper,
			IGrandUser grandUser,
			IUserService userService,
			ILocalNotificationService localNotificationService,
			SignalBus bus)
		{
			_seamWinnerrushClientProxy = SeamWinnerrushClient.Builder()
				.Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);

			_seamRewardsProxy = SeamRewardsClient.Builder()
				.Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);

			IsActiveKey = featureConfigKey;
			_notificationTitle = notificationTitle;
			_notificationMessage = notificationMessage;
			_authenticationService = authenticationService;
			_assetsService = assetsService;
			_screenManager = screenManager;
			_orientationService = orientationService;
			_progressionsModel = progressionsModel;
			_progressionsConfig = progressionsConfig;
			_imageLoadingService = imageLoadingService;
			_localNotificationService = localNotificationService;
			_gameConfigHelper = gameConfigHelper;
			_grandUser = grandUser;
			_config = installerConfig;
			_bus = bus;

			// Logout stops polling and detaches the orientation and progression handlers.
			userService.LogoutFinished += DisposeInterval;
		}

		public void StartFetchInterval()
		{
			// No-op when the feature is off or polling already runs, which also prevents
			// subscribing the orientation handler twice.
			if (!IsActive || _interval != null)
			{
				return;
			}

			// Configuration is fetched once per start; Update(0) fetches right away because
			// Observable.Interval only emits after the first full period.
			GetConfiguration();
			Update(0);

			_orientationService.ScreenOrientationChanged += CreateNewWidgetByOrientationUpdate;
			_interval = Observable.Interval(TimeSpan.FromMilliseconds(_config.UpdateRateInMs)).Subscribe(Update);
		}

		private void Update(long timespan)
		{
			// Ticks with an invalid session are skipped; the interval keeps running and fetching
			// resumes once the session is valid.
			if (!_authenticationService.CurrentSession.IsValid)
			{
				return;
			}
			
			_seamWinnerrushClientProxy.getRanks(_authenticationService.CurrentSession.SessionToken, (result) =>
			{
				result.ProcessResult(() =>
				{
					RalteroLog.LogDebug($"WinnersRushService::Update - Successfully updated ranked users");

					List<RankedUserDataModel> rankedUsers = new List<RankedUserDataModel>();
					List<RewardInfoDataModel> rewards = new List<RewardInfoDataModel>();
					WinnerRushV1RanksModel ranksModel = result.WinnerRushV1RanksModel;

					// Missing lists from the server leave empty lists rather than failing the
					// whole update.
					if (ranksModel.data != null)
					{
						foreach (WinnerRushV1UserRankModel userRank in ranksModel.data)
						{
							rankedUsers.Add(new RankedUserDataModel(
								userRank.position,
								userRank.score,
								userRank.userId,
								userRank.nickName,
								userRank.imageUrl));
						}
					}
					
					if (ranksModel.rewardDefinitions != null)
					{
						foreach (var rewardDefinition in ranksModel.rewardDefinitions)
						{
							rewards.Add(new RewardInfoDataModel(
								rewardDefinition.startPosition,
								rewardDefinition.endPosition,
								rewardDefinition.amount,
								rewardDefinition.amountMedallions));
						}
					}

					// Falls back to the user's stored tier when the response has none.
					string currentTier = ranksModel.tier ?? _grandUser.WinnerRushTier;

					// Both times must be stored before StartTimer, which works from EndTime minus
					// CurrentTime; setting EndTime may also schedule the reminder notification.
					CurrentTime = ranksModel.currentDate;
					EndTime = ranksModel.endDate;
					StartTimer();

					// Sorted by position ascending so display order does not depend on the order
					// the server returns.
					List<RankedUserDataModel> orderedRankedUsers = rankedUsers.OrderBy(user => user.Position).ToList();
					
					SetupLastFetchedData(ranksModel.bucket, currentTier, orderedRankedUsers, rewards, ranksModel.status);
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::Update - Update request failed. Check response - {result.SeamResponse.Json}");
					RalteroLog.LogHandledException(new WinnersRushUpdateException(result.SeamResponse.Json));
				}, true);
			});
		}

		public void ContributeGameBet(long betAmount)
		{
			if (!IsActive)
			{
				return;
			}
			
			// The machine config arrives asynchronously; bets and winnings differ only in which
			// multiplier key ContributePoints reads.
			_gameConfigHelper.GetCurrentMachineConfig(config =>
			{
				ContributePoints(config, betAmount, "betMultiplier");
			});
		}

		public void ContributeGameWinnings(long winnings)
		{
			if (!IsActive)
			{
				return;
			}

			_gameConfigHelper.GetCurrentMachineConfig(config =>
			{
				ContributePoints(config, winnings, "pointMultiplier");
			});
		}

		public void CreateNewWidget(ScreenOrientation screenOrientation, Action callback = null)
		{
			if (!IsActive)
			{
				callback?.Invoke();
				return;
			}

			// Below the unlock level no widget is made; the handler is removed before being added
			// so repeated calls do not stack it, and the callback still runs so callers are not
			// left waiting.
			if (_progressionsModel.GetProgression(_progressionsConfig.DefaultId).Level < _config.UnlockLevel)
			{
				_progressionsModel.ProgressionUpdated -= CreateNewWidgetByLevelUpdate;
				_progressionsModel.ProgressionUpdated += CreateNewWidgetByLevelUpdate;
				callback?.Invoke();
				return;
			}

			string widgetId = string.Empty;
		
			// Only the two landscape orientations map to widget ids; any other orientation falls
			// to the warning branch.
			switch (screenOrientation)
			{
				case ScreenOrientation.LandscapeRight:
					widgetId = _config.RightWidgetId;
					break;
			
				case ScreenOrientation.LandscapeLeft:
					widgetId = _config.LeftWidgetId;
					break;
			}

			if (!string.IsNullOrWhiteSpace(widgetId))
			{
				// The prefab is created with no parent, and the world camera is assigned before
				// the callback runs.
				_assetsService.InstantiatePrefab(widgetId, null, widget =>
				{
					_screenManager.AssignWorldCamera(widget);
					callback?.Invoke();
				});
			}
			else
			{
				Debug.LogWarning("Widget id empty");
				callback?.Invoke();
			}
		}

		public void TriggerPopupClosedEvent()
		{
			if (!IsActive)
			{
				return;
			}

			OnPopupClosed?.Invoke();
		}

		public void ResultsShown()
		{
			if (!IsActive)
			{
				return;
			}

			// Marks every currently held result as seen, so AreTheLastResultsNew stays false until
			// more results arrive.
			_lastResultsCount = CurrentResults.Count;

			OnResultsShown?.Invoke();
		}

		public void GetResults(Action<List<IResultDataModel>> callback, Action errorCallback)
		{
			if (!IsActive)
			{
				// When inactive the caller receives the emptied shared list straight away, without
				// any request.
				CurrentResults.Clear();
				callback?.Invoke(CurrentResults);
				return;
			}
			
			// Asks for up to 1000 assigned rewards starting at offset 0, with an origin header
			// naming the winnersrush source.
			var pathParams = new GetUserRewardsPathObject
			{
				status = "ASSIGNED",
				skip = "0",
				limit = "1000"
			};

			var headers = new Dictionary<string, string>
			{
				{ "origin", "seam-winnersrush" } 
			};

			_seamRewardsProxy.getUserRewards(pathParams, _authenticationService.CurrentSession.SessionToken, headers, (result) =>
			{
				result.ProcessResult(() =>
				{
					// The list is replaced only on success; a failed request leaves the previous
					// results in place.
					CurrentResults.Clear();

					foreach (var reward in result.RewardsV1UserRewardsModel)
					{
						// A reward is kept only if its product has both a balance type and an
						// amount and its metadata holds a position that parses as an int and an
						// earnedOn that parses as a date; e.g. a position of "3" gives rank 3,
						// while a non-numeric position drops the reward silently.
						if (!string.IsNullOrEmpty(reward.product.balanceType) && !string.IsNullOrEmpty(reward.product.balanceAmount) &&
						    reward.metadata.ContainsKey("position") && int.TryParse(reward.metadata["position"].ToString(), out int rank) &&
						    reward.metadata.ContainsKey("earnedOn") && DateTime.TryParse(reward.metadata["earnedOn"].ToString(), out DateTime date))
						{
							long chipReward = 0;
							int medallionReward = 0;

							// "token" fills the chip amount and "medallion" the medallion amount;
							// any other type is still added, with both amounts at 0.
							switch (reward.product.balanceType)
							{
								case "token":
									chipReward = Convert.ToInt64(reward.product.balanceAmount);
									break;
								case "medallion":
									medallionReward = Convert.ToInt32(reward.product.balanceAmount);
									break;
							}

							CurrentResults.Add(new ResultDataModel(
								reward.rewardId,
								reward.assignedId,
								date,
								rank,
								chipReward,
								medallionReward));
						}
					}

					// Pending is cleared on success and on failure alike.
					_resultsPending = false;
					callback?.Invoke(CurrentResults);
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::GetResults - Get results request failed. Check response - {result.SeamResponse.Json}");
					_resultsPending = false;
					errorCallback?.Invoke();
				}, true);
			});
		}

		public void CollectResult(string assignedId, Action callback, Action error)
		{
			if (!IsActive)
			{
				callback?.Invoke();
				return;
			}

			// Collection initializer: the single assignedId is added as the only entry of the
			// claim model.
			var model = new RewardsV1ClaimRewardsModel { assignedId };
			var headers = new Dictionary<string, string>
			{
				{ "origin", "seam-winnersrush" }
			};

			_seamRewardsProxy.claimRewards(model, _authenticationService.CurrentSession.SessionToken, headers, (result) =>
			{
				result.ProcessResult(() =>
				{
					// The claimed entry is looked up only to report its amounts in the signal; it
					// stays in CurrentResults until the next GetResults call.
					var collectedResult = CurrentResults.Find(x => x.AssignedId == assignedId);

					_bus.Fire(new WinnersRushRewardedSignal
					{
						TokensGained = collectedResult.ChipReward,
						MedallionsGained = collectedResult.MedallionReward,
						RewardDate = collectedResult.Date,
						CommonData = _commonData
					});

					// Lowers the seen count by one for each successful claim.
					_lastResultsCount--;
					callback?.Invoke();
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::CollectResult - Collect result failed. Check response - {result.SeamResponse.Json}");
					error?.Invoke();
				}, true);
			});
		}

		private void ContributePoints(GameMachineRewardProduct machineConfig, long amount, string multiplier)
		{
			// Nothing is sent without a machine config or below the unlock level.
			if (machineConfig == null || _progressionsModel.GetProgression(_progressionsConfig.DefaultId).Level < _config.UnlockLevel)
			{
				return;
			}

			decimal multiplierValue = GetPointsFactor(machineConfig, multiplier);
			// For example, a bet of 500 with factor 0.2 sends 100, and 7 with factor 0.5 truncates
			// to 3; a missing factor yields 0, which is still sent because only negative totals
			// are dropped.
			long totalValue = (long) ((decimal) amount * multiplierValue);

			if (totalValue >= 0)
			{
				Contribute(totalValue);
			}
		}

		/// <summary>
		/// Has no IsActive check of its own; the callback runs after both success and failure.
		/// </summary>
		public void Contribute(long value, Action callback = null)
		{
			var model = new WinnerRushV1UserScoreModel
			{
				userId = _authenticationService.CurrentSession.CurrentUser.Id,
				score = value
			};

			_seamWinnerrushClientProxy.addUserScore(model, _authenticationService.CurrentSession.SessionToken, (result) =>
			{
				result.ProcessResult(() =>
				{
					RalteroLog.LogDebug($"WinnersRushService::Contribute - Successfully score updated");
					callback?.Invoke();
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::Contribute - Request failed. Check response - {result.SeamResponse.Json}");
					RalteroLog.LogHandledException(new WinnersRushContributionException(result.SeamResponse.Json));
					callback?.Invoke();
				}, true);
			});
		}

		private void GetConfiguration()
		{
			_seamWinnerrushClientProxy.getWinnerRushClientConf(_authenticationService.CurrentSession.SessionToken, (result) =>
			{
				result.ProcessResult(() =>
				{
					RalteroLog.LogDebug($"WinnersRushService::GetConfiguration - Fetch config succeed");

					var clientConf = result.WinnerRushV1ClientConfModel;

					// Replaced only on success; otherwise the previous value, or null before any
					// success, remains.
					WinnersRushConfiguration = new WinnersRushConfiguration(
						clientConf.tierUpPositionLimit,
						clientConf.tierDownPositionLimit,
						clientConf.rewardDefinitions);
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::GetConfiguration - Request failed. Check response - {result.SeamResponse.Json}");
					RalteroLog.LogHandledException(new WinnersRushContributionException(result.SeamResponse.Json));
				}, true);
			});
		}

		public void StartSimulation()
		{
			WinnerRushV1UserScoreModel body = new WinnerRushV1UserScoreModel
			{
				userId = _authenticationService.CurrentSession.CurrentUser.Id
			};

			((SeamWinnerrushClient)_seamWinnerrushClientProxy).OperateAsMaster = true;
			// Master mode is switched on for this call and switched back off in the response
			// handler before the result is processed; no session token is passed here.
			_seamWinnerrushClientProxy.startSimulation(body, (result) =>
			{
				((SeamWinnerrushClient)_seamWinnerrushClientProxy).OperateAsMaster = false;
				result.ProcessResult(() =>
				{
					RalteroLog.LogDebug($"WinnersRushService::StartSimulation - Successfully simulation started");
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::StartSimulation - Request failed. Check response - {result.SeamResponse.Json}");
				}, true);
			});
		}

		public void StopSimulation()
		{
			var headers = new Dictionary<string, string>()
			{
			};
			
			((SeamWinnerrushClient)_seamWinnerrushClientProxy).OperateAsMaster = true;
			// Sent with an empty header set, using the same master-mode toggle as StartSimulation.
			_seamWinnerrushClientProxy.testExecutionHandler(headers, (result) =>
			{
				((SeamWinnerrushClient)_seamWinnerrushClientProxy).OperateAsMaster = false;
				
				result.ProcessResult(() =>
				{
					RalteroLog.LogDebug($"WinnersRushService::StopSimulation - Successfully simulation stopped");
				}, () =>
				{
					RalteroLog.LogError($"WinnersRushService::StopSimulation - Request failed. Check response - {result.SeamResponse.Json}");
				}, true);
			});
		}
		
		/// <summary>
		/// Compares the current trophy tier with the stored one and stores the current one. Returns the tier difference, or the plus difference when the tier is the same; returns 0 if nothing was stored yet
		/// </summary>
		public int GetTierChange()
		{
			// Worked values: stored tier 2 with plus 0, now tier 3, gives 1; stored tier 2 with
			// plus 0, now tier 2 with plus 1, gives 0 - 1 = -1.
			int tierChange = 0;

			if (LastFetchedData == null)
			{
				return tierChange;
			}

			int tier = (int)LastFetchedData.TrophyTier;
			int tierPlus = LastFetchedData.TrophyPlus ? 1 : 0;
			
			// Both keys must exist; otherwise both are written and 0 is returned. The current
			// values are stored on every call, so a second call with no change returns 0.
			if (PlayerPrefs.HasKey(_config.TierKey) && PlayerPrefs.HasKey(_config.TierPlusKey))
			{
				int oldTier = PlayerPrefs.GetInt(_config.TierKey);
				int oldTierPlus = PlayerPrefs.GetInt(_config.TierPlusKey);

				PlayerPrefs.SetInt(_config.TierKey, tier);
				PlayerPrefs.SetInt(_config.TierPlusKey, tierPlus);

				tierChange = tier - oldTier;

				if (tierChange == 0)
				{
					tierChange = oldTierPlus - tierPlus;
				}
			}
			else
			{
				PlayerPrefs.SetInt(_config.TierKey, tier);
				PlayerPrefs.SetInt(_config.TierPlusKey, tierPlus);
			}

			return tierChange;
		}


		public void SendDisplayedAnalyticSignal(string tab, long timeLeft)
		{
			// Each Send method stamps the caller's time left into the shared data before firing
			// its signal.
			_commonData.TimeLeft = timeLeft;
			
			_bus.Fire(new WinnersRushDisplayedSignal
			{
				Tab = tab,
				CommonData = _commonData
			});
		}

		public void SendScreenChangedSignal(long timeLeft)
		{
			_commonData.TimeLeft = timeLeft;
			
			_bus.Fire(new WinnersRushScreenChangedSignal
			{
				OutstandingPrizes = CurrentResults.Count,
				CommonData = _commonData
			});
		}

		public void SendScreenShownSignal(string tab, long timeLeft)
		{
			_commonData.TimeLeft = timeLeft;
			
			_bus.Fire(new WinnersRushScreenShownSignal
			{
				Tab = tab,
				CommonData = _commonData
			});
		}

		public void SendClosedSignal(long timeLeft)
		{
			_commonData.TimeLeft = timeLeft;
			
			_bus.Fire(new WinnersRushClosedSignal{ CommonData = _commonData });
		}

		#region PRIVATE

		private decimal GetPointsFactor(GameMachineRewardProduct config, string factor)
		{
			// A missing key leaves the factor at 0, so that contribution type adds no points.
			config.LeaderboardContribution.TryGetValue(factor, out decimal pointFactor);
			
			return pointFactor;
		}

		private void SetupLastFetchedData(int bucket, string tier, List<RankedUserDataModel> rankedUsers, List<RewardInfoDataModel> rewards, string status)
		{
			// fetch all images
			List<string> imagesUrl = rankedUsers.Select(user => user.ImageUrl).ToList();
			
			// All user images are downloaded first; the data model is built and OnDataUpdate
			// raised only in this callback, after textures are assigned.
			_imageLoadingService.DownloadImages(imagesUrl, _config.ImageFolderName, 
				dictionary =>
				{
					// Assign texture to users
					foreach (var user in rankedUsers)
					{
						if (!string.IsNullOrWhiteSpace(user.ImageUrl))
						{
							dictionary.TryGetValue(user.ImageUrl, out Texture2D texture);
							user.ProfileImage = texture;
						}
					}
					
					bool isPlus = false;
					TrophyTier tierEnum = TrophyTier.Unknown;
					if (!string.IsNullOrWhiteSpace(tier))
					{
						// For example "silver+" gives isPlus true, and "silver" is capitalised to
						// "Silver" before parsing; if TrophyTier has no matching member the value
						// stays Unknown.
						isPlus = tier.Contains('+');
						string newOnlyTier = tier.TrimEnd('+');
						Enum.TryParse(string.Format("{0}{1}", char.ToUpper(newOnlyTier[0]), newOnlyTier.Substring(1)), out tierEnum);
					}

					// The id joins the raw tier string and the bucket, e.g. "silver+" and 4 give
					// "silver+4".
					LastFetchedData = new WinnersRushDataModel(
						string.Format("{0}{1}", tier, bucket), 
						tierEnum, 
						isPlus, 
						rankedUsers,
						rewards, 
						GetTotalRewards(rewards),
						_resultsPending,
						status);

					_commonData.Tier = tier;
					
					RankedUserDataModel localUser = rankedUsers.Find(x => x.UserId == _grandUser.Id);

					if (localUser != null)
					{
						_commonData.Rank = localUser.Position;
						_commonData.Points = localUser.Score;
					}

					// Total points sum the scores of every user in the fetched list.
					_commonData.TotalPoints = rankedUsers.Select(x => x.Score).Sum();

					// The max prize is the chip reward of the range that starts at position 1,
					// when one exists.
					var maxReward = rewards.Find(x => x.RankFrom == 1);

					if (maxReward != null)
					{
						_commonData.MaxPrize = rewards.Find(x => x.RankFrom == 1).ChipReward;
					}
					
					// Written only while empty, so the first id ever seen on this device is kept.
					FirstWinnersRushId = string.IsNullOrEmpty(FirstWinnersRushId) ? LastFetchedData.Id : FirstWinnersRushId;

					OnDataUpdate?.Invoke(LastFetchedData);
				}, true);
		}

		private long GetTotalRewards(List<RewardInfoDataModel> rewards)
		{
			long totalAmount = 0;
			
			foreach (var reward in rewards)
			{
				// Each range pays every position in it; positions 4 to 10 at 200 chips add 7 × 200
				// = 1400. Medallions are not counted.
				totalAmount += (reward.RankTo - reward.RankFrom + 1) * reward.ChipReward;
			}

			return totalAmount;
		}

		private void StartTimer(long timeSpan = 0)
		{
			// Disposing first means each fetch leaves exactly one timer armed.
			_timer?.Dispose();
			var timeLeft = EndTime - CurrentTime;
			var refreshMs = TimeSpan.FromDays(RefreshTimeInDays).TotalMilliseconds;
			
			// For example, with 45 days left a 30-day timer calls StartTimer again, which then
			// finds 15 days left and arms the timer for OnReady; with no time left results are
			// marked pending at once, and no finished signal is fired.
			if (timeLeft.TotalSeconds <= 0)
			{
				_resultsPending = true;
			} 
			else if (timeLeft.TotalMilliseconds > refreshMs)
			{
				// The wait runs on the thread pool, and ObserveOnMainThread moves the continuation
				// back to Unity's main thread before StartTimer or OnReady runs.
				_timer = Observable.Timer(TimeSpan.FromMilliseconds(refreshMs), Scheduler.ThreadPool)
					.ObserveOnMainThread()
					.Subscribe(StartTimer);
			}
			else
			{
				_timer = Observable.Timer(timeLeft, Scheduler.ThreadPool)
					.ObserveOnMainThread()
					.Subscribe(OnReady);
			}
		}

		private void OnReady(long timeSpan)
		{
			_timer?.Dispose();
			
			// Fired only when an armed timer elapses, not when a fetch finds the round already
			// over.
			_bus.Fire(new WinnersRushFinishedSignal{ CommonData = _commonData });
			
			_resultsPending = true;
		}

		private void CreateNewWidgetByOrientationUpdate(ScreenOrientation screenOrientation)
		{
			CreateNewWidget(screenOrientation);
		}
		
		private void CreateNewWidgetByLevelUpdate(string id)
		{
			// Reacts only when the default progression reaches the unlock level; it then detaches
			// itself and sets IsFTUE before creating the widget for the current orientation.
			if (id == _progressionsConfig.DefaultId && _progressionsModel.GetProgression(id).Level >= _config.UnlockLevel)
			{
				_progressionsModel.ProgressionUpdated -= CreateNewWidgetByLevelUpdate;
				IsFTUE = true;
				CreateNewWidget(Screen.orientation);
			}
		}

		private void DisposeInterval()
		{
			// Resetting to null lets StartFetchInterval start polling again; the round timer is
			// left running.
			_interval?.Dispose();
			_interval = null;
			_orientationService.ScreenOrientationChanged -= CreateNewWidgetByOrientationUpdate;
			_progressionsModel.ProgressionUpdated -= CreateNewWidgetByLevelUpdate;
		}
		
		private void SubmitLocalNotification(DateTime endDate)
		{
			// The reminder is set 60 minutes before the end in UTC, so an end at 18:00 UTC gives a
			// notification at 17:00 UTC.
			var notificationStartTime = endDate.ToUniversalTime().Subtract(TimeSpan.FromMinutes(60));
			var localNotification = new LocalNotificationData(_notificationTitle, _notificationMessage, notificationStartTime, _localNotificationService.WinnersRushChannel);
			_localNotificationService.SubmitNotification(localNotification);
		}
		#endregion
	}
}
