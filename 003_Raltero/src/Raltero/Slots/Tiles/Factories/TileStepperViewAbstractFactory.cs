/*
 * Keeps one TileStepperViewFactory per tile symbol set, each built over its own ReelSymbolFactory,
 * and sends every Create to the set that is currently selected, so the whole symbol art can be
 * swapped at once. The constructor builds all the factories and then selects Base, so a Base map
 * must be among those passed in or construction throws. SelectTileSet checks the ID, stores it and
 * raises OnSelectedTileSet.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles.Factories.Stepper;
using Raltero.Slots.Tiles.Overrides;
using Raltero.Slots.Tiles.Stepper;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Tiles.Factories
{
    public class TileStepperViewAbstractFactory : ITileStepperViewFactory, ITileSetSelector, ITileSetModel, IDisposable
    {
        private Dictionary<TileSymbolSets, ITileStepperViewFactory> _factories = new Dictionary<TileSymbolSets, ITileStepperViewFactory>();
        private TileSymbolSets _tileSymbolSet;
        
        public event Action OnSelectedTileSet;

        public TileStepperViewAbstractFactory(List<GameSymbolPrefabMap> availableTileSets, IInstantiator instantiator)
        {
            CreateFactories(availableTileSets, instantiator);
            SelectTileSet(TileSymbolSets.Base);
        }

        public void SelectTileSet(TileSymbolSets setId)
        {
            if (!_factories.ContainsKey(setId))
            {
                throw new TileSymbolSetNotFoundException("Attempted to switch to a Tile Set that either doesn't exist or was never registered.");
            }
            _tileSymbolSet = setId;
            OnSelectedTileSet?.Invoke();
        }
        
        public TileStepperView Create(string reelSymbolsId, int index)
        {
            // Reads the dictionary by indexer, so once Dispose has cleared it this throws
            // KeyNotFoundException.
            return _factories[_tileSymbolSet].Create(reelSymbolsId, index);
        }
        
        private void CreateFactories(List<GameSymbolPrefabMap> availableTileSets, IInstantiator instantiator)
        {
            foreach (var prefabMap in availableTileSets)
            {
                var factory = new TileStepperViewFactory(new ReelSymbolFactory(prefabMap.PrefabMap, instantiator));
                // Assigns by indexer, so a later map with the same Id replaces an earlier one
                // without any error.
                _factories[prefabMap.Id] = factory;
            }
        }

        public TileSymbolSets GetCurrentTileSymbolSet()
        {
            return _tileSymbolSet;
        }

        public void Dispose()
        {
            OnSelectedTileSet = null;
            _factories.Clear(); 
        }
    }
}
