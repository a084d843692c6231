/*
 * Keeps two kinds of symbol swap: replacement symbols looked up by reel index, and spin
 * substitutions given as SubstitutionVO lists and looked up by symbol and reel. A separate call
 * clears the substitutions.
 */
using System.Collections.Generic;
using Raltero.Slots.Symbols;

namespace Raltero.Slots.Reels.Models {
    public interface IReelsReplacementModel {
        void SetReelSymbolReplacements(List<string> reelReplacementSymbols);
        void SetReelReplacements(List<string> reelReplacements);
        List<string> GetReelReplacements();
        bool IsReplacementSymbol(string symbolId);
        string GetReplacmentSymbol(int reelIndex);
        List<SubstitutionVO> GetSubstitutionList();
        void SetSpinSubstitution(List<SubstitutionVO> substitutions);
        bool IsSubstitutionSymbol(string symbolId);
        string GetSubstitutionSymbol(string symbolId, int reelIndex);
        void ClearSubstitutionSymbols();
    }
}
