/*
 * Declares two empty exception types that carry nothing beyond the base Exception.
 */
using System;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusGetStatusException : Exception
    {
        public HourlyBonusGetStatusException() : base()
        {
        }
    }


    public class HourlyBonusClaimException : Exception
    {
        public HourlyBonusClaimException() : base()
        {
        }
    }
}
