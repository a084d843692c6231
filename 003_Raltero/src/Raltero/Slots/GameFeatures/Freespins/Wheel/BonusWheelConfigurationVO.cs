/*
 * Serialized lists of wheel segment values, each in clockwise order, which RSBonusWheel searches
 * for a value's index.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Raltero.Slots.GameFeatures.Freespins.Wheel
{
    [System.Serializable]
    public class BonusWheelConfigurationVO
    {
        public List<int> MultiplierValuesInClockWiseOrder;
        public List<int> FreeSpinsValuesInClockWiseOrder;
    }
}
