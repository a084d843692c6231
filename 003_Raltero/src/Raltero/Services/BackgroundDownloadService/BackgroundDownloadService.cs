/*
 * Downloads game bundles in the background one at a time, starting when progressions load and
 * stopping on logout or app quit, all gated by the feature's active key. Start queues the
 * high-priority bundles, then each machine's game bundle ordered by progression-map level.
 * LoadNextBundle works through that queue, retrying a failing bundle up to the retry limit before
 * dropping it. When the device is offline the chain pauses, and a coroutine polls for reachability
 * before resuming. _isDownloading gates the chain, and replacing the queue list lets callbacks
 * from an earlier run see that they are stale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Progressions;
using Frame.Utils;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using UnityEngine;

namespace Raltero.Services.BackgroundDownloadService
{
    /// <summary>
    /// This service is for preload all achievable machines at the background
    /// </summary>
    public class BackgroundDownloadService : Feature, IBackgroundDownloadService
    {
        private const string MachineRewardPrefix = "machine.";
        private readonly string
            _machinesProgressionMap = "global-gc3"; // The client knows the progression key, but does not know the id of the machine until is fetched from the server

        private readonly IAssetLoadingService _assetLoadingService;
        private readonly GameConfigurationHelper _gameConfigHelper;
        private readonly string[] _highPriorityBundles;

        /// <summary>
        /// The constructor always overwrites this initializer and the one on
        /// _machinesProgressionMap with its arguments.
        /// </summary>
        private readonly int _maxRetries = 3;

        private readonly CoroutineProxy _coroutineProxy;
        /// <summary>
        /// Handle of a pending WaitToRestart coroutine. Stop clears it, and so does the end of the
        /// restart.
        /// </summary>
        private Coroutine _restartWaiter;
        /// <summary>
        /// Non-null only while a reconnection coroutine is waiting, so Stop can cancel it.
        /// </summary>
        private Coroutine _reconnectionWaiter;
        private readonly ProgressionMapsModel _progressionMapsModel;

        private readonly float _reconnectionTime;
        /// <summary>
        /// The head of the list is the bundle being downloaded.
        /// </summary>
        private List<string> _pendingBundles;
        private IProgressionMapsModel _mapsModel;
        /// <summary>
        /// Checked by LoadNextBundle. Setting it false ends the chain at the next step without
        /// cancelling a download in flight.
        /// </summary>
        private bool _isDownloading;
        /// <summary>
        /// False while a DownloadBundle call is in flight and true once it returns, whether it
        /// succeeded or failed. WaitToRestart polls it.
        /// </summary>
        private bool _downloadComplete;

        public BackgroundDownloadService(IProgressionsService progressionsService, IUserService userService,
            GameConfigurationHelper gameConfigurationHelper, IAssetLoadingService assetLoadingService,
            ProgressionMapsModel progressionMapsModel, CoroutineProxy coroutineProxy, string machinesProgressionMap,
            string[] highPriorityBundles, float reconnectionTime, int maxRetries,
            string featureActiveKey)
        {
            IsActiveKey = featureActiveKey;
            _gameConfigHelper = gameConfigurationHelper;
            _assetLoadingService = assetLoadingService;
            _progressionMapsModel = progressionMapsModel;
            _machinesProgressionMap = machinesProgressionMap;
            _highPriorityBundles = highPriorityBundles;
            _coroutineProxy = coroutineProxy;
            _reconnectionTime = reconnectionTime;
            _maxRetries = maxRetries;

            // Start runs on each ProgressionsLoaded, and Stop runs on logout and on application
            // quit.
            progressionsService.ProgressionsLoaded += Start;
            userService.LogoutFinished += Stop;
            Application.quitting += Stop;

            _isDownloading = false;
        }

        /// <summary>
        /// Start service
        /// </summary>
        public void Start()
        {
            if (!IsActive) return;

            //Stop if it's loading
            Stop();

            // A new list, rather than a cleared one, is what makes callbacks from the previous
            // run's download return early.
            _pendingBundles = new List<string>();

            // First added high priority bundles
            _pendingBundles.AddRange(_highPriorityBundles);

            _isDownloading = true;

            // If the machine configs can't be fetched, LoadNextBundle is never called and nothing
            // downloads, not even the high-priority bundles.
            _gameConfigHelper.GetMachineConfigs(gameProducts =>
                {
                    foreach (var product in SortMachinesByLevel(gameProducts))
                    {
                        var bundleName = product.GameId + GameBundleFileSuffix.Game;
                        // Skips names already queued, such as a high-priority bundle or a machine
                        // listed on more than one level.
                        if (!_pendingBundles.Contains(bundleName))
                            _pendingBundles.Add(bundleName);
                    }

                    LoadNextBundle();
                },
                () => { /* NOTHING TO DO HERE */
                }
            );
        }


        /// <summary>
        /// Orders machine products by the order of levels in the progression map and leaves out
        /// products the map never rewards. A missing map or level table returns the products in
        /// their given order.
        /// </summary>
        private IEnumerable<GameMachineRewardProduct> SortMachinesByLevel(
            IReadOnlyCollection<GameMachineRewardProduct> gameProducts)
        {
            var map = _progressionMapsModel.GetMap(_machinesProgressionMap);
            if (map == null || map.RewardsPerLevel == null)
            {
                return gameProducts;
            }

            var orderedGameProducts = new List<GameMachineRewardProduct>();

            foreach (var mapLevel in map.RewardsPerLevel)
            {
                var levelProducts = new List<GameMachineRewardProduct>();
                foreach (var reward in mapLevel.Value)
                {
                    string id;

                    if (!reward.StartsWith(MachineRewardPrefix)) continue;

                    // Example: reward "machine.abc" yields id "abc", which is matched against each
                    // product's Sku.
                    id = reward.Replace(MachineRewardPrefix, string.Empty);

                    var foundProduct = gameProducts.FirstOrDefault(t => t.Sku == id);
                    if (foundProduct != null)
                    {
                        levelProducts.Add(foundProduct);
                    }
                }

                // Within a level, products follow GameMachineRewardProduct's default ordering.
                levelProducts.Sort();
                orderedGameProducts.AddRange(levelProducts);
            }

            return orderedGameProducts;
        }

        private void LoadNextBundle(int currentAttempt = 0)
        {
            if (!_isDownloading) return;

            // No more bundles
            if (_pendingBundles.Count == 0)
            {
                RalteroLog.LogDebug("AssetDownload: BackgroundDownloadService: Background download completed");
                return;
            }

            // Checked before each download, so an offline device pauses instead of spending
            // retries.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PauseOnDisconnection();
                return;
            }

            _downloadComplete = false;
            var bundleName = _pendingBundles[0];
            // Captured so the callbacks can tell whether Start has replaced the queue since this
            // download began.
            var queue = _pendingBundles;
            _assetLoadingService.DownloadBundle(bundleName, () =>
            {
                if (queue != _pendingBundles) return;
                _pendingBundles.RemoveAt(0);
                _downloadComplete = true;

                // Each success resets the attempt count for the next bundle.
                LoadNextBundle(0);
            }, error =>
            {
                if (queue != _pendingBundles) return;
                _downloadComplete = true;

                RalteroLog.LogHandledException(new Exception(error));

                // Going offline during a download pauses with the bundle still at the head. After
                // reconnection it is retried from attempt 0.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    PauseOnDisconnection();
                    return;
                }

                // WE have retries left
                if (currentAttempt < _maxRetries)
                {
                    LoadNextBundle(currentAttempt + 1);
                    RalteroLog.LogDebug("AssetDownload: Retry asset bundle " + _pendingBundles[0] +
                                    " download after failure");
                }
                // The bundle couldn't be loaded after retries!
                else
                {
                    _pendingBundles.RemoveAt(0);
                    LoadNextBundle(0);
                }
            });
        }


        private void PauseOnDisconnection()
        {
            RalteroLog.LogDebug("AssetDownload: BackgroundDownloadService: Background download paused on disconnection");
            Stop();
            // This coroutine is stored in _reconnectionWaiter, so Stop and logout cancel it.
            _reconnectionWaiter = _coroutineProxy.StartCoroutine(WaitForReconnection());
        }

        private IEnumerator WaitForReconnection()
        {
            // Polls every _reconnectionTime seconds, which is 5 with the installer default.
            while (Application.internetReachability == NetworkReachability.NotReachable)
                yield return new WaitForSeconds(_reconnectionTime);

            RalteroLog.LogDebug("AssetDownload: BackgroundDownloadService: Background download resumed after disconnection");
            _reconnectionWaiter = null;
            // The gate is reopened because PauseOnDisconnection closed it through Stop.
            _isDownloading = true;
            LoadNextBundle();
        }

        /// <summary>
        /// Stop background service
        /// </summary>
        public void Stop()
        {
            // With the feature inactive, Stop returns without closing the gate or cancelling
            // waiters.
            if (!IsActive) return;

            _isDownloading = false;
            // Only the Restart and reconnection waiters are cancelled; a download already in flight
            // still finishes, but its callback stops the chain.
            if (_restartWaiter != null)
            {
                _coroutineProxy.StopCoroutine(_restartWaiter);
                _restartWaiter = null;
            }
            if (_reconnectionWaiter != null)
            {
                _coroutineProxy.StopCoroutine(_reconnectionWaiter);
                _reconnectionWaiter = null;
            }
        }

        /// <summary>
        /// Restart background service
        /// </summary>
        public void Restart()
        {
            if (!IsActive) return;

            // The restart waits for any download in flight to finish before reopening the gate.
            _restartWaiter = _coroutineProxy.StartCoroutine(WaitToRestart());
        }

        private IEnumerator WaitToRestart()
        {
            // Unity runs a coroutine up to its first yield inside StartCoroutine, before Restart
            // stores the handle. So this check sees only an earlier restart that is still pending,
            // and then exits.
            if (_restartWaiter != null) yield break;
            yield return null;

            while (!_downloadComplete) yield return new WaitForEndOfFrame();

            _isDownloading = true;
            // Resumes from the current head of the queue once the last download callback has run.
            LoadNextBundle();
            _restartWaiter = null;
        }
    }
}
