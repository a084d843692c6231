/*
 * Serializable setting giving the number of prizes on the money wheel.
 */
using System;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Data
{
    [Serializable]
    public class MoneyWheelConfiguration
    {
        public int prizesCount;
    }
}
