/*
 * Stands in for a multiplier model when a game has no multipliers: it reports an amount of 0 and a
 * new, empty list on each call.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Multiplier;

namespace Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameFeatures.Multiplier
{
    public class DefaultMultiplierModel : IMultiplierModel
    {
        public int GetMultiplierAmount()
        {
            return 0;
        }

        public List<MultiplierVO> GetMultipliers()
        {
            return new List<MultiplierVO>();
        }
    }
}
