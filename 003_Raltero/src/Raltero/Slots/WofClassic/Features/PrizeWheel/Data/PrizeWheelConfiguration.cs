/*
 * Serializable list of wheel multipliers, indexed by a spin's id.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Data
{
    [Serializable]
    public class PrizeWheelConfiguration
    {
        public List<int> wheelPrizes;
    }
}
