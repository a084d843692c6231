/*
 * Stands in for the Winners Rush service with generated data. StartFetchInterval publishes a new
 * data model immediately and then on every UpdateRateInMs tick, with reward amounts that grow on
 * each tick. It also starts a timer that marks results as pending and advances the id. Result
 * counts shown to the player are kept in PlayerPrefs, so whether results are new is judged across
 * sessions. Widgets are instantiated per landscape orientation, either when the orientation
 * changes or once the default progression reaches the unlock level. Until that level is reached,
 * the service waits for progression updates. Analytics, contribution and simulation members do
 * nothing.
 */
using System;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.Balance;
using Frame.FeatureConfig;
using Frame.FTUE;
using Frame.Lobby;
using Frame.Persistency;
using Frame.Progressions;
using Frame.ScreenManagement;
using Frame.Sound;
using Raltero.Common.Analytics;
using Raltero.Modules.DeviceOrientation;
using Raltero.Modules.Simulation;
using Spine;
using UniRx;
using UnityEngine;

namespace Raltero.Modules.WinnersRush.Mocks{
    public class WinnersRushServiceMock : Feature, IWinnersRushService{
        /// <summary>
        /// Also used as the number of top-ranked users GetRankedUsers generates.
        /// </summary>
        private const int RefreshTimeInDays = 30;

        private IAssetLoadingService _assetsService;
        private IScreenManager _screenManager;
        private IOrientationService _orientationService;
        private IDisposable _interval;
        private IProgressionsModel _progressionsModel;
        private ProgressionsConfig _progressionsConfig;
        private readonly IUserModel _userModel; 
        private IDisposable _timer;

        private DateTime _currentTime;
        private DateTime _localUpdateTime;

        /// <summary>
        /// Reported in each published data model; becomes true once the timer fires.
        /// </summary>
        private bool _resultsPending = false;
        private WinnersRushInstallerConfig _config;

        private int rewardIncrement;

        /// <summary>
        /// Stored in PlayerPrefs and saved on every write, so the count survives restarts.
        /// </summary>
        private int LastResultsCount
        {
            get => PlayerPrefs.GetInt(_config.LastResultsCountKey);
            set
            {
                PlayerPrefs.SetInt(_config.LastResultsCountKey, value);
                PlayerPrefs.Save();
            }
        }

        public DateTime CurrentTime
        {
            // Returns the last assigned time plus the local time elapsed since it was set.
            // Example: set to 12:00 when the local clock reads 12:00, it reads 12:05 five local
            // minutes later.
            get { return _currentTime.Add(DateTime.Now.Subtract(_localUpdateTime)); }
            set
            {
                _currentTime = value;
                _localUpdateTime = DateTime.Now;
            }
        }


        public DateTime EndTime { get; set; }
        public event Action<IWinnersRushDataModel> OnDataUpdate;
        public bool IsFTUE { get; private set; }
        public IWinnersRushDataModel LastFetchedData { get; private set; }
        public WinnersRushConfiguration WinnersRushConfiguration { get; private set; }

        public WinnersRushServiceMock(string featureConfigKey, WinnersRushInstallerConfig installerConfig, IAssetLoadingService assetsService, IScreenManager screenManager, IOrientationService orientationService, IProgressionsModel progressionsModel, ProgressionsConfig progressionsConfig, IUserModel userModel)
        {
            _assetsService = assetsService;
            _screenManager = screenManager;
            _orientationService = orientationService;
            _progressionsModel = progressionsModel;
            _progressionsConfig = progressionsConfig;
            _userModel = userModel;

            _orientationService.ScreenOrientationChanged += CreateNewWidgetByOrientationUpdate;
            _config = installerConfig;
            IsActiveKey = featureConfigKey;
        }

