/*
 * Stores reel strips as symbol lists grouped into named reel grid sets, tracks the active set, and
 * turns reel stops into the symbol windows that show. Reels can be edited by replacing or removing
 * symbols, and a save and restore pair returns them to an earlier state.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Reels.Models {
    public interface IReelsModel {
        void AddReelGridReelSymbols(string reelGridSetId, ReelSymbolsProvider[] reelSymbols);
        ReelSymbolsProvider[] GetReelGridSet();
        void SetDefaultReelStops(List<int> defaultReelStops);
        bool HasReelGridSet();
	    string GetSymbolOnReel(int reelIndex, int symbolIndex);
        List<int> GetInitialReelStops();
        int GetInitialSymbolIndexForReel(int reelIndex);
        void SetReelGridId(string reelGridId);
        int GetNumberOfReels();
        int GetNumberOfSymbolsOnReel(int reelIndex);
        void ReplaceSymbolInReel(int reelNumber, int symbolIndex, string symbol);
        void SaveReelsState();
        void ResetReelsStateFromSaved();
        List<string> GetReelGridIds();
        string GetReelGridId();
        /// <summary>
        /// Takes one stop and one visible height per reel, so both lists are indexed by reel.
        /// </summary>
        List<List<string>> GetReelGridForStops(List<int> reelStops, List<int> reelHeights);
        List<string> GetReelSymbolsForStop(int reel, int reelStop, int reelHeight);
        void RemoveSymbolFromReel(int reel, int symbolIndex);
    }
}
