/*
 * Immutable record of one substitution: the symbol name, what it becomes, a reel index, a
 * multiplier and a grid coordinate.
 */
using UnityEngine;

namespace Raltero.Slots.Symbols
{
    public class SubstitutionVO
    {
        public string Name { get; private set; }
        public string SubstitutionName { get; private set; }
        public int ReelIndex { get; private set; }
        public int Multiplier { get; private set; }
        public Vector2 Coord { get; private set; }

        public SubstitutionVO(string name, string substitutionName, int substituionCounter, int multiplier, Vector2 coord)
        {
            Name = name;
            SubstitutionName = substitutionName;
            // The constructor's counter argument is stored as the reel index.
            ReelIndex = substituionCounter;
            Multiplier = multiplier;
            Coord = coord;
        }
    }
}
