/*
 * Read-only bonus game inputs: betAmount as a long and auxValue as a float.
 */
using RALTERO.Game.Settings;
using RALTERO.Slots;
using UnityEngine;

namespace JackpotBoogie
{
    public interface IBonusGameParams
    {
        long betAmount { get; }
        float auxValue { get; }
    }
}
