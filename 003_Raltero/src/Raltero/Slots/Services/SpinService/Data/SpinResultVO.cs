/*
 * Carries the outcome of a single spin: reel stop positions, win data, an optional symbol grid and
 * grid id, a game-state transition, a multiplier and a bag of game-specific values. Each
 * constructor fills a different subset, so members it skips stay null or zero. Reel stops are
 * handed out as copies, while the grid, replacements and value dictionary are returned as live
 * references. OverrideReelStop changes a stored stop in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.SpinService.Parsers;

namespace Raltero.Slots.Services.SpinService.Data
{
    public class SpinResultVO
    {
        private int[] reelStops;
        private WinDataVO winData;
        private List<List<string>> reelGridSymbols;
        private string reelGridId;
        /// <summary>
        /// Starts empty under every constructor and is exposed live through GameSpecificValues, so
        /// callers add entries to it directly.
        /// </summary>
        private Dictionary<string, object> gameSpecificValues = new Dictionary<string, object>();
        private int multiplier;
        private List<int> reelReplacements;
        private string gameState;
        private string nextGameState;

        public SpinRecord High5SpinRecord;

        public SpinResultVO(int[] reelStops, List<int> reelReplacements, WinDataVO winData, List<List<string>> reelGridSymbols, string reelGridId, string gameState, string nextGameState, int multiplier = 0)
        {
            this.reelStops = reelStops;
            this.reelReplacements = reelReplacements;
            this.winData = winData;
            this.reelGridSymbols = reelGridSymbols;
            this.reelGridId = reelGridId;
            this.gameState = gameState;
            this.nextGameState = nextGameState;
            this.multiplier = multiplier;
        }

        public SpinResultVO(int[] reelStops, WinDataVO winData, string reelGridId, string gameState, string nextGameState)
        {
            this.reelStops = reelStops;
            // Unlike the shorter constructors, this one gives an empty replacement list instead of
            // null.
            reelReplacements = new List<int>();
            this.winData = winData;
            this.reelGridId = reelGridId;
            this.gameState = gameState;
            this.nextGameState = nextGameState;
        }

        public SpinResultVO(int[] reelStops, WinDataVO winData)
        {
            this.reelStops = reelStops;
            this.winData = winData;
        }

        public SpinResultVO(int[] reelStops)
        {
            this.reelStops = reelStops;
            // Supplies a no-win result: no lines and a total of 0.
            winData = new WinDataVO(new WinLineVO[] { }, 0L);
        }

        public int[] ReelStops
        {
            get
            {
                // Returns a copy, so edits by callers do not reach the stored stops.
                return (int[])reelStops.Clone();
            }
        }

        public WinDataVO WinData
        {
            get
            {
                return winData;
            }
        }

        public List<List<string>> ReelGridSymbols
        {
            get
            {
                return reelGridSymbols;
            }
        }

        public string ReelGridId
        {
            get
            {
                return reelGridId;
            }
        }

        public int Multiplier
        {
            get
            {
                return multiplier;
            }
        }

        public string GameState
        {
            get
            {
                return gameState;
            }
        }

        public string NextGameState
        {
            get
            {
                return nextGameState;
            }
        }

        public Dictionary<string, object> GameSpecificValues
        {
            get
            {
                return gameSpecificValues;
            }
        }

        public List<int> ReelReplacements
        {
            get
            {
                return reelReplacements;
            }
        }

        public bool TumblingOccurs { get; set; }
        public bool BonusTriggered { get; set; }
        public long TotalSessionWin { get; set; }

        /// <summary>
        /// Example: stops {3,7} and grid [[A,null]] give "Reelstops: 3,7; ReelGridSymbols: [[A,]]";
        /// null symbols print as empty.
        /// </summary>
        public override string ToString()
        {
            string description = "";
            if (ReelStops != null)
            {
                description += "Reelstops: " + string.Join(",", ReelStops.Select(x => x.ToString()).ToArray());
            }
            if (ReelGridSymbols != null)
            {
                description += "; ReelGridSymbols: [" + string.Join(",", ReelGridSymbols.Select(x => "[" + string.Join(",", x.Select(y => y == null ? "" : y.ToString()).ToArray()) + "]").ToArray()) + "]";
            }
            return description;
        }

        /// <summary>
        /// A missing key yields default(T); otherwise the stored object is converted, e.g. a stored
        /// long 5 read as int returns 5, and a value Convert.ChangeType cannot handle throws.
        /// </summary>
        public T GetGameSpecificValue<T>(string id)
        {
            if (!gameSpecificValues.ContainsKey(id))
            {
                return default(T);
            }
            return (T)Convert.ChangeType(gameSpecificValues[id], typeof(T));
        }

        /// <summary>
        /// Writes to the stored array directly, bypassing the copy from ReelStops; a null array or
        /// an index past the end is ignored.
        /// </summary>
        public void OverrideReelStop(uint reelIndex, int stopValue)
        {
            if (reelStops != null && reelIndex < reelStops.Length)
            {
                reelStops[reelIndex] = stopValue;
            }
        }
    }
}
