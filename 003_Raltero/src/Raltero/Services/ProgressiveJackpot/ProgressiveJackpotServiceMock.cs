/*
 * Implements the jackpot service with fixed answers: constant timings, a single "tier1" tier, a
 * fixed minimum bet, base value and increment, and a value that rises with real time since
 * startup. A configuration request builds a randomized single tier, records it in _activeJackpots
 * and returns it through the callback. Status, claim and winner calls find that record by game id,
 * so for a given game they only work after a configuration request. ProcessJackpot adds a fixed
 * 10000 jackpot to a spin response and fires a local win signal.
 */
using Frame.FeatureConfig;
using System;
using System.Collections.Generic;
using Seam.SDK.slots.Model;
using Seam.SDK.mm.Slot.Model;
using Zenject;
using System.Linq;
using UnityEngine;

namespace Raltero.Services.ProgressiveJackpot
{
	public class ProgressiveJackpotServiceMock : Feature, IProgressiveJackpotService
	{
		private SignalBus _signalBus;
		private DateTime _initDate;

		/// <summary>
		/// The timing properties are constants, and IsServiceDown is always false.
		/// </summary>
		public int PollFrequency { get { return 5; } }

		public int WarningTimeout { get { return 100; } }

		public int StopTimeout { get { return 100; } }

		public bool IsServiceDown { get { return false; } }

		/// <summary>
		/// Gains one entry per GetJackpotConfiguration(gameID, callback) call, so repeated calls
		/// for a game add duplicates and lookups use the first.
		/// </summary>
		private List<JackpotMock> _activeJackpots = new List<JackpotMock>();

		public ProgressiveJackpotServiceMock(SignalBus signalBus)
		{
			_signalBus = signalBus;
			// Set once, so every game and tier reports the same initialization date.
			_initDate = System.DateTime.Now;
		}

		public double GetIncrement(string gameID, string tier)
		{
			return 50d;
		}

		public long GetJackpotBaseValue(string gameID, string tier)
		{
			return 2000;
		}

		public DateTime GetJackpotInitializationDate(string gameID, string tier)
		{
			return _initDate;
		}

		public IList<string> GetJackpotTiers(string gameID)
		{
			return new List<string>() { "tier1" };
		}

		/// <summary>
		/// Rises 100 per whole second since startup; 12.7 seconds truncates to 12, giving 1200.
		/// </summary>
		public long GetJackpotValue(string gameID, string tier)
		{
			return 100 * (long)Time.realtimeSinceStartup;
		}

		public long GetMinimumBet(string gameID, string tier)
		{
			return 100;
		}

		public bool IsElegible(string gameID, string tier)
		{
			return true;
		}

		public bool IsJackpotAvailable(string gameID)
		{
			return true;
		}

		/// <summary>
		/// Paired by index with symbolOccurrences, which must be at least as long, because the loop
		/// indexes it with each index of symbols.
		/// </summary>
		private static readonly string[] symbols = new string[] { "J", "K" };
		private static readonly int[] symbolOccurrences = new int[] { 3, 3 };

		/// <summary>
		/// Builds a single tier with minimum bet 10000, triggered by three J or three K symbols. It
		/// records the config for later lookups and returns it synchronously through the callback.
		/// </summary>
		public void GetJackpotConfiguration(string gameID, Action<ProgressiveJackpotConfigModel> obtainedConfigurationCallback)
		{
			ProgressiveJackpotConfigModel jackpotConfig = new ProgressiveJackpotConfigModel(gameID, true, true);
			ProgressiveJackpotTierConfigModel tier = CreateTier("FIRST_TIER", 10000);
			for (int i = 0; i < symbols.Length; i++)
			{
				tier.AddTrigger(symbols[i], symbolOccurrences[i]);
			}
			jackpotConfig.AddTier(tier);

			_activeJackpots.Add(new JackpotMock(jackpotConfig));

			obtainedConfigurationCallback(jackpotConfig);
		}

		public void GetJackpotStatus(string gameID, Action<ProgressiveJackpotStatusModel> obtainedStatusCallback)
		{
			// First throws InvalidOperationException when no configuration was requested for this
			// gameID.
			ProgressiveJackpotStatusModel currentStatusConfig = _activeJackpots.First(j => j.GameID == gameID).GetStatus();

			obtainedStatusCallback(currentStatusConfig);
		}

		public void ClaimJackpot(string gameID, string tier, DateTime tierStartDate, Dictionary<string, object> spinData, Action<ClaimProgressiveJackpotResultModel> claimResultCallback, Action onClaimFailCallback)
		{
			// For an unknown gameID, FirstOrDefault yields null, and calling ClaimJackpot on it
			// throws NullReferenceException.
			_activeJackpots.FirstOrDefault(t => t.GameID == gameID).ClaimJackpot(tier, spinData, claimResultCallback, onClaimFailCallback);
		}

