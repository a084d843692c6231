/*
 * Keeps one TileViewFactory per tile symbol set and sends Create to the selected set; choosing a
 * different set changes which prefabs are built for every later tile. Each child factory receives
 * the optional symbol set and pool container given to the constructor. Base is selected during
 * construction, so a Base map is required. Dispose drops listeners, disposes each child factory
 * and empties the map.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Tiles.Factories
{
    public class TileViewAbstractFactory : ITileViewFactory, IDisposable, ITileSetSelector, ITileSetModel
    {
        protected Dictionary<TileSymbolSets, ITileViewFactory> factories = new Dictionary<TileSymbolSets, ITileViewFactory>();

        protected TileSymbolSets currentTileSet;
        protected GameSymbolsSet _symbolSet;

        public event Action OnSelectedTileSet;

        public TileViewAbstractFactory(List<GameSymbolPrefabMap> availableTileSets,
                                       IInstantiator instantiator,
                                       [InjectOptional] GameSymbolsSet symbolSet = null,
                                       [InjectOptional] Transform poolContainer = null)
        {
            // This must come before CreateFactories, because that method passes _symbolSet into
            // every TileViewFactory.
            _symbolSet = symbolSet;
            CreateFactories(availableTileSets, instantiator, poolContainer);
            SelectTileSet(TileSymbolSets.Base);
        }

        public void SelectTileSet(TileSymbolSets setId)
        {
            if (!factories.ContainsKey(setId))
            {
                throw new TileSymbolSetNotFoundException("Attempted to switch to a Tile Set that either doesn't exist or was never registered.");
            }
            currentTileSet = setId;
            OnSelectedTileSet?.Invoke();
        }

        public TileView Create(string reelSymbolsId, int index)
        {
            return factories[currentTileSet].Create(reelSymbolsId, index);
        }

        /// <summary>
        /// The base constructor calls this method. An override therefore runs before the subclass
        /// constructor body has executed, and can only rely on state set earlier.
        /// </summary>
        protected virtual void CreateFactories(List<GameSymbolPrefabMap> availableTileSets, IInstantiator instantiator, Transform container = null)
        {
            foreach (var prefabMap in availableTileSets)
            {
                var factory = new TileViewFactory(new ReelSymbolFactory(prefabMap.PrefabMap, instantiator), _symbolSet, container);
                // If two maps share an Id, the later one silently replaces the earlier.
                factories[prefabMap.Id] = factory;
            }
        }

        public TileSymbolSets GetCurrentTileSymbolSet()
        {
            return currentTileSet;
        }

        public void Dispose()
        {
            OnSelectedTileSet = null;
            // Each child factory is disposed before the dictionary is cleared; without this loop,
            // their resources would be left undisposed.
            foreach (var o in factories)
            {
                o.Value.Dispose();
            }
            factories.Clear(); 
        }
    }
}
