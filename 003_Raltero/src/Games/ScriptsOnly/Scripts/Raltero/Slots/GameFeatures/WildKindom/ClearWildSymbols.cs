/*
 * Raises OnClearWild whenever ClearWildSigns is called. The empty default delegate lets it fire
 * with no subscribers.
 */
using System;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class ClearWildSymbols : IClearWildSymbols
    {
        public event Action OnClearWild = delegate { };

        public void ClearWildSigns()
        {
            OnClearWild();
        }
    }
}
