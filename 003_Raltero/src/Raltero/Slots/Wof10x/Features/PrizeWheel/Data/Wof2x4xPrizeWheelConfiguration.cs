/*
 * A serializable list of wheel prize values, indexed by wheel position.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Data
{
    [Serializable]
    public class Wof2x4xPrizeWheelConfiguration
    {
        public List<int> wheelPrizes;
    }
}
