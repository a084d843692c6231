/*
 * Plain data holders for a prize amount and type, and an instant prize.
 */
using UnityEngine;

namespace Raltero.Modules.HourlyBonus
{
    public class Prize
    {
        public int Value;
        public string RewardType;
    }


    public class HourlyPrizes
    {
        public Prize InstantPrize;
    }
}
