/*
 * Turns a symbol ID into a new GameObject by looking up the prefab registered for that ID and
 * handing it to the injected Zenject instantiator. The list of IDs is copied once from the map's
 * keys, while the map itself is kept for later lookups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Raltero.Slots.Tiles.Factories.Exceptions;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Tiles.Factories
{
    /// <summary>
    /// Factory <see href="https://en.wikipedia.org/wiki/Factory_(object-oriented_programming)"/> to pump
    /// reel symbols which are instances of prefabs i prefab map 
    /// </summary>
    public class ReelSymbolFactory : IReelSymbolFactory
    {
        ReadOnlyCollection<string> symbolIDs;
        
        IInstantiator instantiator;
        Dictionary<string, GameObject> prefabMap;
        
        public ReadOnlyCollection<string> SymbolIDs{
            get{ return symbolIDs; }
        }

        public ReelSymbolFactory(Dictionary<string, GameObject> prefabMap, IInstantiator instantiator)
        {
            // A new list is built from the keys, so SymbolIDs shows the map as it was at
            // construction, whereas Create still reads the live map.
            symbolIDs = new List<string>(prefabMap.Keys).AsReadOnly();
            this.instantiator = instantiator;
            this.prefabMap = prefabMap;
        }

        public GameObject Create(string reelSymbolsId)
        {
            if (prefabMap.ContainsKey(reelSymbolsId))
            {
                GameObject prefab = prefabMap[reelSymbolsId];
                return instantiator.InstantiatePrefab(prefab);
            }

            // An unknown ID throws instead of returning null, so a caller never receives a missing
            // tile.
            throw new ReelSymbolInPrefabMapNotFoundException("Symbol ID " + reelSymbolsId + " not found in prefab map");
        }
    }
}
