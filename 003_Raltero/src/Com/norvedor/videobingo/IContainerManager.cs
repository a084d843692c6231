/*
 * Declares what the bingo game asks of the app that hosts it: token and credit balances, wagers
 * and winnings, feature flags, device details, dialogs and waits, asset bundles and prefabs,
 * in-app purchases, and analytics. Loading, instantiating, fetching assets and purchasing hand
 * back their results through callbacks rather than return values, so callers must allow for the
 * result arriving later. WaitDialogueType and WaitForDialogueCallback let a coroutine wait on an
 * invite, share, publish or gift dialog and then continue.
 */
using Raltero.Services.NetworkServices;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// The four kinds of host dialog that WaitOnDialogue can wait on.
    /// </summary>
    public enum WaitDialogueType
    {
        INVITE, SHARE, PUBLISH, GIFT

    }

    /// <summary>
    /// Passed to WaitOnDialogue together with a WaitDialogueType; it takes no arguments and returns
    /// nothing.
    /// </summary>
    public delegate void WaitForDialogueCallback();

    public interface IContainerManager
    {
        string UserId { get; }
        long GetTokenBalance();
        long GetCreditBalance();

        void AdjustForWinnings(long value);
        void AdjustForWager(long value);
        /// <summary>
        /// balanceType defaults to BalanceType.token, so a one-argument call checks the token
        /// balance, not the credit balance.
        /// </summary>
        bool UserCanWager(long value, BalanceType balanceType = BalanceType.token);
        void HandleOutOfCredits();
        /// <summary>
        /// Unlike HandleOutOfCredits, this takes the total bet the player tried to place.
        /// </summary>
        void HandleOutOfTokens(long totalBet);
        /// <summary>
        /// Both feature lookups take a key plus a fallback of the same type as the result.
        /// </summary>
        bool IsFeatureEnabled(string featureKey, bool defaultValue);
        string GetFeatureString(string featureKey, string defaultValue);
        bool IsCreditsEnabled();
        bool IsAppInModalState { get; }
        bool IsPhone();
        bool IsOldVBUser();

        string Device { get; }
        string Model { get; }
        string Platform { get; }
        string PlatformVersion { get; }
        string Resolution { get; }

        bool IsBadgesEnabled();

        /// <summary>
        /// Takes the app's modal and active signals; IsAppInModalState above is the matching
        /// readable state.
        /// </summary>
        void SetupCallbacks(RalteroAppStateModalSignal stateModalSignal, RalteroAppStateActiveSignal stateActiveSignal);
        void SetTokenBalance(long tokens);

        void SendGift();
        void ShareResult();
        /// <summary>
        /// text defaults to an empty string, so the indicator can be toggled without a message.
        /// </summary>
        void ToggleActivityIndicator(bool toggle, string text = "");

        /// <summary>
        /// Returns an IEnumerator, so it is meant to run as a Unity coroutine, for example through
        /// StartCoroutine; it is handed the callback to run.
        /// </summary>
        IEnumerator WaitOnDialogue(WaitDialogueType action, WaitForDialogueCallback callback);
        /// <summary>
        /// buttonText defaults to "OK" and OnClose to null, so a plain call needs only a title and
        /// a message.
        /// </summary>
        void ShowMessageDialog(string title, string message, string buttonText = "OK", System.Action OnClose = null);
        /// <summary>
        /// Both button callbacks default to null, unlike the two button labels, which are required.
        /// </summary>
        void ShowYesNoDialog(string title, string message, string yesButtonText, string noButtonText, System.Action yesCallback = null, System.Action noCallback = null);

        void HideLoadingScreen();
        void ReturnToDashboard();

        GameTriggerInfo GetGameTriggerInfo();
        AudioMixerGroup GetGameAudioMixerGroup();
        AudioMixerGroup GetSFXAudioMixerGroup();

        /// <summary>
        /// Completion and failure come back through the two actions; errorCallback is optional and
        /// defaults to null.
        /// </summary>
        void LoadBundle(string bundleId, System.Action completeCallback, System.Action errorCallback = null);
        void UnloadBundle(string bundleId, bool unloadAllLoadedObjects = false);
        /// <summary>
        /// The created GameObject is handed to callback rather than returned.
        /// </summary>
        void InstantiatePrefab(string id, Transform parent, System.Action<GameObject> callback);
        /// <summary>
        /// The file imports UnityEngine and not System, so Object here and in the GetAsset
        /// constraint means UnityEngine.Object.
        /// </summary>
        void DestroyInstance(Object obj);

        bool AssetExists(string id);

        //asyncronous way of loading asset
        void GetAsset<T>(string id, System.Action<T> callback) where T : Object;

        /// <summary>
        /// A purchase ends in one of three callbacks: completeCallback, failCallback (which also
        /// gets a message string) or cancelledCallback, each given the PurchaseProductInfo.
        /// </summary>
        void PurchaseItem(string sku, string title, string message, GameObject productArt, string footNote, string successMessage,
            bool isBoostPurchase, System.Action<PurchaseProductInfo> completeCallback, System.Action<PurchaseProductInfo, string> failCallback, System.Action<PurchaseProductInfo> cancelledCallback);

        /// <summary>
        /// There are two analytics routes: one for an AnalyticEvent and one for the
        /// Raltero.Services.Analytics AnalyticSignal.
        /// </summary>
        void SendAnalyticEvent(AnalyticEvent analyticEvent);

        void SendAnalyticSignal(Raltero.Services.Analytics.AnalyticSignal analyticSignal);

        /// <summary>
        /// One bool per boost choice (extra pattern, bonus pattern, wild ball, combo), after the
        /// bet and card values.
        /// </summary>
        void SendStartEvent(
            long totalBet, long betsPerCard, int cardsSeleted, bool isExtraPattern, bool isBonusPattern, bool isWildBall, bool isCombo);
        /// <summary>
        /// The arguments are all positional, and many neighbours share int or bool, so passing two
        /// of them in the wrong order still compiles; match the order exactly.
        /// </summary>
        void SendFinishedEvent(long tokensWon, long tokensUsed, long betCard, float usdAmount, int numberCards,
            bool wildBalls, bool bonusPatterns, bool extraPatterns, bool comboPack, int rockets, int singleBingo, int doubleBingo, int tripleBingo, int megaBingo, int totalBingos, int bonusBalls, int extraDaubs, int totalDaubs, int missedDaubs, int speedLevel);
        void SendSessionStartEvent(long cardValue, int selectedCards);
        void SendResultEvent(long coinsGained);
        void SendDaubEvent(int daubCount);
        void SendBingoEvent(int newBingoCount, int newMegaBingoCount, int newBonusBingoCount);
        void UpdateBallMetrics(bool isBonusBall = false);

        //Analytics Event For SingleDaub
        void SendSingleDaubBoostPurchaseSuccessEvent(string productID, float price, string transactionId);
        /// <summary>
        /// Each of the three ball and daub boosts has a no-argument begin event and an error-only
        /// fail event beside the forms that take a product.
        /// </summary>
        void SendSingleDaubBoostPurchaseBeginEvent(string productID, float price);
        void SendSingleDaubBoostPurchaseBeginEvent();
        void SendSingleDaubBoostPurchaseFailEvent(string error, string productID, float price);
        void SendSingleDaubBoostPurchaseFailEvent(string error);
        void SendSingleDaubBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For ExtraBalls
        void SendExtraBallsBoostPurchaseSuccessEvent(string productID, float price, string transactionId);
        void SendExtraBallsBoostPurchaseBeginEvent(string productID, float price);
        void SendExtraBallsBoostPurchaseBeginEvent();
        void SendExtraBallsBoostPurchaseFailEvent(string error, string productID, float price);
        void SendExtraBallsBoostPurchaseFailEvent(string error);
        void SendExtraBallsBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For ExtraDaubs
        void SendExtraDaubsBoostPurchaseSuccessEvent(string productID, float price, string transactionId);
        void SendExtraDaubsBoostPurchaseBeginEvent(string productID, float price);
        void SendExtraDaubsBoostPurchaseBeginEvent();
        void SendExtraDaubsBoostPurchaseFailEvent(string error, string productID, float price);
        void SendExtraDaubsBoostPurchaseFailEvent(string error);
        void SendExtraDaubsBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For Combo
        void SendComboBoostPurchaseBeginEvent(string productId, float price);
        void SendComboBoostPurchaseSuccessEvent(string productID, float price, string transactionId);
        void SendComboBoostPurchaseFailEvent(string error);
        void SendComboBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For Boost BonusPattern
        void SendBonusPatternBoostPurchaseBeginEvent(string productId, float price);
        void SendBonusPatternBoostPurchaseSuccessEvent(string productId, float price, string transactionId);
        void SendBonusPatternBoostPurchaseFailEvent(string error);
        void SendBonusPatternBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For ExtraPattern
        void SendExtraPatternBoostPurchaseBeginEvent(string productId, float price);
        void SendExtraPatternBoostPurchaseSuccessEvent(string productId, float price, string transactionId);
        void SendExtraPatternBoostPurchaseFailEvent(string error);
        void SendExtraPatternBoostPurchaseCancelEvent(string productID, float price);

        //Analytics Event For WildBalls
        void SendWildBallsBoostPurchaseBeginEvent(string productId, float price);
        void SendWildBallsBoostPurchaseSuccessEvent(string productId, float price, string transactionId);
        void SendWildBallsBoostPurchaseFailEvent(string error);
        void SendWildBallsBoostPurchaseCancelEvent(string productID, float price);

        /// <summary>
        /// The jackpot tier is a plain string.
        /// </summary>
        void SendJackpotEvent(long coinsGained, string tier);

        void SetCustomExitMessage(string exitMessage);
    }
}