        public void StartFetchInterval()
        {
            // A second call does nothing while the interval subscription exists.
            if (_interval != null)
            {
                return;
            }

            CurrentTime = DateTime.Now;
            EndTime = DateTime.Now.Add(TimeSpan.FromSeconds(RefreshTimeInDays));

            StartTimer();
            // Publishes once right away so LastFetchedData is set before the first interval tick.
            Update(0);

            _interval = Observable.Interval(TimeSpan.FromMilliseconds(_config.UpdateRateInMs)).Subscribe(Update);
        }

        public event Action OnResultsShown;
        public event Action OnPopupClosed;
        public event Action OnFirstTimeWidget;

        /// <summary>
        /// False when CurrentResults is null, because a lifted comparison with null yields false.
        /// </summary>
        public bool AreTheLastResultsNew => CurrentResults?.Count > LastResultsCount;
        public List<IResultDataModel> CurrentResults { get; private set; }

        public string FirstWinnersRushId
        {
            get => PlayerPrefs.GetString(_config.FirstWinnersRushIdKey);
            set
            {
                PlayerPrefs.SetString(_config.FirstWinnersRushIdKey, value);
                PlayerPrefs.Save();
            }
        }

        private int _mockId = 1234;

        public void TriggerPopupClosedEvent()
        {
            OnPopupClosed?.Invoke();
        }

        public void ResultsShown()
        {
            // Records how many results have been seen, so AreTheLastResultsNew is false until the
            // list grows again.
            LastResultsCount = CurrentResults.Count;
            OnResultsShown?.Invoke();
        }

        /// <summary>
        /// The list is created on first use and reused afterwards. Each call appends the same 21
        /// entries again, then passes the whole list to the callback. The error callback is never
        /// called.
        /// </summary>
        public void GetResults(Action<List<IResultDataModel>> callback, Action errorCallback)
        {
            if (CurrentResults == null)
            {
                CurrentResults = new List<IResultDataModel>();
            }
            CurrentResults.Add(new ResultDataModel("1", "1", DateTime.Today, 1, 1297541, 0));
            CurrentResults.Add(new ResultDataModel("2", "1", DateTime.Today, 1, 1297542, 0));
            CurrentResults.Add(new ResultDataModel("3", "1", DateTime.Today, 1, 1297543, 0));
            CurrentResults.Add(new ResultDataModel("4", "1", DateTime.Today, 1, 1297544, 0));
            CurrentResults.Add(new ResultDataModel("5", "1", DateTime.Today, 1, 1297545, 0));
            CurrentResults.Add(new ResultDataModel("6", "1", DateTime.Today, 1, 1297546, 0));
            CurrentResults.Add(new ResultDataModel("7", "1", DateTime.Today, 1, 1297547, 0));
            CurrentResults.Add(new ResultDataModel("8", "1", DateTime.Today, 1, 1297548, 0));
            CurrentResults.Add(new ResultDataModel("9", "1", DateTime.Today, 1, 1297549, 0));
            CurrentResults.Add(new ResultDataModel("10", "1", DateTime.Today, 1, 1297550, 0));
            CurrentResults.Add(new ResultDataModel("11", "1", DateTime.Today, 1, 1297551, 0));
            CurrentResults.Add(new ResultDataModel("12", "1", DateTime.Today, 1, 1297552, 0));
            CurrentResults.Add(new ResultDataModel("13", "1", DateTime.Today, 1, 1297553, 0));
            CurrentResults.Add(new ResultDataModel("14", "1", DateTime.Today, 1, 1297554, 0));
            CurrentResults.Add(new ResultDataModel("15", "1", DateTime.Today, 1, 1297555, 0));
            CurrentResults.Add(new ResultDataModel("16", "1", DateTime.Today, 1, 1297556, 0));
            CurrentResults.Add(new ResultDataModel("17", "1", DateTime.Today, 1, 1297557, 0));
            CurrentResults.Add(new ResultDataModel("18", "1", DateTime.Today, 1, 1297558, 0));
            CurrentResults.Add(new ResultDataModel("19", "1", DateTime.Today, 1, 1297559, 0));
            CurrentResults.Add(new ResultDataModel("20", "1", DateTime.Today, 1, 1297560, 0));
            CurrentResults.Add(new ResultDataModel("21", "1", DateTime.Today, 1, 1297561, 0));
            callback?.Invoke(CurrentResults);
        }

