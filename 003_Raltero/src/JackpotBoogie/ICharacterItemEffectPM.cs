/*
 * Raises OnShowEffect to ask listeners to show a character item effect.
 */
using System;
using RALTERO.Game;

namespace JackpotBoogie
{
    public interface ICharacterItemEffectPM
    {
        event Action OnShowEffect;
    }
}
