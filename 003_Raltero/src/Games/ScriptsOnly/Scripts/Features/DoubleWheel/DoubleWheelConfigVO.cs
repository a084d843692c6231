/*
 * Serializable wheel value lists; StartDoubleWheelTask uses both counts for the two wheels and
 * scales wofWheelValues into labels.
 */
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    [System.Serializable]
    public class DoubleWheelConfigVO
    {
        public List<int> wofWheelValues = new List<int>();
        public List<long> multiplierWheelValues = new List<long>();
    }
}
