/*
 * Reads a spin response dictionary into a GameSessionVO holding one SpinResultVO per spin record.
 * SpinDataResponse, SpinRecord and SpinOutcome copy the dictionary entries whose keys equal their
 * field names, converting them through ParserTypes. Parse walks the records in order and builds
 * each result with its modes, win data, reel grid and multiplier. It then writes free-spin counts
 * and a running win into GameSpecificValues. Those counts rest on fields that each Parse resets
 * and then changes record by record, so calls on one instance must not overlap, and
 * HasTumblingOnSession reports on the latest Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Service.PlayerAccount;
using Raltero.Slots.Extensions;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Helpers;
using Raltero.Slots.Symbols;
using static Raltero.Slots.MathModel.Pelvonia.IFinalStopsGridModel;


namespace Raltero.Slots.Services.SpinService.Parsers
{
    public class High5SpinResultParser : ISpinResultParser, ITumblingOnSessionChecker
    {
        private readonly IFinalStopsGridModel _finalStopsGridModel;
        private readonly IHigh5SymbolsModel _high5SymbolsModel;
        private readonly ISubstitutionModel _substitutionModel;
        private readonly High5WinDataParser _winDataParser;
        private readonly IHigh5InitConfigModel _initConfigModel;
        /// <summary>
        /// Free spins left, used only for sessions with tumbling. Parse seeds it, and
        /// PopulateGameSpecificValues lowers it by one for each consumed spin and raises it by the
        /// spins won.
        /// </summary>
        private int freeSpinsCount;
        /// <summary>
        /// Set when any record of the last parsed session, bonus or not, has tumblingOccurs; it is
        /// false before the first Parse.
        /// </summary>
        private bool hasTumblingInFreespins;
        /// <summary>
        /// Lets the tumbling branch count a spin right after the triggering record even when that
        /// record tumbled; it is cleared on the first such count.
        /// </summary>
        private bool isFirstTriggeringSpin;
        private List<SpinRecord> processedSpinRecords;
        private int normalFs;

        public High5SpinResultParser(IFinalStopsGridModel finalStopsGridModel,
            IHigh5SymbolsModel high5SymbolsModel,
            ISpinDataProvider spinDataProvider,
            IReelsReplacementModel reelReplacementModel,
            ISubstitutionModel substitutionModel,
            IPaylinesModel paylinesModel,
            IHigh5InitConfigModel initConfigModel)
        {
            _finalStopsGridModel = finalStopsGridModel;
            _high5SymbolsModel = high5SymbolsModel;
            _substitutionModel = substitutionModel;
            _initConfigModel = initConfigModel;
            // The win data parser is built here from the same models; the spin data provider, reel
            // replacement and paylines models are only passed on to it.
            _winDataParser = new High5WinDataParser(finalStopsGridModel, high5SymbolsModel, spinDataProvider, reelReplacementModel, substitutionModel, paylinesModel, initConfigModel);
        }

        public GameSessionVO Parse(Dictionary<string, object> data)
        {
            // Accepts the response either bare or wrapped under "data". When neither holds
            // spinRecords, the indexer throws KeyNotFoundException, and a wrapper that is not a
            // dictionary leaves data null, which SpinDataResponse then fails on.
            if (!data.ContainsKey(nameof(SpinDataResponse.spinRecords)))
            {
                data = data["data"] as Dictionary<string, object>;
            }

            var parsedGameSession = new SpinDataResponse(data);

            var results = new List<SpinResultVO>();

            long cumulativeWin = 0;
            // This copy loses its first entry on each pass, so while record i is handled it holds
            // just the records after it, which is what PopulateGameSpecificValues counts on.
            var spinRecordsListToProcess = parsedGameSession.spinRecords.ToList();

            hasTumblingInFreespins = parsedGameSession.spinRecords.Any(x => x.tumblingOccurs);
            isFirstTriggeringSpin = true;
            // The seed is the number of bonus records without tumbling, minus the spins won by
            // bonus records that retrigger: for example, 12 such records and one retrigger worth 5
            // give 7.
            freeSpinsCount = parsedGameSession.spinRecords.Count(x => !x.tumblingOccurs && x.bonus);
            freeSpinsCount -= parsedGameSession.spinRecords.FindAll(x => x.bonusTriggered && x.bonus).Sum(x => x.spinsWon);

            SpinRecord prevSpinRecord = null;
            for (var i = 0; i < parsedGameSession.spinRecords.Count; i++)
            {
                var parsedResult = parsedGameSession.spinRecords[i];
                // The running win handed to each record is the first record's own win, then a sum
                // that restarts after it, so wins of 100, 20 and 30 give 100, 20 and 50.
                cumulativeWin += parsedResult.creditsWon;
                spinRecordsListToProcess.Remove(spinRecordsListToProcess[0]);
                // This is null for the last record, which makes its next mode BASEGAME unless it
                // triggers a bonus.
                SpinRecord nextSpinRecord = i + 1 < parsedGameSession.spinRecords.Count ? parsedGameSession.spinRecords[i + 1] : null;
                var spinResultVo = CreateSpinResultVO(parsedResult, nextSpinRecord);

                PopulateGameSpecificValues(spinResultVo, parsedGameSession, spinRecordsListToProcess, cumulativeWin, parsedResult, prevSpinRecord);
                results.Add(spinResultVo);

                // The reset keeps the first record's win out of the totals of all later records.
                if (i == 0)
                {
                    cumulativeWin = 0;
                }

                prevSpinRecord = parsedResult;
            }

            return new GameSessionVO(results, parsedGameSession.totalCreditsWon);
        }

        private void PopulateGameSpecificValues(SpinResultVO spinResultVo, SpinDataResponse parsedGameSession, List<SpinRecord> spinRecords, long runningTotalWin, SpinRecord parsedSpinResult, SpinRecord prevSpinRecord)
        {
            if (hasTumblingInFreespins)
            {
                // One free spin is used when a bonus record follows a record without tumbling, or
                // follows the triggering record the first time; a bonus record after any other
                // tumbling record uses none.
                if (prevSpinRecord != null 
                    && (!prevSpinRecord.tumblingOccurs || (prevSpinRecord.bonusTriggered && isFirstTriggeringSpin))
                    && parsedSpinResult.bonus)
                {
                    isFirstTriggeringSpin = false;
                    freeSpinsCount--;
                    normalFs++;
                }

                // Spins awarded so far are totalSpinsWon minus the spins from retriggers still
                // ahead in spinRecords: with 15 in total and a 5-spin retrigger yet to come,
                // freespins is 10.
                var freespinsWon = spinRecords.FindAll(x => x.bonusTriggered && x.bonus).Sum(x => x.spinsWon);
                var freespins = parsedGameSession.totalSpinsWon - freespinsWon;

                // Spins won on a bonus record are added at that record itself, so a retrigger
                // raises freespinsRemaining straight away.
                if (parsedSpinResult.bonus && parsedSpinResult.spinsWon > 0)
                {
                    freeSpinsCount += parsedSpinResult.spinsWon;
                }

                spinResultVo.GameSpecificValues[FreespinsValues.freespinsRemaining.ToString()] = freeSpinsCount;
                spinResultVo.GameSpecificValues[FreespinsValues.freespins.ToString()] = freespins;

                var logMessage = parsedSpinResult.stops.Select(x => x.ToString()).Aggregate((j, z) => j + ", " + z);
            }
            else
            {
                // Without tumbling, freespinsRemaining works out to the number of records left
                // minus the spins from retriggers still ahead.
                var freespinsWon = spinRecords.FindAll(x => x.bonusTriggered && x.bonus).Sum(x => x.spinsWon);
                var freespins = parsedGameSession.totalSpinsWon - freespinsWon;
                spinResultVo.GameSpecificValues[FreespinsValues.freespins.ToString()] = freespins;

                // With totalSpinsWon 10, eleven records and no retrigger, seven records remain at
                // the fourth record, so totalRemainingSpinsWon is 3 and freespinsRemaining is 10 -
                // 3 = 7.
                var totalRemainingSpinsWon = parsedGameSession.totalSpinsWon - spinRecords.Count;
                var freespinsRemaining = freespins - totalRemainingSpinsWon;
                spinResultVo.GameSpecificValues[FreespinsValues.freespinsRemaining.ToString()] = freespinsRemaining;
            }

            spinResultVo.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()] = runningTotalWin;
        }

        private SpinResultVO CreateSpinResultVO(SpinRecord spinRecord, SpinRecord nextSpinRecord)
        {
            // The record's own mode depends on bonus alone. The next mode is FREESPINS when this
            // record triggers a bonus or when both it and the next record are bonus records, so
            // the last free spin leads to BASEGAME.
            var basegameGameMode = spinRecord.bonus ? GameModeEnum.FREESPINS.ToString() : GameModeEnum.BASEGAME.ToString();

            var nextBasegameGameMode = spinRecord.bonusTriggered || (spinRecord.bonus && nextSpinRecord != null && nextSpinRecord.bonus) ? GameModeEnum.FREESPINS.ToString() : GameModeEnum.BASEGAME.ToString();
            var winData = _winDataParser.PopulateWinData(spinRecord);
            var reelGridIds = GenerateReelGrid(spinRecord);
            // This runs for every record, so after Parse the substitution model keeps the
            // replacement names of the last record.
            _substitutionModel.SetReelReplacements(High5ReplacementHelper.GetReelReplacements(_high5SymbolsModel, spinRecord.replacement));

            return new SpinResultVO(spinRecord.stops.ToArray(), spinRecord.replacement, winData, reelGridIds, basegameGameMode, basegameGameMode,
                nextBasegameGameMode, GetMultiplier(spinRecord)) { High5SpinRecord = spinRecord, TumblingOccurs = spinRecord.tumblingOccurs, BonusTriggered = spinRecord.bonusTriggered };
        }

        private List<List<string>> GenerateReelGrid(SpinRecord spinRecord)
        {
            var reelGridIds = new List<List<string>>();
            // Stops and replacements are placed on the bonus or base game strips according to the
            // record's bonus flag. Each symbol id is then turned into its name, giving one string
            // list per inner list of the grid.
            _high5SymbolsModel.GetSymbols(_finalStopsGridModel.GetFinalPositionGrid(spinRecord.stops, spinRecord.replacement, 
                    spinRecord.bonus ? _initConfigModel.GetBonusReelStrips() : _initConfigModel.GetBasegameReelStrips()))
                .ForEach(x => reelGridIds.Add(x.Select(y => y.Name).ToList()));

            return reelGridIds;
        }

        /// <summary>
        /// Sums all outcome multipliers, so 2 and 3 give 5; a record with no outcomes gives 0.
        /// </summary>
        private int GetMultiplier(SpinRecord spinRecord)
        {
            var multiplier = 0;

            foreach (var spinOutcome in spinRecord.outcomes)
            {
                multiplier += spinOutcome.multiplier;
            }

            return multiplier;
        }

        public bool HasTumblingOnSession()
        {
            return hasTumblingInFreespins;
        }
    }

    /// <summary>
    /// Fields are filled from dictionary entries named after them, and a missing or null entry
    /// leaves the type's default, such as 0, false or null.
    /// </summary>
    public class SpinOutcome
    {
        public int ofAKindCount;

        public int winningType;

        public List<List<int>> pairs;

        public bool rightToLeft;

        public int numberOfWays;

        public int symbol;

        public long creditsValue;

        public string type;

        public int multiplier;

        public int paylineIndex;

        public long spinsValue;

        public long displayValue;

        public List<int> affectedReels;

        public int reel;

        public int row;

        public SpinOutcome()
        {
        }

        public SpinOutcome(Dictionary<string, object> data)
        {
            ofAKindCount = ParserTypes.Basic<int>(data, nameof(ofAKindCount));
            winningType = ParserTypes.Basic<int>(data, nameof(winningType));
            pairs = ParserTypes.ListList<int>(data, nameof(pairs));
            rightToLeft = ParserTypes.Basic<bool>(data, nameof(rightToLeft));
            numberOfWays = ParserTypes.Basic<int>(data, nameof(numberOfWays));
            symbol = ParserTypes.Basic<int>(data, nameof(symbol));
            creditsValue = ParserTypes.Basic<long>(data, nameof(creditsValue));
            displayValue = ParserTypes.Basic<long>(data, nameof(displayValue));
            type = ParserTypes.Basic<string>(data, nameof(type));
            multiplier = ParserTypes.Basic<int>(data, nameof(multiplier));
            reel = ParserTypes.Basic<int>(data, nameof(reel));
            row = ParserTypes.Basic<int>(data, nameof(row));
            affectedReels = ParserTypes.List<int>(data, nameof(affectedReels));
            paylineIndex = ParserTypes.Basic<int>(data, nameof(paylineIndex));
        }
    }

    public class SpinRecord
    {
        public bool bonus;

        public bool bonusTriggered;

        public long creditsWon;

        public List<SpinOutcome> outcomes;

        public List<int> replacement;

        public bool respin;

        public bool respinTriggered;

        public int spinsWon;

        public List<int> stops;

        public bool tumblingOccurs;

        public SpinRecord()
        {
        }

        public SpinRecord(Dictionary<string, object> data)
        {
            bonus = ParserTypes.Basic<bool>(data, nameof(bonus));
            bonusTriggered = ParserTypes.Basic<bool>(data, nameof(bonusTriggered));
            creditsWon = ParserTypes.Basic<long>(data, nameof(creditsWon));
            // Unlike the other fields, outcomes must be present: a missing key throws
            // KeyNotFoundException, and each item must be a dictionary.
            outcomes = (data[nameof(outcomes)] as List<object>).Cast<Dictionary<string, object>>().Select(x => new SpinOutcome(x)).ToList();
            replacement = ParserTypes.List<int>(data, nameof(replacement));
            respin = ParserTypes.Basic<bool>(data, nameof(respin));
            respinTriggered = ParserTypes.Basic<bool>(data, nameof(respinTriggered));
            spinsWon = ParserTypes.Basic<int>(data, nameof(spinsWon));
            stops = ParserTypes.List<int>(data, nameof(stops));
            tumblingOccurs = ParserTypes.Basic<bool>(data, nameof(tumblingOccurs));
        }
    }

    public class SpinDataResponse
    {
        public int responseId;

        public bool success;

        public int errorCode;

        public List<SpinRecord> spinRecords;

        public long totalCreditsWon;

        public int totalSpinsWon;

        public SpinDataResponse()
        {
        }

        public SpinDataResponse(Dictionary<string, object> data)
        {
            responseId = ParserTypes.Basic<int>(data, nameof(responseId));
            success = ParserTypes.Basic<bool>(data, nameof(success));
            errorCode = ParserTypes.Basic<int>(data, nameof(errorCode));

            // spinRecords is required in the same way, while the other fields fall back to their
            // defaults.
            spinRecords = (data[nameof(spinRecords)] as List<object>).Cast<Dictionary<string, object>>().Select(x => new SpinRecord(x)).ToList();
            totalCreditsWon = ParserTypes.Basic<long>(data, nameof(totalCreditsWon));
            totalSpinsWon = ParserTypes.Basic<int>(data, nameof(totalSpinsWon));
        }
    }

    public class SpinResponse
    {
        public SpinDataResponse data;
    }

    public class ParserTypes
    {
        public static T Basic<T>(Dictionary<string, object> data, string id)
        {
            if (!data.ContainsKey(id) || data[id] == null)
            {
                return default(T);
            }

            return ConvertType<T>(data[id]);
        }

        public static List<T> List<T>(Dictionary<string, object> data, string id)
        {
            // A missing or null entry gives a new empty list, while a value that is not a
            // List<object> makes Select throw ArgumentNullException.
            if (!data.ContainsKey(id) || data[id] == null)
            {
                return new List<T>();
            }

            return (data[id] as List<object>).Select(x => ConvertType<T>(x)).ToList();
        }

        public static List<List<T>> ListList<T>(Dictionary<string, object> data, string id)
        {
            if (!data.ContainsKey(id) || data[id] == null)
            {
                return new List<List<T>>();
            }

            // Each inner item must itself be a List<object>.
            return (data[id] as List<object>).Select(list => (list as List<object>).Select(x => ConvertType<T>(x)).ToList()).ToList();
        }

        private static T ConvertType<T>(object value)
        {
            // Values for int pass through Convert.ToInt32 first, so other numeric boxes such as a
            // long are accepted. Enum types are parsed from their name string, and every other
            // type goes straight to Convert.ChangeType.
            if (typeof(T) == typeof(int))
            {
                value = Convert.ToInt32(value);
            }
            else if (typeof(T).BaseType == typeof(Enum))
            {
                value = Enum.Parse(typeof(T), value as string);
            }

            return (T) Convert.ChangeType(value, typeof(T));
        }
    }
}
