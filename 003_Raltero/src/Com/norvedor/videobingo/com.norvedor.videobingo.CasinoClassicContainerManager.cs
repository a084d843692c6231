/*
 * Adapts the host app's services to the game-facing container interface: balances, feature flags,
 * device data, dialogs, purchases, asset loading and analytics are mostly thin forwards to
 * injected services. Zenject fills the [Inject] fields and then calls Initialize, which marks the
 * game as instantiated and snapshots the orchestrator's location and trigger point. SetupCallbacks
 * must run before balance or modal changes can be relayed. It stores two app-state signals and
 * subscribes to the balance and modal events, and CleanListeners, which Dispose also runs, undoes
 * both. HideLoadingScreen runs a short coroutine that marks the game started and pushes the
 * current token balance, while most analytics methods build one signal each and fire it on the
 * shared signal bus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Raltero.Common;
using Raltero.Common.Orchestration;
using Raltero.Modules.Games;
using Raltero.Modules.Games.Messaging;
using Raltero.Modules.Games.Util;
using Raltero.Modules.Leaderboard;
using Raltero.Modules.Messages;
using Raltero.Modules.MissionDirectorV2;
using Raltero.Modules.MissionDirectorV2.Progression;
using Raltero.Modules.MissionDirectorV2.Rewards;
using Raltero.Modules.Missions;
using Raltero.Modules.Offer;
using Raltero.Modules.Offer.OfferResults;
using Raltero.Modules.Peer2Peer;
using Raltero.Modules.Profile.Interfaces;
using Raltero.Modules.Purchases;
using Raltero.Modules.Quests;
using Raltero.Modules.Quests.QuestResults;
using Raltero.Modules.Shop;
using Raltero.Modules.UI.GenericLoading;
using Raltero.Services.AudioManager;
using Raltero.Services.Purchases;
using Raltero.Services.Assets;
using Raltero.Services.Devtools;
using Raltero.Services.NetworkServices;
using Raltero.Services.ScreenManagerService;
using Raltero.Services.Shell;
using Raltero.Services.UserService;
using Raltero.Services.Browser;
using Raltero.Services.Payment;
using Raltero.Services.UpdateChecker;
using Raltero.Services.YourAccount;
using Raltero.UI.ErrorPopup;
using Raltero.Services.Analytics;
using Raltero.Services.RealBalance;
using Raltero.Services.DeviceInfo;
using Raltero.Services.Push;
using Raltero.Services.Tracking;
using Raltero.Wallet.Purchase;
using Modules.Game.Scripts;
using Modules.Game.Scripts.Bonus;
using Modules.Game.Scripts.Facebook;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;
using Object = UnityEngine.Object;


namespace com.norvedor.videobingo
{
    using Raltero = Raltero.Services;
    using App = Modules.Game.Scripts.App;
    
    /// <summary>
    /// Implements IContainerManager for the game and joins Zenject's lifecycle through
    /// IInitializable and IDisposable. Its own state is limited to the two app-state signals and
    /// the trigger snapshot; every other value is read from the injected services on each call.
    /// </summary>
    public class CasinoClassicContainerManager : IContainerManager, IInitializable, IDisposable
    {
        /// <summary>
        /// Feature-config key read by IsCreditsEnabled. When the lookup fails or yields false,
        /// credits count as disabled and GetCreditBalance reports 0.
        /// </summary>
        public const string CreditCurrencyFeatureConfig = "credits.isEnabled";
        
        [Inject] 
        private IBalanceModel balanceModel;
        
        [Inject]
        private IBalanceService balanceService;

        [Inject]
        private IScreenModel screenModel;

        [Inject]
        private IUserModel userModel;

        [Inject]
        private IScreenManager screenManager;
        
        [Inject] 
        private IAudioManagerService audioManagerService;
        
        [Inject] 
        private ILoadingProgressService loadingProgressService;
        
        [Inject]
        private IGameActivationService gameActivationService;
        
        [Inject]
        private INetworkFeatureConfig networkFeatureConfig;

        [Inject]
        private IDeviceInfoService deviceInfoService;

        [Inject]
        private IAssetLoadingService assetLoadingService;

        /// <summary>
        /// Token-balance signal dispatched from two places: from balance-model updates of the token
        /// type, and once after the loading screen is hidden.
        /// </summary>
        [Inject]
        private RalteroTokenBalanceChangedSignal ralteroTokenBalanceChangedSignal;

        [Inject] 
        private IOrchestrator appOrchestrator;

        [Inject] 
        private INetworkStoreService networkStoreService;

        [Inject]
        private IShopService shopService;
        
        [Inject]
        private IInteractivePurchaseService interactivePurchaseService;
        
        [Inject]
        private SignalBus signalBus;
        
        /// <summary>
        /// App resolves to Modules.Game.Scripts.App through the alias declared inside the
        /// namespace.
        /// </summary>
        [Inject]
        private App.IGameAnalyticsService gameAnalyticsService;
        
        [Inject]
        private IInGameMessage inGameMessage;

        /// <summary>
        /// Set by SetupCallbacks and cleared by CleanListeners. ModalStateChange dispatches on them
        /// with no null check. This works because the modal subscription is added and removed
        /// together with these references.
        /// </summary>
        private RalteroAppStateModalSignal stateModalSignal;
        private RalteroAppStateActiveSignal stateActiveSignal;

        /// <summary>
        /// Name under which HideLoadingScreen starts its coroutine and which Dispose removes, so
        /// both must use this same value.
        /// </summary>
        private static readonly string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.CasinoClassicContainerManager";
        /// <summary>
        /// Captured once in Initialize; GetGameTriggerInfo returns null if it is called before
        /// that.
        /// </summary>
        private GameTriggerInfo gameTriggerInfo;

        /// <summary>
        /// Spinner text shown while PurchaseItem looks up the product in the store.
        /// </summary>
        private const string LoadingText = "LOADING...";
        /// <summary>
        /// Shop trigger name that HandleOutOfCredits passes when it opens the shop on the credit
        /// balance type.
        /// </summary>
        private static readonly string OutOfTokensShopTrigger = "OutOfTokens";

        public void Initialize()
        {
            // Reports the instantiated state as soon as injection completes. The state only moves
            // on to Started in RemoveLoadingScreen.
            gameActivationService.UpdateGameActivateState(GameActivationState.Instatiated);
            // Reads the orchestrator's last location and trigger point at initialization time, and
            // GetGameTriggerInfo hands back this same stored object.
            gameTriggerInfo = new GameTriggerInfo(appOrchestrator.LastLocation, appOrchestrator.TriggerPoint);
        }

        public void Dispose()
        {
            // Removes the coroutine manager that HideLoadingScreen registered, then detaches the
            // listeners.
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            CleanListeners();
        }

        /// <summary>
        /// Call once per CleanListeners. Each call adds another subscription, so calling it twice
        /// makes every balance or modal change dispatch twice, and a single CleanListeners removes
        /// only one of those subscriptions.
        /// </summary>
        public void SetupCallbacks(RalteroAppStateModalSignal stateModalSignal, RalteroAppStateActiveSignal stateActiveSignal)
        {
            this.stateModalSignal = stateModalSignal;
            this.stateActiveSignal = stateActiveSignal;

            // The events are subscribed only after both signals are stored, so the handlers have
            // their targets before the first event can arrive.
            balanceModel.BalanceUpdated += TokenBalanceUpdate;
            screenModel.ModalStateChanged += ModalStateChange;
        }
        
        public void CleanListeners()
        {
            // Drops the signal references as well as the subscriptions, so nothing dispatches on
            // them after cleanup.
            stateModalSignal = null;
            stateActiveSignal = null;
            
            balanceModel.BalanceUpdated -= TokenBalanceUpdate;
            screenModel.ModalStateChanged -= ModalStateChange;
        }
        
        public string UserId => userModel.Id;

        private void TokenBalanceUpdate(long oldValue, long newValue, BalanceType balanceType)
        {
            // Only the new value is forwarded. Only token balance changes go through this
            // token-balance signal.
            if (balanceType != BalanceType.token)
            {
                return;
            }

            ralteroTokenBalanceChangedSignal.Dispatch(newValue);
        }

        /// <summary>
        /// Maps the screen model's boolean modal flag onto two separate signals: true goes to the
        /// modal signal and false to the active one, so exactly one of them fires per change.
        /// </summary>
        private void ModalStateChange(bool isModal)
        {
            if (isModal)
            {
                stateModalSignal.Dispatch();
                return;
            }

            stateActiveSignal.Dispatch();
        }
        
        public void HideLoadingScreen()
        {
            // Goes through the named coroutine manager because this class is not a MonoBehaviour
            // and cannot start coroutines itself.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, RemoveLoadingScreen());
        }
        
        private IEnumerator RemoveLoadingScreen()
        {
            // Sets the loading bar to its final value before hiding the screen; the 0.2-second
            // wait that follows gives the full bar time to show.
            loadingProgressService.SetBar(1, 1, 0.1f);

            yield return new WaitForSeconds(0.2f);
            
            // Started is reported only after the wait, so anything watching activation sees the
            // game start at the moment the loading screen goes away.
            gameActivationService.UpdateGameActivateState(GameActivationState.Started);
            screenManager.HideLoadingScreen();

            // Pushes the current token balance once, so listeners get a starting value even if no
            // balance update has fired yet.
            ralteroTokenBalanceChangedSignal.Dispatch(GetTokenBalance());
        }
        
        public long GetTokenBalance() => balanceModel.Balance;
        
        /// <summary>
        /// Example: with a credit balance of 500 and the credits flag off or missing, this returns
        /// 0; with the flag on it returns 500.
        /// </summary>
        public long GetCreditBalance() => IsCreditsEnabled() ? balanceModel.CreditBalance : 0;

        public void AdjustForWinnings(long value)
        {
            // Adds winnings exactly as given. Unlike AdjustForWager, the sign is not forced, so a
            // negative value would lower the balance.
            balanceModel.AddToBalance(value, BalanceType.token);
        }
        
        public void SetTokenBalance(long balance)
        {
            // The local model is updated first, so the new balance shows at once. The balance
            // service is then asked to load the token balance, with no completion callback.
            balanceModel.SetBalance(balance, BalanceType.token);
            balanceService.LoadBalanceAsync(null, BalanceType.token);
        }

        public void AdjustForWager(long value)
        {
            value = value < 0 ? value : -value; // User can only wager so amount should always be negative.
            // Example: a wager of 50 becomes -50 and a wager of -50 stays -50, so the balance
            // drops by 50 either way; 0 leaves it unchanged.
            balanceModel.AddToBalance(value, BalanceType.token);
        }

        /// <summary>
        /// Defaults to the token balance; the balance model decides whether the amount is covered.
        /// </summary>
        public bool UserCanWager(long value, BalanceType balanceType = BalanceType.token)
        {
            return balanceModel.CanWager(value, balanceType);
        }

        public void HandleOutOfCredits()
        {
            // Opens the shop on the credit balance type with the shared out-of-tokens trigger and
            // null for the two middle arguments.
            shopService.OpenShop(OutOfTokensShopTrigger, null, null, BalanceType.credit);
        }

        public void HandleOutOfTokens(long totalBet)
        {
            // Only reports the event to analytics with the total bet; no shop or dialog is opened
            // here.
            gameAnalyticsService.FireOutOfTokens(totalBet, -1);
        }

        public bool IsFeatureEnabled(string featureKey, bool defaultValue)
        {
            // The default is returned whenever the lookup fails, for example for an absent key. A
            // value that is present wins even when it is false.
            if (networkFeatureConfig.TryGetConfigValueAsBool(featureKey, out var val))
            {
                return val;
            }
            return defaultValue;
        }

        public string GetFeatureString(string featureKey, string defaultValue)
        {
            string val = null;
            // Same fallback rule as IsFeatureEnabled, but for strings. Any value the lookup
            // reports as found is returned as is, even an empty string.
            if (networkFeatureConfig.TryGetConfigValueAsString(featureKey, out val))
            {
                return val;
            }

            return defaultValue;
        }

        public bool IsCreditsEnabled()
        {
            return IsFeatureEnabled(CreditCurrencyFeatureConfig, false);
        }

        public bool IsPhone()
        {
            // Example: a 1080x2340 screen at 440 dpi measures about 2.45 by 5.32 inches, a
            // diagonal near 5.86, so it counts as a phone; a diagonal above 6.5 does not.
            return DeviceDiagonalSizeInInches() <= 6.5f;
        }

        /// <summary>
        /// Each of these four properties calls GetDeviceInfo again on every access and reads one
        /// field from the result.
        /// </summary>
        public string Device => deviceInfoService.GetDeviceInfo().Device;
        public string Model => deviceInfoService.GetDeviceInfo().Model;
        public string Platform => deviceInfoService.GetDeviceInfo().Platform;
        public string PlatformVersion => deviceInfoService.GetDeviceInfo().OsVersion;
        /// <summary>
        /// Example: a 1920x1080 screen gives "[1920x1080]". The value reflects the screen size at
        /// the moment it is read.
        /// </summary>
        public string Resolution => $"[{Screen.width}x{Screen.height}]";

        public bool IsBadgesEnabled()
        {
            // Fixed at false; it does not consult the feature config.
            return false;
        }

        public void SendGift()
        {
            VBLog.LogHandledException(new Exception("SendGift not implemented for this platform"));
        }

        public void ShareResult()
        {
            VBLog.LogHandledException(new Exception("ShareResult not implemented for this platform"));
        }

        public IEnumerator WaitOnDialogue(WaitDialogueType action, WaitForDialogueCallback callback)
        {
            VBLog.LogHandledException(new Exception("Put your implementation here"));
            yield return null;
        }

        public void ToggleActivityIndicator(bool toggle, string text = "")
        {
            // The text is used only when showing the spinner; hiding ignores it.
            if (toggle)
            {
                screenManager.ShowSpinner(text);
            }
            else
            {
                screenManager.HideSpinner();
            }
        }

        public void ShowMessageDialog(string title, string message, string buttonText = "OK", Action OnClose = null)
        {
            // Passes null as the screen manager's extra final argument.
            screenManager.ShowMessageDialog(title, message, buttonText, OnClose, null);
        }

        public void ShowYesNoDialog(string title, string message, string yesButtonText, string noButtonText, Action yesCallback = null, Action noCallback = null)
        {
            screenManager.ShowYesNoDialog(title, message, yesButtonText, noButtonText, yesCallback, noCallback, null);
        }

        public void ReturnToDashboard()
        {
            // Fires the dashboard trigger with the fixed arguments "game" and "lobby", then null
            // and an empty string.
            appOrchestrator.Fire(AppTrigger.LOAD_DASHBOARD, "game", "lobby", null, "");
        }

        /// <summary>
        /// Reads the screen model's current flag directly, unlike ModalStateChange, which relays
        /// changes as events.
        /// </summary>
        public bool IsAppInModalState => screenModel.ModalState;

        public GameTriggerInfo GetGameTriggerInfo() => gameTriggerInfo;

        /// <summary>
        /// Shows a spinner, looks the SKU up in the store, then hands the found product to the
        /// interactive purchase flow. Each outcome is mapped to the success, fail or cancel
        /// callback, with a PurchaseProductInfo built from the product's id and price where a
        /// product exists.
        /// </summary>
        public void PurchaseItem(string sku, string title, string message, GameObject productArt, string footNote,
            string successMessage, bool isBoostPurchase, Action<PurchaseProductInfo> completeCallback, Action<PurchaseProductInfo, string> failCallback, Action<PurchaseProductInfo> cancelledCallback)
        {
            ToggleActivityIndicator(true, LoadingText);
            networkStoreService.GetProductBySkuAsync(sku, product =>
            {
                // The spinner is hidden first in both lookup branches, so it goes away whichever
                // branch runs.
                ToggleActivityIndicator(false);

                // A lookup that succeeds but yields no product is reported as a cancellation with
                // null info, not as a failure.
                if (product == null)
                {
                    VBLog.LeaveBreadcrumb($"Received a empty product for id: {sku} from store.");
                    cancelledCallback?.Invoke(null);
                    return;
                }

                // Sets the boost flag on the product object before handing that object to the
                // purchase service.
                product.IsBoostPurchase = isBoostPurchase;

                VBLog.LeaveBreadcrumb(
                    $"Invoking InAppPurchase for product id:{product.Id} sku:{product.Price}....{product.LoyaltyAmount}");

                interactivePurchaseService.PurchaseItem(product, title, message, productArt, footNote,
                    successMessage,
                    (transactionId) =>
                    {
                        // Only the success path carries the store's transaction id; the fail and
                        // cancel paths below pass an empty string instead.
                        completeCallback.Invoke(new PurchaseProductInfo(product.Id, product.Price, transactionId));
                    }, (error) =>
                    {
                        failCallback.Invoke(new PurchaseProductInfo(product.Id, product.Price, ""), error);
                    }, () =>
                    {
                        cancelledCallback.Invoke(new PurchaseProductInfo(product.Id, product.Price, ""));
                    });
            }, () =>
            {
                // Lookup failure path: the fail callback gets null info, with the SKU passed where
                // an error message would go.
                ToggleActivityIndicator(false);

                VBLog.LeaveBreadcrumb($"Unable to find the product: {sku} from store.");
                failCallback?.Invoke(null, sku);
            });
        }

        public AudioMixerGroup GetGameAudioMixerGroup()
        {
            // Game audio is served from the music channel group; sound effects use the separate
            // SFX group below.
            return audioManagerService.GetAudioMixerGroup(AudioChannels.MusicAudioGroup);
        }

        public AudioMixerGroup GetSFXAudioMixerGroup()
        {
            return audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
        }

        public void LoadBundle(string bundleId, Action completeCallback, Action errorCallback = null)
        {
            assetLoadingService.LoadBundle(bundleId, completeCallback, errorCallback);
        }

        public void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false)
        {
            assetLoadingService.UnloadBundle(bundleId, unloadAllLoadedObjects);
        }

        public void InstantiatePrefab(string id, Transform parent, Action<GameObject> callback)
        {
            assetLoadingService.InstantiatePrefab(id, parent, callback, null);
        }

        public void DestroyInstance(Object obj)
        {
            assetLoadingService.DestroyInstance(obj);
        }

        public void GetAsset<T>(string id, Action<T> callback) where T: Object
        {
            // Forwards to the asset service's Instantiate with the caller's callback, so the
            // callback receives whatever that call produces, typed as T.
            assetLoadingService.Instantiate(id ,callback);
        }

        public bool AssetExists(string id)
        {
            return assetLoadingService.AssetExists(id);
        }

        public void SendAnalyticEvent(AnalyticEvent analyticEvent)
        {
            // Unwraps the Value of the class, type and verb fields, keeps the event data as is,
            // and passes false as the last argument.
            var analyticSignal = new AnalyticSignal(
                analyticEvent.EventClass.Value,
                analyticEvent.EventType.Value,
                analyticEvent.EventVerb.Value,
                analyticEvent.EventData,
                false);
            
            // The JSON of the signal is logged as a breadcrumb, wrapped in Unity rich-text color
            // tags, before the signal is fired.
            VBLog.LeaveBreadcrumb("<color=orange>VB Analytics: " + JsonConvert.SerializeObject(analyticSignal) + "</color>");
            signalBus.Fire(analyticSignal);
        }
        
        public void SendAnalyticSignal(AnalyticSignal analyticSignal)
        {
            VBLog.LeaveBreadcrumb("<color=orange>VB Analytics: " + JsonConvert.SerializeObject(analyticSignal) + "</color>");
            signalBus.Fire(analyticSignal);
        }
        
        public void SendStartEvent(long totalBet, long betsPerCard, int cardsSeleted, bool isExtraPattern, bool isBonusPattern, bool isWildBall,
            bool isCombo)
        {
            // A long cast to ulong keeps its bits in the default unchecked context, so a negative
            // bet such as -1 would arrive as 18446744073709551615. Callers should pass
            // non-negative amounts.
            var signal = new BingoGameStartedSignal( (ulong)totalBet,
                (ulong)betsPerCard,
                cardsSeleted,
                isExtraPattern,
                isBonusPattern,
                isWildBall,
                isCombo,
                -1f
            );
            signalBus.Fire(signal);
        }

        public void SendFinishedEvent(long tokensWon, long tokensUsed,
            long betCard, float usdAmount, int numberCards, bool wildBalls,
            bool bonusPatterns, bool extraPatterns, bool comboPack, int rockets, int singleBingo,
            int doubleBingo, int tripleBingo, int megaBingo, int totalBingos, int bonusBalls,
            int extraDaubs, int totalDaubs, int missedDaubs, int speedLevel)
        {
            // The same long-to-ulong conversion applies to tokens won, tokens used and bet per
            // card; the remaining values pass through unchanged.
            var signal = new BingoGamePlayedSignal(
                (ulong)tokensWon,
                (ulong)tokensUsed,
                (ulong)betCard,
                usdAmount,
                numberCards,
                wildBalls,
                bonusPatterns,
                extraPatterns,
                comboPack,
                rockets,
                singleBingo,
                doubleBingo,
                tripleBingo,
                megaBingo,
                totalBingos,
                bonusBalls,
                extraDaubs,
                totalDaubs,
                missedDaubs,
                speedLevel
            );
            signalBus.Fire(signal);
        }


        public void SendSessionStartEvent(long cardValue, int selectedCards)
        {
            var signal = new BingoSessionStartedSignal(cardValue, selectedCards);
            signalBus.Fire(signal);
        }

        public void SendResultEvent(long coinsGained)
        {
            var signal = new BingoResultSignal(coinsGained);
            signalBus.Fire(signal);
        }
        
        public void SendJackpotEvent(long coinsGained, string tier)
        {
            signalBus.Fire(new BingoJackpotSignal(coinsGained, tier));
        }

        public void SendDaubEvent(int daubCount)
        {
            var signal = new NumberDaubedSignal(daubCount);
            signalBus.Fire(signal);
        }

        public void SendBingoEvent(int newBingoCount, int newMegaBingoCount, int newBonusBingoCount)
        {
            var signal = new BingoSignal(newBingoCount, newMegaBingoCount);
            signalBus.Fire(signal);
        }

        public void UpdateBallMetrics(bool isBonusBall = false)
        {
            // A bonus ball maps to 1 and any other ball maps to 0.
            var signal = new BonusBallSignal(isBonusBall ? 1 : 0);
            signalBus.Fire(signal);
        }

        public void SendSingleDaubBoostPurchaseBeginEvent(string productID, float price)
        {
            // The three leading flags mark the boost kind: single-daub methods set the first,
            // extra-daubs methods the second and extra-balls methods the third. The parameterless
            // overloads send a null product id and a price of 0.
            signalBus.Fire(new BoostPurchaseBeginSignal(true, false, false, productID, price, null));
        }

        public void SendSingleDaubBoostPurchaseBeginEvent()
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(true, false, false, null, 0, null));
        }

        public void SendSingleDaubBoostPurchaseSuccessEvent(string productID, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(true, false, false, productID, price, transactionId, null));
        }

        public void SendSingleDaubBoostPurchaseFailEvent(string error, string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(true, false, false, error, productID, price, null));
        }

        public void SendSingleDaubBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(true, false, false, error, null, 0, null));
        }

        public void SendSingleDaubBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(true, false, false, productID, price, null));
        }

        public void SendExtraDaubsBoostPurchaseSuccessEvent(string productID, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, true, false, productID, price, transactionId, null));
        }

        public void SendExtraDaubsBoostPurchaseBeginEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, true, false, productID, price, null));
        }

        public void SendExtraDaubsBoostPurchaseBeginEvent()
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, true, false, null, 0, null));
        }

        public void SendExtraDaubsBoostPurchaseFailEvent(string error, string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, true, false, error, productID, price, null));
        }

        public void SendExtraDaubsBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, true, false, error, null, 0, null));
        }

        public void SendExtraDaubsBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, true, false, productID, price, null));
        }

        public void SendExtraBallsBoostPurchaseSuccessEvent(string productID, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, false, true, productID, price, transactionId, null));
        }

        public void SendExtraBallsBoostPurchaseBeginEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, true, productID, price, null));
        }

        public void SendExtraBallsBoostPurchaseBeginEvent()
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, true, null, 0, null));
        }

        public void SendExtraBallsBoostPurchaseFailEvent(string error, string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, true, error, productID, price, null));
        }

        public void SendExtraBallsBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, true, error, null, 0, null));
        }

        public void SendExtraBallsBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, false, true, productID, price, null));
        }

        public void SendComboBoostPurchaseBeginEvent(string productId, float price)
        {
            // Combo, bonus pattern, extra pattern and wild balls events all pass three false
            // flags. The fired signals therefore differ only in product id, price, and error or
            // transaction id.
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, false, productId, price, null));
        }

        public void SendComboBoostPurchaseSuccessEvent(string productID, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, false, false, productID, price, transactionId, null));
        }

        public void SendComboBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, false, error, null, 0, null));
        }

        public void SendComboBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, false, false, productID, price, null));
        }

        public void SendBonusPatternBoostPurchaseBeginEvent(string productId, float price)
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, false, productId, price, null));
        }

        public void SendBonusPatternBoostPurchaseSuccessEvent(string productId, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, false, false, productId, price, transactionId, null));
        }

        public void SendBonusPatternBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, false, error, null, 0, null));
        }

        public void SendBonusPatternBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, false, false, productID, price, null));
        }
        
        public void SendExtraPatternBoostPurchaseBeginEvent(string productId, float price)
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, false, productId, price, null));
        }

        public void SendExtraPatternBoostPurchaseSuccessEvent(string productId, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, false, false, productId, price, transactionId, null));
        }

        public void SendExtraPatternBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, false, error, null, 0, null));
        }

        public void SendExtraPatternBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, false, false, productID, price, null));
        }
        
        public void SendWildBallsBoostPurchaseBeginEvent(string productId, float price)
        {
            signalBus.Fire(new BoostPurchaseBeginSignal(false, false, false, productId, price, null));
        }

        public void SendWildBallsBoostPurchaseSuccessEvent(string productId, float price, string transactionId)
        {
            signalBus.Fire(new BoostPurchaseSuccessSignal(false, false, false, productId, price, transactionId, null));
        }

        public void SendWildBallsBoostPurchaseFailEvent(string error)
        {
            signalBus.Fire(new BoostPurchaseFailSignal(false, false, false, error, null, 0, null));
        }

        public void SendWildBallsBoostPurchaseCancelEvent(string productID, float price)
        {
            signalBus.Fire(new BoostPurchaseCancelSignal(false, false, false, productID, price, null));
        }
        
        public bool IsOldVBUser() => false;

        private float DeviceDiagonalSizeInInches()
        {
            // Pixel counts divided by dots per inch give inches. If the platform reports a dpi of
            // 0, the float division gives infinity and IsPhone returns false.
            float screenWidth = Screen.width / Screen.dpi;
            float screenHeight = Screen.height / Screen.dpi;
            // Pythagoras on the two sides gives the screen diagonal in inches.
            return Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
        }

        public void SetCustomExitMessage(string exitMessage)
        {
            // Passes the message straight to the in-game message service.
            inGameMessage.SetCustomExitMessage(exitMessage);
        }
    }
}
