/*
 * Runtime settings for the mystery feature, built from plain values: the stackable symbol list,
 * reveal sounds for winning and non-winning outcomes, three prefabs with their pool sizes, and an
 * instantiator. Besides returning the stored values, it creates objects on request through the
 * instantiator: either an empty named GameObject or a new instance of one of the three prefabs,
 * returned as its view component. Each factory call produces a new instance; nothing here caches
 * or pools them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameFeatures.Mystery.View;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Mystery.Config
{
    public class MysteryConfig
    {
        /// <summary>
        /// Parsed once in the constructor. IsStackable matches entries exactly and
        /// case-sensitively.
        /// </summary>
        readonly List<string> _stackableSymbols;
        readonly List<AudioClipVolume> _revealToWinSounds;
        readonly List<AudioClipVolume> _revealToNoWinSounds;
        readonly GameObject _bigSymbolPrefab,
                            _smallSymbolPrefab,
                            _multiplierSymbolPrefab;
        readonly int _bigMirrorPoolSize;
        readonly int _smallMirrorPoolSize;
        readonly int _multiplierPoolSize;
        readonly IInstantiator _instantiator;

        public MysteryConfig(string stackableSymbols,
                             List<AudioClipVolume> revealToWinSounds,
                             List<AudioClipVolume> revealToNoWinSounds,
                             GameObject bigSymbolPrefab,
                             GameObject smallSymbolPrefab,
                             GameObject multiplierSymbolPrefab,
                             int bigMirrorPoolSize,
                             int smallMirrorPoolSize,
                             int multiplierPoolSize,
                             IInstantiator instantiator)
        {
            // Split keeps whitespace and empty entries. For example, "A, B" yields "A" and " B",
            // so " B" matches while "B" does not. A null or empty string gives an empty list, so
            // no symbol is stackable.
            _stackableSymbols      = !string.IsNullOrEmpty( stackableSymbols ) ? stackableSymbols.Split( ',' ).ToList() : new List<string>();
            _multiplierSymbolPrefab = multiplierSymbolPrefab;
            _revealToNoWinSounds    = revealToNoWinSounds;
            _revealToWinSounds      = revealToWinSounds;
            _smallSymbolPrefab      = smallSymbolPrefab;
            _bigSymbolPrefab        = bigSymbolPrefab;
            _instantiator           = instantiator;
            _bigMirrorPoolSize      = bigMirrorPoolSize;
            _multiplierPoolSize     = multiplierPoolSize;
            _smallMirrorPoolSize    = smallMirrorPoolSize;
        }

        public AudioClipVolume RevealSound(bool isWin)
        {
            var audioClips = isWin ? _revealToWinSounds : _revealToNoWinSounds;
            // The int overload of Random.Range excludes its upper bound, so with 3 clips the index
            // is 0, 1 or 2. An empty list returns null, and callers must handle having no sound.
            return audioClips.Count > 0 ? audioClips[UnityEngine.Random.Range( 0, audioClips.Count )] : null;
        }

        public GameObject GameObject(string name)
        {
            // Creates a new empty object on every call.
            return _instantiator.CreateEmptyGameObject( name );
        }

        public BigMirrorView BigMirrorPrefab()
        {
            // InstantiatePrefabForComponent creates a new prefab instance through Zenject and
            // returns its component of the given type, so the prefab must carry a BigMirrorView.
            return _instantiator.InstantiatePrefabForComponent<BigMirrorView>( _bigSymbolPrefab );
        }

        public MysteryTileView SmallMirrorPrefab()
        {
            // The small symbol prefab must carry a MysteryTileView.
            return _instantiator.InstantiatePrefabForComponent<MysteryTileView>( _smallSymbolPrefab );
        }

        public MultiplierTileView MultiplierPrefab()
        {
            // The multiplier prefab must carry a MultiplierTileView.
            return _instantiator.InstantiatePrefabForComponent<MultiplierTileView>( _multiplierSymbolPrefab );
        }

        public int BigMirrorPoolSize => _bigMirrorPoolSize;

        public int SmallMirrorPoolSize => _smallMirrorPoolSize;

        public int MultiplierPoolSize => _multiplierPoolSize;

        public bool IsStackable(string symbolID)
        {
            // A linear search over the parsed IDs, exact and case-sensitive.
            return _stackableSymbols.Contains( symbolID );
        }
    }
}
