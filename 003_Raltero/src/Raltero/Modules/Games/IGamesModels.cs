/*
 * Declares the game module's shared types. These are state and category enums, delegates that
 * carry gameplay and bingo analytics values as positional arguments, and service contracts for
 * loading games, init data, spins, claims and configuration. IGameActivationService takes load
 * requests, state updates and the game instance. IGameActivationModel exposes a game id, instance,
 * state and StateChanged event of the same types. IGameServiceProvider groups an init service and
 * a spin service behind a per-game support check.
 */
using FrameLib.Core.Interfaces;
using Frame.Authentication;
using System;
using System.Collections.Generic;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.Modules.Rewards;
using UI.StateMachine;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public enum BigWinType { None, BigWin, HugeWin }
    public enum GameSpinType { User, Auto, Free, Other }
    public enum ContainerState { Modal, Active }
    public enum GameGroup { SLOT, BINGO, CARDS, MMACHINE }


    /// <summary>
    /// Deactivated takes NotRequested's value, so both are 0: Deactivated == NotRequested is true,
    /// a switch cannot have a case for each, and ToString on 0 may return either name. The other
    /// members count up from 0, e.g. Loading is 1, Started is 3 and Disposed is 8.
    /// </summary>
    public enum GameActivationState { NotRequested, Loading, Instatiated, Started, Idle, Playing, Active, Loaded, Disposed, Deactivated = NotRequested }
    public delegate void GameIdleEvent();

    // BI Events
    public delegate void PublishSpeakeasyBetUpdatedSignal(long currentBet, long previousBet);
    public delegate void PublishSpeakeasyMusicUpdatedSignal(string track);
    public delegate void PublishSpeakeasyScreenOpenedSignal(string screenName);
    public delegate void PublishSpeakeasyScreenClosedSignal(string screenName);
    public delegate void PublishSpeakeasyRoundStartedSignal(long totalBet, long betPerCard, long prizePerCard, int selectedDraw);
    /// <summary>
    /// Twelve positional values, mostly count-and-credits pairs (bonus cards, take-a-peak, undo),
    /// while redeals is a bool flag plus credits. Adjacent longs such as redealsCredits and
    /// totalCreditsSpent can be swapped and still compile.
    /// </summary>
    public delegate void PublishSpeakeasyRoundCompletedSignal(int bonusCardCount, long bonusCardWin,
        int takeAPeakCount, long takeAPeakCredits, int undoCount, long undoCredits, bool reDealsFlag, long redealsCredits,
        long totalCreditsSpent, bool quitHandFlag, int dealsRemaining, long tokensEarned);
    public delegate void PublishSpeakeasyUIButtonClickedSignal(string uiElement);
    public delegate void PublishBonusChoiceEvent(int id, string description);
    public delegate void PublishPaytableClickedEvent(int change);
    public delegate void PublishPaytableClosedEvent();
    public delegate void PublishPaytableOpenedEvent();
    public delegate void PublishSpinEvent(long totalBet, long win, GameSpinType spinType, BigWinType bigWinType, bool triggersFreespins);
    public delegate void PublishBigWinAwardedEvent(long totalBet, long win, string nameOfTier);
    public delegate void PublishSlamStopEvent();
    public delegate void PublishBigWinSkippedEvent();
    public delegate void PublishFirstSpinOfSessionEvent(long totalBet);
    public delegate void PublishFreeSpinsStart(int numFreeSpins);
    public delegate void PublishFreeSpinsExtra(int numExtraFreeSpins);
    public delegate void PublishFreeSpinsCompleted(long totalWin, long bet);
    public delegate void PublishAutoSpinsStartedEvent(int numberOfSpinsRequested);
    public delegate void PublishAutoSpinsCancelledEvent(int spinsPerformedBeforeCancelling);
    public delegate void PublishAutoSpinsDepletedEvent(int autoSpinCount);
    public delegate void PublishBetConfiguration(long minBet, long defaultBet, long maxBet, List<int> availableBets, long baseBet);
    public delegate void PublishBetLevelChangedEvent(long totalbet, int activePaylines);
    public delegate void PublishOutOfCoinsEvent(long totalBet, long userTokenBalance);
    public delegate void PublishGameTumblingStatusEvent();
    public delegate void PublishJackpotStatusSignal(int jackpotEnabled, bool jackpotQualified, string jackpotType, long jackpotWin, long jackpotSeed);
    /// <summary>
    /// PublishJackpotStatusSignal passes qualification as a bool and amounts as long. This signal
    /// instead passes qualification, seeds, current values and qualifying bets as strings, so their
    /// format is up to the sender.
    /// </summary>
    public delegate void PublishPersonalJackpotStatusSignal(
        int enabledJackpotCategory,
        string jackpotQualified,
        string jackpotType,
        long jackpotTotalWin,
        string seedValueForJackpots,
        string currentJackpotValues,
        string qualifyingBetsForJackpots);
    public delegate void PublishMinigameRewardEvent(string feature, long tokensWon, long tokensUsed);
    /// <summary>
    /// These = 0 defaults belong to the delegate type: a call through the delegate that omits the
    /// value passes 0, whatever default the target method declares.
    /// </summary>
    public delegate void PublishMinigameBeginEvent(string feature, int value = 0);
    public delegate void PublishMinigameExtraEvent(string feature, int valueAdded = 0);
    public delegate void PublishMinigameEndedEvent(string feature, long tokensWon, long tokensUsed);
    public delegate void PublishStartingBetSignal(long startingBet, long coinsBalance, long defaultBet, string defaultBetReason, string slotBetCategory);
    public delegate void PublishSpinServiceErrorEvent(int statusCode, string message);
    public delegate void PublishBetZoneUpdatedEvent(int betZoneIndex);
    public delegate void PublishBetPlacedEvent(long totalBet);
    public delegate void PublishToggleSideWidgetBar(bool isHidden);

    // BINGO
    public delegate void PublishBingoGameStartedSignal(ulong tokensWagered, int bingoCardsPlayed);
    public delegate void PublishBingoGamePlayedSignal(ulong tokensWon, int consecutiveBingos);
    public delegate void PublishNumberDaubedSignal(int quantity);
    public delegate void PublishBingoSignal(int bingos, int megaBingos);
    public delegate void PublishBonusBallSignal(int quantity);
    public delegate void PublishDynamicMathModelSignal(string abTestName, string testLegName);

    public interface IGameActivationModel
    {
        string GameId { get; }
        GameObject GameInstance { get; }
        GameActivationState State { get; }
        bool IsInGame { get; }
        event Action<GameActivationState> StateChanged;
        /// <summary>
        /// The bool result and out parameter follow the Try pattern; the metadata has the same
        /// dictionary type as the inner maps passed to SetGamesMetadata.
        /// </summary>
        bool TryGetGameMetadata(string gameID, out Dictionary<string, object> metadata);
    }

    public interface IReturnToDashboardDialogueService
    {
        void ShowReconnectOrReturnToDashboardDialogue(Action retryCallback);
        void ShowReturnToDashboardDialogue();
    }

    public interface IInGameToolbarService
    {
        bool HasBalanceWidget { get; }
        event Action OpenedEvent;
        event Action ClosedEvent;
        void NotifyBackButtonPressed();
    }

    public interface IGameServiceProvider
    {
        IGameInitService InitService { get; }
        IGameSpinRequestService SpinService { get; }
        bool SupportGame(string gameId);
        void UpdateSupportedGames(Action OnComplete = null);
    }

    public interface IGameInitService
    {
        void RequestInitData(string gameID, Action<Dictionary<string, object>> OnInitCompleted);
        /// <summary>
        /// This overload adds a feature config key, device id and app version; both overloads
        /// deliver init data as a string-to-object map through OnInitCompleted.
        /// </summary>
        void RequestInitData(string gameID, Action<Dictionary<string, object>> OnInitCompleted, string featureConfigKey, string deviceId, string appVersion);
    }

    public interface IGameSpinRequestService
    {
        event Action<Dictionary<string, object>> OnSpinResponse;
        /// <summary>
        /// Spin responses are exposed two ways: the OnSpinResponse event for standing subscribers
        /// and a callback passed with each request, both typed as a string-to-object map.
        /// </summary>
        void RequestSpin(SpinRequestMessage message, Action<Dictionary<string, object>> OnSpinResponse);
    }

    public interface IGameActivationService
    {
        void LoadGame(string gameId, string location = "", int index = -1);
        void UpdateGameActivateState(GameActivationState state);
        void RegisterGameInstance(GameObject game);
        void DisposeGameInstance();
        void SetGamesMetadata(Dictionary<string, Dictionary<string, object>> metadata);
    }

    public interface IGameSlotsClaimService
    {
        /// <summary>
        /// Takes a claim map and a hash for a game id and offers only a success callback that
        /// receives a string; this contract has no error callback.
        /// </summary>
        void ClaimRequest(string gameid, Dictionary<string, object> claim, string hash, Action<string> onSuccess);
    }

    public interface IFolderResolverProxy
    {
        string CacheFolder();
    }

    public interface IRalteroConfigurationProxy
    {
        bool GetConfigurationEnabled(string key, bool defaultValue = false);
        long GetConfigurationValueLong(string key, long defaultValue = 0);
    }
}