        public void CollectResult(string resultId, Action callback, Action error)
        {

            // Only the stored count changes; the collected entry stays in CurrentResults.
            LastResultsCount--;
            callback?.Invoke();

        }

        /// <summary>
        /// Contribution, simulation and analytics members below have empty bodies or return fixed
        /// values.
        /// </summary>
        public void ContributeGameBet(long betAmount) { }

        public void ContributeGameWinnings(long winnings) { }

        public void Contribute(long value, Action callback = null) { }

        public void StartSimulation() { }

        public void StopSimulation() { }

        public int GetTierChange() => 0;

        public void SendDisplayedAnalyticSignal(string tab, long timeLeft) { }

        public void SendScreenChangedSignal(long timeLeft) { }

        public void SendScreenShownSignal(string tab, long timeLeft) { }

        public void SendClosedSignal(long timeLeft) { }

        private void Update(long timespan)
        {
            var rewards = GetRewards();

            // Each tick builds a fresh model from the current id, ranking, growing rewards and
            // pending flag, and the same model is kept and sent to OnDataUpdate listeners.
            LastFetchedData = new WinnersRushDataModel(_mockId.ToString(), TrophyTier.Silver, true, GetRankedUsers(RefreshTimeInDays), rewards, GetTotalRewards(rewards), _resultsPending, "");
            OnDataUpdate?.Invoke(LastFetchedData);
        }

        /// <summary>
        /// With amount 30, this builds ranks 1 to 30 (scores 10000 down to 7100), ranks 61 to 66
        /// (4000 to 3500), the current user at rank 67 with 3400, and ranks 68 to 72 (3300 to
        /// 2900). That is 42 entries, with the scores kept descending around the user.
        /// </summary>
        private List<RankedUserDataModel> GetRankedUsers(int amount)
        {
            List<RankedUserDataModel> rankedUserDataModels = new List<RankedUserDataModel>();

            for (int i = 0; i < amount; i++)
            {
                rankedUserDataModels.Add(new RankedUserDataModel(i + 1, 10_000 - (i * 100), "B" + i, "Tester123" + i, ""));
            }

            for (int i = 60; i < 66; i++)
            {
                rankedUserDataModels.Add(new RankedUserDataModel(i + 1, 10_000 - (i * 100), "B" + i, "Tester123" + i, ""));
            }

            // Uses the logged-in user's id, so the current user appears in the ranking.
            rankedUserDataModels.Add(new RankedUserDataModel(67, 3400, _userModel.User.Id, "Tester123", ""));

            for (int i = 67; i < 72; i++)
            {
                rankedUserDataModels.Add(new RankedUserDataModel(i + 1, 10_000 - (i * 100), "B" + i, "Tester123" + i, ""));
            }

            return rankedUserDataModels;
        }

        private List<RewardInfoDataModel> GetRewards()
        {
            List<RewardInfoDataModel> rewards = new List<RewardInfoDataModel>();

            // Grows by 1000 per call and is shared across tiers with increasing divisors. After
            // the first call the eight amounts are 31000, 20500, 10333, 5250, 3200, 1666, 1142 and
            // 825, because the casts truncate.
            rewardIncrement += 1000;
            rewards.Add(new RewardInfoDataModel(1, 1, 30_000 + (int) (rewardIncrement / 1f), 0));
            rewards.Add(new RewardInfoDataModel(2, 2, 20_000 + (int) (rewardIncrement / 2f), 0));
            rewards.Add(new RewardInfoDataModel(3, 5, 10_000 + (int) (rewardIncrement / 3f), 0));
            rewards.Add(new RewardInfoDataModel(6, 20, 5_000 + (int) (rewardIncrement / 4f), 0));
            rewards.Add(new RewardInfoDataModel(21, 50, 3_000 + (int) (rewardIncrement / 5f), 0));
            rewards.Add(new RewardInfoDataModel(51, 100, 1_500 + (int) (rewardIncrement / 6f), 0));
            rewards.Add(new RewardInfoDataModel(101, 200, 1_000 + (int) (rewardIncrement / 7f), 0));
            rewards.Add(new RewardInfoDataModel(201, 500, 700 + (int) (rewardIncrement / 8f), 0));

            return rewards;
        }

