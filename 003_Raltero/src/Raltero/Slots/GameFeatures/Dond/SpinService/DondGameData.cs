/*
 * Holds one round of the game: my case's amount and the ordered phases, each with the banker's
 * offer and the case amounts opened in that phase, which the controller consumes front to back.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Dond.SpinService
{
    public class DondGameData
    {
        public long myCase;
        public List<Phase> phases;
        
        public class Phase
        {
            public long offer;
            public List<long> openCases;
            public string phaseId;
            public int phaseNumber;
            public string hash;
        }
    }
}
