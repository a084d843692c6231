/*
 * Reads a generic spin response into a GameSessionVO. ParsedGameSession, ParsedSpinResult,
 * ParsedWinData, ParsedWinPattern and ParsedWinCoord each read fixed keys from nested
 * dictionaries, mostly through ParserTypes, and SlotsSpinResultParser turns every parsed result
 * into a SpinResultVO. Game-specific values start from the keys listed in the remote config and
 * are then overwritten by what the result carries. When a result's "mtf" entry has award
 * MULTIPLIER, the reported win amount is divided by its multiplier.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Object = System.Object;


namespace Raltero.Slots.Services.SpinService.Parsers
{
    public class SlotsSpinResultParser : ISpinResultParser
    {
        /// <summary>
        /// Only its list of game-specific keys is read, once for each result.
        /// </summary>
        private RemoteConfigVO _remoteConfigVo;

        public SlotsSpinResultParser(RemoteConfigVO remoteConfigVO)
        {
            _remoteConfigVo = remoteConfigVO;
        }

        public GameSessionVO Parse(Dictionary<string, Object> data)
        {
            // Results keep the order of the response's results list, and the session's game id,
            // base bet, coin value and win come from the top level.
            var parsedGameSession = new ParsedGameSession(data);
            var results = new List<SpinResultVO>();
            foreach (var parsedResult in parsedGameSession.Results)
            {
                results.Add(CreateSpinDataVOFromResult(parsedResult));
            }

            var gameSessionVo = new GameSessionVO(parsedGameSession.GameId, parsedGameSession.BaseBet, parsedGameSession.CoinValue,
                parsedGameSession.GameSessionWin, results);
            return gameSessionVo;
        }

        private SpinResultVO CreateSpinDataVOFromResult(ParsedSpinResult result)
        {
            var stopPositions = result.StopPositions;
            var reelGridState = result.ReelGridState;

            var entryPointValues = new List<int>();
            // Stop positions and the reel grid are taken as sent, the entry point list is always
            // empty, and the multiplier is 0. gameState and nextGameState are upper-cased, so both
            // must be present.
            var spinResultVo = new SpinResultVO(stopPositions.ToArray(), entryPointValues,
                CreateWinDataVoFromResult(result),
                reelGridState, result.ReelGridId, result.GameState.ToUpper(), result.NextGameState.ToUpper(), 0);

            // Seeding comes first so the later indexer writes replace the seeded nulls instead of
            // clashing with them; a result without gameSpecificKeyValues makes the loop throw.
            InitalizeGSV(spinResultVo.GameSpecificValues);

            foreach (var value in result.GameSpecificKeyValues)
            {
                spinResultVo.GameSpecificValues[value.Key] = value.Value;
            }

            return spinResultVo;
        }

        private void InitalizeGSV(Dictionary<string, object> spinResultGameSpecificValues)
        {
            //This code allows us to add new params in the remote config without having to add it to the game code
            foreach (var key in _remoteConfigVo.GameSpecificValuesConfigVo.GameSpecificValuesKeys)
            {
                // Add throws ArgumentException if the config lists the same key twice.
                spinResultGameSpecificValues.Add(key, null);
            }
        }

        private static WinDataVO CreateWinDataVoFromResult(ParsedSpinResult result)
        {
            // Patterns keep their response order, each giving one WinLineVO together with its
            // jackpot flag.
            var winLineVos = result.WinData.WinPatterns
                .Select(winPattern =>
                {
                    var jackpot = winPattern.IsJackpot;
                    // Each win coordinate becomes a Vector2 of its x and y, and the number of
                    // coordinates is passed along with the points.
                    var winLinePoints = new List<Vector2>(winPattern.WinCoords
                        .Select(winCoord =>
                        {
                            return new Vector2(winCoord.X, winCoord.Y);
                        })
                        .ToList());

                    return new WinLineVO(winPattern.Symbol, winPattern.PaylineId, winLinePoints.ToArray(),
                        winPattern.WinAmount, winLinePoints.Count, 1, jackpot);
                })
                .ToArray();

            var winAmount = result.WinData.WinAmount;

            if (IsMultipierTokenFairyInParsedResult(result))
            {
                // This is integer division of the long amount, so 300 with multiplier 3 gives 100
                // and 250 gives 83.
                winAmount = winAmount / GetTokenFairyMultiplierValueFromParsedResult(result);
            }

            var winDataVo = new WinDataVO(winLineVos, winAmount);
            return winDataVo;
        }

        private static bool IsTokenFairyInParsedRsult(ParsedSpinResult result)
        {
            // Only checks that the key exists; its value may still be null.
            if (result.GameSpecificKeyValues.ContainsKey("mtf"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when "mtf" holds a dictionary whose "award" reads MULTIPLIER; an "mtf"
        /// dictionary without "award" throws KeyNotFoundException.
        /// </summary>
        private static bool IsMultipierTokenFairyInParsedResult(ParsedSpinResult result)
        {
            if (IsTokenFairyInParsedRsult(result))
            {
                var mtfValues = result.GameSpecificKeyValues["mtf"] as Dictionary<string, object>;

                if (mtfValues != null && mtfValues["award"].ToString() == "MULTIPLIER")
                {
                    return true;
                }
            }

            return false;
        }

        private static int GetTokenFairyMultiplierValueFromParsedResult(ParsedSpinResult result)
        {
            // Stays 0 when the entry is not a dictionary or its award is not MULTIPLIER. TryParse
            // runs only after both checks pass, and an unparsable "multiplier" then falls back to
            // 1 instead of the 0 that TryParse leaves.
            int multiplierValue = 0;

            var mtfValues = result.GameSpecificKeyValues["mtf"] as Dictionary<string, object>;

            if (mtfValues != null && mtfValues["award"].ToString() == "MULTIPLIER" &&
                !int.TryParse(mtfValues["multiplier"].ToString(), out multiplierValue))
            {
                multiplierValue = 1;
            }

            return multiplierValue;
        }
    }

    class ParsedGameSession
    {
        private const string Gameid = "gameId";
        private const string Basebet = "baseBet";
        private const string Coinvalue = "coinValue";
        private const string Gamesessionwin = "gameSessionWin";

        public string GameId { get; private set; }
        public long BaseBet { get; private set; }
        public int CoinValue { get; private set; }
        public long GameSessionWin { get; private set; }
        public List<ParsedSpinResult> Results { get; private set; }
        public long NewCreditsTotal { get; private set; }

        public ParsedGameSession(Dictionary<string, object> data)
        {
            GameId = ParserTypes.Basic<string>(data, Gameid);
            BaseBet = ParserTypes.Basic<long>(data, Basebet);
            CoinValue = ParserTypes.Basic<int>(data, Coinvalue);
            GameSessionWin = ParserTypes.Basic<long>(data, Gamesessionwin);
            // The top-level fields default when missing, but "results" must be present and hold
            // dictionaries.
            Results = (data["results"] as List<object>).Cast<Dictionary<string, object>>().Select(x => new ParsedSpinResult(x)).ToList();
        }
    }

    class ParsedSpinResult
    {
        private const string Spinid = "spinId";
        private const string Stoppositions = "stopPositions";
        private const string Reelgridid = "reelGridId";
        private const string Gamestate = "gameState";
        private const string Nextgamestate = "nextGameState";
        private const string Reelgridstate = "reelGridState";

        private const string Windata = "winData";

        private const string Gamespecifickeyvalues = "gameSpecificKeyValues";

        public int SpinId { get; private set; }
        public List<int> StopPositions { get; private set; }
        public string ReelGridId { get; private set; }
        public string GameState { get; private set; }
        public string NextGameState { get; private set; }
        public List<List<string>> ReelGridState { get; private set; }
        public ParsedWinData WinData { get; private set; }

        public Dictionary<string, Object> GameSpecificKeyValues { get; private set; }

        public ParsedSpinResult(Dictionary<string, object> data)
        {
            SpinId = ParserTypes.Basic<int>(data, Spinid);
            StopPositions = ParserTypes.List<int>(data, Stoppositions);
            ReelGridId = ParserTypes.Basic<string>(data, Reelgridid);
            GameState = ParserTypes.Basic<string>(data, Gamestate);
            NextGameState = ParserTypes.Basic<string>(data, Nextgamestate);
            ReelGridState = ParserTypes.ListList<string>(data, Reelgridstate);
            // winData and gameSpecificKeyValues are read with the indexer, so both keys must
            // exist; a gameSpecificKeyValues value that is not a dictionary becomes null.
            WinData = new ParsedWinData(data[Windata] as Dictionary<string, object>);
            GameSpecificKeyValues = data[Gamespecifickeyvalues] as Dictionary<string, object>;
        }
    }

    class ParsedWinData
    {
        private const string Winamount = "winAmount";
        private const string Winpatterns = "winPatterns";

        public long WinAmount { get; private set; }
        public List<ParsedWinPattern> WinPatterns { get; private set; }

        public ParsedWinData(Dictionary<string, object> winData)
        {
            // This is an unboxing cast: the value must be boxed exactly as a long, and an int or
            // double here throws InvalidCastException, unlike the converting reads elsewhere.
            WinAmount = (long) winData[Winamount];
            WinPatterns = (winData[Winpatterns] as List<object>).Cast<Dictionary<string, object>>().Select(x => new ParsedWinPattern(x)).ToList();
        }
    }

    class ParsedWinPattern
    {
        private const string SymbolName = "symbol";
        private const string Paylineid = "paylineId";
        private const string Winamount = "winAmount";
        private const string Wincoords = "winCoords";
        private const string Jackpot = "jackpot";

        public string Symbol { get; private set; }
        public string PaylineId { get; private set; }
        public long WinAmount { get; private set; }
        public List<ParsedWinCoord> WinCoords { get; private set; }
        public bool IsJackpot { get; private set; }

        public ParsedWinPattern(Dictionary<string, Object> winPatterns)
        {
            Symbol = ParserTypes.Basic<string>(winPatterns, SymbolName);
            PaylineId = ParserTypes.Basic<string>(winPatterns, Paylineid);
            WinAmount = ParserTypes.Basic<long>(winPatterns, Winamount);
            IsJackpot = ParserTypes.Basic<bool>(winPatterns, Jackpot);
            // winCoords is required and must hold dictionaries.
            WinCoords = (winPatterns[Wincoords] as List<object>).Cast<Dictionary<string, object>>().Select(x => new ParsedWinCoord(x)).ToList();
        }
    }

    class ParsedWinCoord
    {
        private const string XName = "x";
        private const string YName = "y";

        public int X { get; private set; }
        public int Y { get; private set; }

        public ParsedWinCoord(Dictionary<string, Object> winCoordData)
        {
            // A missing coordinate defaults to 0.
            X = ParserTypes.Basic<int>(winCoordData, XName);
            Y = ParserTypes.Basic<int>(winCoordData, YName);
        }
    }
}