        /// <summary>
        /// Sums the ChipReward of every tier; an empty list gives 0.
        /// </summary>
        private long GetTotalRewards(List<RewardInfoDataModel> rewards)
        {
            long total = 0;
            foreach (var rewardInfo in rewards)
            {
                total += rewardInfo.ChipReward;
            }

            return total;
        }

        private void StartTimer()
        {
            // Only one timer is active at a time; starting again drops the previous one.
            _timer?.Dispose();

            var remaining = EndTime - CurrentTime;
            var thirty = TimeSpan.FromDays(30).TotalMilliseconds;
            // The delay is capped at 30 days. Shorter remaining times, including negative ones,
            // are used directly.
            if (remaining.TotalMilliseconds > thirty)
            {
                // The timer runs on the thread pool, and OnReady is observed back on the main
                // thread where the service state is changed.
                _timer = Observable.Timer(TimeSpan.FromMilliseconds(thirty), Scheduler.ThreadPool).ObserveOnMainThread().Subscribe(OnReady);
            }
            else
            {
                _timer = Observable.Timer(remaining, Scheduler.ThreadPool).ObserveOnMainThread().Subscribe(OnReady);
            }
        }

        private void OnReady(long timeSpan)
        {
            _timer?.Dispose();
            // Later Update calls publish results as pending, and the incremented id acts as a new
            // round.
            _resultsPending = true;
            _mockId++;
        }

        public void CreateNewWidget(ScreenOrientation screenOrientation, Action callback = null)
        {
            // Below the unlock level no widget is built and the callback is not invoked. Removing
            // the handler before adding it keeps at most one level subscription.
            if (_progressionsModel.GetProgression(_progressionsConfig.DefaultId).Level < _config.UnlockLevel)
            {
                _progressionsModel.ProgressionUpdated -= CreateNewWidgetByLevelUpdate;
                _progressionsModel.ProgressionUpdated += CreateNewWidgetByLevelUpdate;
                return;
            }

            string widgetId = String.Empty;

            // LandscapeLeft uses the right widget and LandscapeRight the left one. Every other
            // orientation leaves the id empty.
            switch (screenOrientation)
            {
                case ScreenOrientation.LandscapeLeft:
                    widgetId = _config.RightWidgetId;
                    break;
                case ScreenOrientation.LandscapeRight:
                    widgetId = _config.LeftWidgetId;
                    break;
            }

            if (!string.IsNullOrEmpty(widgetId))
            {
                // The callback runs only after the prefab is loaded and its world camera is
                // assigned.
                _assetsService.InstantiatePrefab(widgetId, null, widget =>{
                    _screenManager.AssignWorldCamera(widget);
                    callback?.Invoke();
                });
            }
            else
            {
                // With no widget for this orientation, the callback is still invoked so callers
                // are not left waiting.
                callback?.Invoke();
            }

        }

        private void CreateNewWidgetByOrientationUpdate(ScreenOrientation screenOrientation)
        {
            CreateNewWidget(screenOrientation);
        }

        private void CreateNewWidgetByLevelUpdate(string id)
        {
            // Reacts only to the default progression reaching the unlock level. It then
            // unsubscribes so the widget is created once, and marks the first-time state.
            if (id == _progressionsConfig.DefaultId && _progressionsModel.GetProgression(id).Level >= _config.UnlockLevel)
            {
                _progressionsModel.ProgressionUpdated -= CreateNewWidgetByLevelUpdate;
                IsFTUE = true;
                // Uses the device's current orientation because no orientation comes with the
                // progression update.
                CreateNewWidget(Screen.orientation);
            }
        }
    }
}
