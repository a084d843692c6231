/*
 * Holds the sticky wild GameObjects keyed by grid coordinate. The sticky wild tasks add, hide,
 * reactivate and destroy them through this model.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{

    public class StickyWildsModel : IStickyWildsModel
    {
        private Dictionary<Vector2, GameObject> _storedStickies = new Dictionary<Vector2, GameObject>();
        
        public void SaveStickyWild(Vector2 wildCoords, GameObject stickyWildGameObject)
        {
            // Dictionary.Add throws on a coordinate that is already stored, so callers check
            // ContainsWildAt first.
            _storedStickies.Add(wildCoords, stickyWildGameObject);
        }

        public bool ContainsWildAt(Vector2 wildCoords)
        {
            return _storedStickies.ContainsKey(wildCoords);
        }

        public GameObject GetWildAtCoord(Vector2 wildCoords)
        {
            return _storedStickies[wildCoords];
        }

        public void Clear()
        {
            foreach (var wildCoord in _storedStickies.Keys)
            {
                // Destroy only schedules removal for the end of the frame, and the loop only reads
                // the dictionary. The Clear after the loop is the sole change to the collection.
                UnityEngine.Object.Destroy(_storedStickies[wildCoord]);
            }
            
            _storedStickies.Clear();
        }

        public void ShowAll()
        {
            foreach (var wild in _storedStickies.Values)
            {
                wild.SetActive(true);
            }
        }
    }
}
