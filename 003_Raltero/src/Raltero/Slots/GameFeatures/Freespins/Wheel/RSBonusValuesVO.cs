/*
 * Immutable pair of free-spins count and multiplier, set once in the constructor and read by
 * RSBonusWheel to place its discs.
 */
using Raltero.Slots.Configuration.BigWin;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Wheel
{
    public class RSBonusValuesVO
    {
        public int FreeSpinsValue { get; private set; }
        public int MultipliersValue { get; private set; }

        public RSBonusValuesVO(int freeSpinsValue, int multipliersValue)
        {
            FreeSpinsValue = freeSpinsValue;
            MultipliersValue = multipliersValue;
        }
    }
}
