/*
 * Chooses which substitution list applies: the free-spins list while the free-spins model reports
 * being in, entering or exiting free spins, and the normal list otherwise.
 */
using Raltero.Slots.Services.Providers;
using System.Collections.Generic;

namespace Raltero.Slots.Symbols
{
    public class SubstitutionConfigProvider
    {
        private List<SubstitutionVO> substitutionList;
        private List<SubstitutionVO> freespinsSubstitutionList;

        private IFreeSpinsModel freespinsModel;

        public SubstitutionConfigProvider(IFreeSpinsModel freespinsModel, List<SubstitutionVO> substitutionList, List<SubstitutionVO> freespinsSubstitutionList)
        {
            // The lists are kept as the references passed in, so later changes to them are visible
            // here.
            this.substitutionList = substitutionList;
            this.freespinsSubstitutionList = freespinsSubstitutionList;
            this.freespinsModel = freespinsModel;
        }

        public List<SubstitutionVO> GetSubstitutionList()
        {
            // If the free-spins list is empty, the normal list is used in every state, including
            // free spins.
            if(freespinsSubstitutionList.Count > 0)
            {
                if (freespinsModel.IsInFreespins || freespinsModel.IsEnteringFreespins || freespinsModel.IsExitingFreeSpins)
                {
                    return freespinsSubstitutionList;
                }
            }

            return substitutionList;
        }
    }
}
