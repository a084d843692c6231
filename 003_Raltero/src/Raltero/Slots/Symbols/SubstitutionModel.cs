/*
 * Holds per-spin substitution data. Each set replaces the substitution list as a whole, while reel
 * replacements are queued and read back oldest first, one list per get.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Symbols
{
    public class SubstitutionModel : ISubstitutionModel
    {
        private List<SubstitutionVO> substitutionList = new List<SubstitutionVO>();
        private Queue<List<string>> reelReplacements = new Queue<List<string>>();

        public void SetSpinSubstitutions(List<SubstitutionVO> substitutionsList)
        {
            substitutionList = substitutionsList;
        }

        public List<SubstitutionVO> GetSpinSubstitutions()
        {
            return substitutionList;
        }

        public void SetReelReplacements(List<string> reelReplacements)
        {
            this.reelReplacements.Enqueue(reelReplacements);
        }

        public List<string> GetReelReplacements()
        {
            // Dequeue throws InvalidOperationException when nothing is queued, so each get needs
            // an earlier set.
            return reelReplacements.Dequeue();
        }
    }
}