		/// <summary>
		/// The integer Random.Range excludes its upper bound, so the last jackpot falls 5 to 179
		/// minutes ago and the seed ranges from 100000 to 300000.
		/// </summary>
		private ProgressiveJackpotTierConfigModel CreateTier(string tierName, int minimumBet)
		{
			//random number from 5 mins to 3h
			DateTime lastJackpotAt = DateTime.Now.AddMinutes(-UnityEngine.Random.Range(5, 180));
			DateTime tierStarts = DateTime.Now;
			//random number from 100000 to 300000
			long seed = 100000 + UnityEngine.Random.Range(0, 200001);
			int feedRate = 10000;
			//get feed in function of dates
			long feed = GetFeed(lastJackpotAt, tierStarts, feedRate);
			// The feed covers the time from the last jackpot until this tier starts.
			ProgressiveJackpotTierConfigModel tier = new ProgressiveJackpotTierConfigModel(tierName, lastJackpotAt, tierStarts, seed, feedRate, feed, minimumBet);
			return tier;
		}

		private long GetFeed(DateTime tierStart, DateTime now, long feedRate)
		{
			var diff = now - tierStart;

			//Convert difference to milliseconds and then get feed based on FeedRate
			double diffInMinSecMillis = diff.TotalMilliseconds;
			// Here feedRate counts per second, so 90000 ms at 10000 gives 900000.
			long feed = (long)Math.Truncate((feedRate * diffInMinSecMillis) / 1000d);

			return feed;
		}

		/// <summary>
		/// Expects data["results"] to be a list whose first item holds a winData dictionary with a
		/// boxed long winAmount and a winPatterns entry. A missing key or a different type makes
		/// the lookups or casts throw.
		/// </summary>
		public void ProcessJackpot(string gameID, SlotsV1SpinResponseModel spinData, long tokensbet, Action<SlotsV1SpinResponseModel> onEndProcessing, Action onProcessingFailed)
		{

			Dictionary<string, object> winData = (Dictionary<string, object>)((Dictionary<string, object>)((List<object>)spinData.data[resultsKey])[0])[winDataKey];
			long winAmount = (long)winData[winAmountKey];
			string jackpot = string.Empty;

			if (winData[winPatternsKey] != null)
			{
				List<object> winPatterns = (List<object>)winData[winPatternsKey];
			}
			//JACKPOT ALWAYS
			long jackpotAmount = 10000;

			//Translate this to signal (only jackpot)
			_signalBus.Fire(new ProgressiveJackpotLocalWinSignal(gameID, "tier1", jackpotAmount, System.DateTime.Now));
			//Add jackpot to response

			Dictionary<string, object> jackpotResult = new Dictionary<string, object>();
			jackpotResult[winAmountKey] = jackpotAmount;
			jackpotResult.Add(jackpotKey, true);

			//Add jackpot to current spin win amount
			winData[winAmountKey] = winAmount + jackpotAmount;
			//Increase total tokensWon
			spinData.tokensWon += jackpotAmount;

			//Incerase tokenBalance
			spinData.tokenBalance += jackpotAmount;

			//Increase gamesession win
			spinData.data[gameSessionWinKey] = (long)spinData.data[gameSessionWinKey] + jackpotAmount;


			// The response is changed in place before it is returned: the win amount, tokensWon,
			// tokenBalance and gameSessionWin each rise by 10000. gameSessionWin must already be a
			// boxed long, or the unboxing cast throws.
			if (onEndProcessing != null)
			{
				onEndProcessing(spinData);
			}
		}

		/// <summary>
		/// Through ClaimMMJackpot the bodies are empty, so none of these change state or ever call
		/// their callbacks.
		/// </summary>
		public void ReleaseJackpotData(string gameID)
		{

		}

		public void ReleaseAllJackpots()
		{

		}

		public void SetBet(long bet)
		{

		}

		public void SetBet(string gameID, long bet)
		{

		}

		public void ProcessSlotsJackpot(string gameID, SlotsV1SpinResponseModel spinData, long tokensBet, Action<SlotsV1SpinResponseModel> onEndProcessing, Action onProcessingFailed)
		{

		}

		public void ClaimBingoJackpot(string gameID, int highestBingoOnCard, int gameSessionCount, string jackpotTier, Action<ProgressiveJackpotBingoAwardModel> onClaimSuccess, Action onClaimFailed)
		{

		}

		public void ClaimMMJackpot(string gameID, string jackpotTier, bool rigged, Action<long> onClaimSuccess, Action onClaimFailed)
		{

		}

		/// <summary>
		/// Like GetJackpotStatus, this throws if the gameID was never configured.
		/// </summary>
		public void SetWinner(string gameID, string tier, string name)
		{
			_activeJackpots.First(j => j.GameID == gameID).SetWinner(tier, name);
		}

		/// <summary>
		/// This overload only reports success and records nothing, so status and claim lookups
		/// still need the overload that builds a model.
		/// </summary>
		public void GetJackpotConfiguration(string gameID, Action onConfigurationSuccess, Action onConfigurationFailed)
		{
			if (onConfigurationSuccess != null)
			{
				onConfigurationSuccess();
			}
		}

		/// <summary>
		/// Keys for navigating the spin response's data dictionaries.
		/// </summary>
		private const string winAmountKey = "winAmount";
		private const string jackpotKey = "jackpot";
		private const string gameSessionWinKey = "gameSessionWin";
		private const string winDataKey = "winData";
		private const string resultsKey = "results";
		private const string winPatternsKey = "winPatterns";
		private const string tokensBetKey = "tokensBet";
		private const string tokensWonKey = "tokensWon";
		private const string tokenBalanceKey = "tokenBalance";
		private const string dataKey = "data";
	}
}
