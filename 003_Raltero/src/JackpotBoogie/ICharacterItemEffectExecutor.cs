/*
 * Shows an effect for a StackedCamerasGroup and returns its GameObject; pass that object to
 * RemoveEffect to take it away.
 */
using RALTERO.Game;
using UnityEngine;

namespace JackpotBoogie
{
    public interface ICharacterItemEffectExecutor
    {
        GameObject ShowEffect(StackedCamerasGroup tag, params object[] parameters);
        void RemoveEffect(GameObject effect);
    }
}
