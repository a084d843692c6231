/*
 * Events that tell listeners to run or to stop the flying coins effect.
 */
using System;

namespace JackpotBoogie.FlyingTokens
{
    public interface IFlyingTokensPM
    {
        event Action RunFlyingCoins;
        event Action StopFlyingCoins;
    }
}
