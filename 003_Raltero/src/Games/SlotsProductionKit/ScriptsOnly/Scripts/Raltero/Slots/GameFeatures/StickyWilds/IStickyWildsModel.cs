/*
 * Stores sticky wild GameObjects keyed by Vector2 coordinate. It offers lookup, a presence check,
 * clearing, and a call that shows all of them.
 */
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
    public interface IStickyWildsModel
    {
        void SaveStickyWild(Vector2 wildCoords, GameObject stickyWildGameObject);
        bool ContainsWildAt(Vector2 wildCoords);
        GameObject GetWildAtCoord(Vector2 wildCoords);
        void Clear();
        void ShowAll();        
    }
}
