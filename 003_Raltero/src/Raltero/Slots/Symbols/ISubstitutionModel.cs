/*
 * Stores the current spin's symbol substitutions and the reel replacement list, each set and read
 * back as a whole list.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Symbols {
    public interface ISubstitutionModel {
        void SetSpinSubstitutions(List<SubstitutionVO> substitutionsList);
        List<SubstitutionVO> GetSpinSubstitutions();
        void SetReelReplacements(List<string> reelReplacements);
        List<string> GetReelReplacements();
    }
}
