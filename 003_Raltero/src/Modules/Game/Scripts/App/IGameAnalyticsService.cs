/*
 * Declares how game screens report play events to analytics. The events cover entering and leaving
 * a game, spins and autospins, free spins, paytable use, bet setup and changes, big wins,
 * minigames, jackpots, and the bingo and poker modes. Every member returns void, so a caller fires
 * an event and gets nothing back. Any ordering, batching or sending is left to the implementing
 * class.
 */
using System.Collections.Generic;
using Frame.Purchases;
using Raltero.Modules.Games;

namespace Modules.Game.Scripts.App
{
	public interface IGameAnalyticsService
	{
		void FireGameRequested(string gameId, string from, string sessionId, int index);
		void FireGameStarted();
		void FireGameExited();

		void FireAutoSpinStarted(int numberOfSpinsRequested);
		void FireAutoSpinDepleted(int totalAutoSpins);
		void FireAutoSpinCancelled(int autospinsLeft);

		void FireFreespinsBegin(int freespinsCount);
		void FireFreespinsCompleted(long totalWin, long bet);
		void FireFreespinsExtra(int numFreeSpinsExtra);

		void FireOutOfTokens(long totalBet, long userTokenBalance);

		void FirePaytableOpened();
		void FirePaytableClicked(int change);
		void FirePaytableClosed();

		/// <summary>
		/// The base limits and the multiplier are long, but availableBets is a list of int. A bet
		/// value beyond int range can travel in the limits but not in the list.
		/// </summary>
		void FireBetConfigurationReceived(long baseMinBet,
			long baseDefaultBet,
			long baseMaxBet,
			List<int> availableBets,
			long baseBetMultiplier);

		void FireBetChanged(long totalbet, int activePaylines);

		void FireSpinSuccess(long totalBet,
			long win,
			GameSpinType spinType,
			BigWinType bigWinType,
			bool triggersFreespins);

		void FireBetPlaced(long totalBet);

		void FireGameBackToIdle();

		void FireFanfareSkipped();

		void FireBigWinAwarded(long bet, long win, string nameOfTier);

		void FireSlamStopRequested();

		void FireSpinServiceFailed(int statusCode, string errorMsg);

		/// <summary>
		/// value defaults to 0, so a caller with no count to report can leave it out.
		/// FireMinigameExtra's valueAdded follows the same rule.
		/// </summary>
		void FireMinigameBegin(string feature, int value = 0);
		void FireMinigameEnded(string feature, long tokensWon, long tokensUsed);
		void FireMinigameExtra(string feature, int valueAdded = 0);

		void FireBetZoneUpdated(int betzoneIndex);

		void FireTumblingGameStatus();

		void FireJackpotStatusUpdate(int jackpotEnabled,
			bool jackpotQualified,
			string jackpotType,
			long jackpotWin,
			long jackpotSeed);

		void FireToggleWidgetBar(bool hidden);

		void FireBingoPaused(bool pause);
		void FireBingoSpeedChange(int gameSpeed, int change);

		/// <summary>
		/// The four extra-balls purchase events share the IStoreProduct argument. Success adds the
		/// transaction id and failure adds the error text, so one purchase attempt can be followed
		/// from begin to its outcome.
		/// </summary>
		void FireBingoExtraBallsPurchaseBegin(IStoreProduct product);

		void FireBingoExtraBallsPurchaseSuccess(IStoreProduct product, string transactionId);

		void FireBingoExtraBallsPurchaseFail(IStoreProduct product, string error);

		void FireBingoExtraBallsPurchaseCancel(IStoreProduct product);

		void FireBingoSessionStarted(bool ftue,
			long tokensWagered,
			long betsPerCard,
			int bingoCardsPlayed,
			int startSpeed);

		void FireBingoResult(int bingoCount,
			int megaBingoCount,
			long winnings,
			long bet,
			int numberCards,
			int bonusBalls,
			int extraBalls,
			int extraBallsPurchases,
			int completedDaubs,
			int missedDaubs,
			int startSpeed,
			int endSpeed);

		/// <summary>
		/// Each poker event takes an optional stats dictionary that defaults to null.
		/// Implementations receive null whenever the caller leaves it out.
		/// </summary>
		void FirePokerRoundStarted(long bet,
			Dictionary<string, object> stats = null);

		void FirePokerRoundFinished(long bet,
			long coinsRewarded,
			string hand,
			Dictionary<string, object> stats = null);

		void FirePokerDoubleNoThanks(long bet,
			long coinsRewarded,
			string hand,
			Dictionary<string, object> stats = null);

		void FirePokerDoubled(long bet,
			long coinsRewarded,
			string cardShown,
			string cardSelected,
			Dictionary<string, object> stats = null);

		void FirePokerSpeedChange(int gameSpeed, int change, Dictionary<string, object> stats = null);
		void FirePokerBetChange(long selectedBet, long previousbet, Dictionary<string, object> stats = null);

		void FireDynamicMathModelSignal(string abTestName, string testLegName);
		void FireStartingBetSignal(long startingBet,
			long coinsBalance,
			long defaultBet,
			string defaultBetReason,
			string slotBetCategory);
	}
}
