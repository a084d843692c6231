/*
 * Holds two kinds of per-spin symbol swaps. The first is a replacement symbol for each reel, plus
 * the list of IDs that count as replacement symbols. The second is a list of substitutions for the
 * spin, which is matched by multiplier against the injected substitution config to pick a
 * substitute name. The setters keep the caller's lists by reference.
 */
using System.Collections.Generic;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.Reels.Models
{
    public class ReelsReplacementModel : IReelsReplacementModel
    {
        /// <summary>
        /// Indexed by reel index, one replacement symbol ID per reel.
        /// </summary>
        private List<string> reelReplacements;
        /// <summary>
        /// The symbol IDs that IsReplacementSymbol recognises.
        /// </summary>
        private List<string> replacementSymbolList;

        private SubstitutionConfigProvider substitutionConfigProvider;
        private List<SubstitutionVO> reelSubstitutionsList;

        [Inject]
        public void Init(SubstitutionConfigProvider substitutionConfigProvider)
        {
            this.substitutionConfigProvider = substitutionConfigProvider;
        }

        public void SetReelSymbolReplacements(List<string> reelReplacementSymbols)
        {
            this.replacementSymbolList = reelReplacementSymbols;
        }

        public void SetReelReplacements(List<string> reelReplacements)
        {
            this.reelReplacements = reelReplacements;
        }

        public List<string> GetReelReplacements()
        {
            return reelReplacements;
        }

        /// <summary>
        /// Returns false until SetReelReplacements has stored a non-null list. After that it checks
        /// for an exact match in the list from SetReelSymbolReplacements, which must then also be
        /// set.
        /// </summary>
        public bool IsReplacementSymbol(string symbolId)
        {
            if (reelReplacements == null)
            {
                return false;
            }

            return replacementSymbolList.Exists(replacement => replacement == symbolId);
        }

        /// <summary>
        /// No bounds check: an unset list or an out-of-range reel throws.
        /// </summary>
        public string GetReplacmentSymbol(int reelIndex)
        {
            return reelReplacements[reelIndex];
        }
        
		/// <summary>
		/// Always reads from the config provider, not from the spin list set by
		/// SetSpinSubstitution.
		/// </summary>
		public List<SubstitutionVO> GetSubstitutionList()
        {
            return substitutionConfigProvider.GetSubstitutionList();
        }

        /// <summary>
        /// Matches on Name and is false while no spin list has been set.
        /// </summary>
        public bool IsSubstitutionSymbol(string symbolId)
        {
            if (reelSubstitutionsList != null)
            {
                if (!reelSubstitutionsList.Exists(substitutionSymbol => substitutionSymbol.Name == symbolId))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public void SetSpinSubstitution(List<SubstitutionVO> substitutions)
        {
            reelSubstitutionsList = substitutions;
        }

        /// <summary>
        /// Goes through the spin entries in order. For the first entry with this ReelIndex whose
        /// Multiplier equals a config entry's Multiplier, it returns that config entry's
        /// SubstitutionName. The incoming symbolId is only the fallback. Example: spin entry
        /// {ReelIndex 2, Multiplier 3} and a config entry with Multiplier 3 give that entry's name
        /// for reel 2.
        /// </summary>
        public string GetSubstitutionSymbol(string symbolId, int reelIndex)
        {
            if (reelSubstitutionsList != null)
            {
                foreach (SubstitutionVO substitutionVo in reelSubstitutionsList)
                {
                    if (substitutionVo.ReelIndex == reelIndex)
                    {
                        foreach (SubstitutionVO substitutionVoInConfig in substitutionConfigProvider.GetSubstitutionList())
                        {
                            if (substitutionVoInConfig.Multiplier == substitutionVo.Multiplier)
                            {
                                return substitutionVoInConfig.SubstitutionName;
                            }
                        }
                    }
                }
            }
            return symbolId;
        }

        public void ClearSubstitutionSymbols()
        {
            if (reelSubstitutionsList != null)
            {
                // Empties the stored list in place. Because it is the caller's own list, the
                // caller sees it empty too.
                reelSubstitutionsList.Clear();
            }
        }
    }
}
