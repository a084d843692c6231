/*
 * Stores reel strips per grid-set ID and answers every query against the set named by reelGridId,
 * which starts as the BASEGAME name. Single-symbol reads go through the injected ModifySymbolID
 * delegate; window reads return raw strip symbols. ReplaceSymbolInReel and RemoveSymbolFromReel
 * edit the active strips in place. SaveReelsState and ResetReelsStateFromSaved deep-copy the
 * symbol arrays so those edits can be rolled back. Init must run before GetSymbolOnReel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models.Exceptions;
using Raltero.Slots.Symbols;
using Zenject;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Raltero.Slots.Reels.Models
{
    public class ReelsModel : IReelsModel
    {
        /// <summary>
        /// This ID is not checked when set. Any read for an ID with no stored set throws
        /// NoReelSymbolsForIdException.
        /// </summary>
        private string reelGridId = GameModeEnum.BASEGAME.ToString();

        private ModifySymbolID _modifySymbolIdMethod;

        private Dictionary<string, ReelSymbolsProvider[]> reelGridSets =
            new Dictionary<string, ReelSymbolsProvider[]>();
        
        private Dictionary<string, ReelSymbolsProvider[]> savedReelGridSets =
            new Dictionary<string, ReelSymbolsProvider[]>();

        /// <summary>
        /// Kept by reference from SetDefaultReelStops and returned as is. Caller changes to that
        /// list show up here.
        /// </summary>
        private List<int> initalReelStops = new List<int>();

        [Inject]
        public void Init(ModifySymbolID modifySymbolIdMethod)
        {
            _modifySymbolIdMethod = modifySymbolIdMethod;
        }

        public List<int> GetInitialReelStops()
        {
            return initalReelStops;
        }
        
        public int GetInitialSymbolIndexForReel(int reelIndex)
        {
            return initalReelStops[reelIndex];
        }

        public bool HasReelGridSet()
        {
            return reelGridSets.Count > 0;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the ID is already stored.
        /// </summary>
        public void AddReelGridReelSymbols(string reelGridSetId, ReelSymbolsProvider[] reelSymbols)
        {
            reelGridSets.Add(reelGridSetId, reelSymbols);
        }

        public ReelSymbolsProvider[] GetReelGridSet()
        {
            ReelSymbolsProvider[] reelSymbols;
            if (reelGridSets.TryGetValue(reelGridId, out reelSymbols))
            {
                return reelSymbols;
            }
            throw new NoReelSymbolsForIdException("There is no reel symbols for the given reel grid ID: " + reelGridId);
        }

        private ReelSymbolsProvider GetReelSymbols(int reelIndex)
        {
            return GetReelGridSet()[reelIndex];
        }

        /// <summary>
        /// The strip lookup wraps symbolIndex first. The delegate then receives the raw symbol and
        /// the reel index and returns the ID actually used.
        /// </summary>
        public string GetSymbolOnReel(int reelIndex, int symbolIndex)
        {
            string symbolId = GetReelSymbols(reelIndex).GetSymbol(symbolIndex);
            symbolId = _modifySymbolIdMethod(symbolId, reelIndex);
            return symbolId;
        }

        public void SetReelGridId(string reelGridId)
        {
            this.reelGridId = reelGridId;
        }

        public int GetNumberOfReels()
        {
            return GetReelGridSet().Length;
        }

        public int GetNumberOfSymbolsOnReel(int reelIndex)
        {
            return GetReelSymbols(reelIndex).Size;
        }

        public void ReplaceSymbolInReel(int reelNumber, int symbolIndex, string symbol)
        {
            // Writes straight into the provider's array without wrapping, so symbolIndex must be
            // within the strip. Only the active grid set is changed.
            GetReelGridSet()[reelNumber].symbols[symbolIndex] = symbol;
        }

        public void SaveReelsState()
        {
            // Starts a fresh snapshot, so set IDs absent at save time are not kept from earlier
            // saves.
            savedReelGridSets = new Dictionary<string, ReelSymbolsProvider[]>();
            foreach (var key in reelGridSets.Keys)
            {
                // ToArray copies each symbol array, so later in-place edits to the live strips do
                // not reach the snapshot.
                savedReelGridSets[key] = reelGridSets[key].Select(reelSymbolsProvider => new ReelSymbolsProvider(reelSymbolsProvider.symbols.ToArray())).ToArray();
            }
        }

        public void ResetReelsStateFromSaved()
        {
            // Does nothing if nothing was saved. Sets added after the save keep their current
            // contents.
            if (savedReelGridSets != null && savedReelGridSets.Count > 0)
            {
                foreach (var key in savedReelGridSets.Keys)
                {
                    // Copies again rather than sharing the snapshot arrays, so one save can be
                    // restored any number of times.
                    reelGridSets[key] = savedReelGridSets[key].Select(reelSymbolsProvider => new ReelSymbolsProvider(reelSymbolsProvider.symbols.ToArray())).ToArray();
                }
            }
        }

        public List<string> GetReelGridIds()
        {
            return reelGridSets.Keys.ToList();
        }

        public string GetReelGridId()
        {
            return reelGridId;
        }

        public void SetDefaultReelStops(List<int> defaultReelStops)
        {
            this.initalReelStops = defaultReelStops;
        }

        /// <summary>
        /// reelStops and reelHeights are parallel lists indexed by reel. Example: stops [3, 0] and
        /// heights [3, 3] give two lists of three symbols, read from positions 3–5 and 0–2.
        /// </summary>
        public List<List<string>> GetReelGridForStops(List<int> reelStops, List<int> reelHeights)
        {
            List<List<string>> reelSymbols = new List<List<string>>();
            
            for (int i = 0; i < reelStops.Count; i++)
            {
                reelSymbols.Add(GetReelSymbolsForStop(i, reelStops[i], reelHeights[i]));
            }

            return reelSymbols;
        }

        public List<string> GetReelSymbolsForStop(int reel, int reelStop, int reelHeight)
        {
            return GetReelGridSet()[reel].GetSymbolsFromIndex(reelStop, reelHeight);
        }

        /// <summary>
        /// Shrinks the strip, so stop positions computed earlier may now point at different
        /// symbols.
        /// </summary>
        public void RemoveSymbolFromReel(int reel, int symbolIndex)
        {
            GetReelGridSet()[reel].RemoveSymbol(symbolIndex);
        }
    }
}
