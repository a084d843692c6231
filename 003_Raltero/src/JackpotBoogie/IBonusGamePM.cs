/*
 * Events announcing a bonus game's start and its completion to subscribers.
 */
using RALTERO.Slots;
using System;

namespace JackpotBoogie
{
    public interface IBonusGamePM
    {
        event Action OnStartBonusGame;
        event Action OnCompleteBonusGame;
    }
}
