/*
 * Stores symbol sound clips grouped by tile symbol set and answers clip lookups for whichever set
 * the tile set model reports as current. Each set can be registered only once. A lookup that
 * misses the set or the symbol logs a warning and returns a shared silent clip, so a miss yields a
 * clip rather than null.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Logging;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

// Empty clip placeholder needed during early stage of development so slot can be played without having all SFX ready

namespace Raltero.Slots.Audio
{
    public class DuplicateTileAudioRegisteredException : Exception
    {
        public DuplicateTileAudioRegisteredException(string message) : base(message)
        {
        }
    }

    public class TileAudioModel : ITileAudioModel, ITileAudioProvider
    {
        private readonly Dictionary<TileSymbolSets, Dictionary<string, AudioClip>> tileAudioSets;
        private readonly ITileSetModel tileSetModel;
        private static AudioClip EMPTY_CLIP;

        public TileAudioModel(ITileSetModel tileSetModel)
        {
            tileAudioSets = new Dictionary<TileSymbolSets, Dictionary<string, AudioClip>>();
            this.tileSetModel = tileSetModel;
        }

        public AudioClip GetAudioForSymbol(string symbolId)
        {
            // The current set is read on every call, so switching tile sets changes which map
            // answers without registering anything again.
            var tileSet = tileSetModel.GetCurrentTileSymbolSet();

            if (tileAudioSets.ContainsKey(tileSet))
            {
                if (tileAudioSets[tileSet].ContainsKey(symbolId))
                {
                    return tileAudioSets[tileSet][symbolId];
                }
                else
                {
                    Log.WARNING("No sound registered for symbol ID \"{0}\" in Tile Set \"{1}\"", symbolId, tileSet);
                    return GetEmptyClip();
                }
            }

            Log.WARNING("No sound registered for symbol ID \"{0}\" in Tile Set \"{1}\"", symbolId, tileSet);
            return GetEmptyClip();
        }

        public void RegisterTileAudioSet(TileSymbolSets id, Dictionary<string, AudioClip> audioMap)
        {
            if (!tileAudioSets.ContainsKey(id))
            {
                // The dictionary is stored by reference, so later changes the caller makes to it
                // show up in lookups.
                tileAudioSets[id] = audioMap;
            }
            else
            {
                throw new DuplicateTileAudioRegisteredException(
                    "A set of AudioClips has already been registered for the TileSymbolSet id: " + id);
            }
        }

        private AudioClip GetEmptyClip()
        {
            // Created once on first need and shared by all instances through the static field: one
            // sample, one channel, at a frequency of 1000.
            if (EMPTY_CLIP == null)
            {
                EMPTY_CLIP = AudioClip.Create("Empty", 1, 1, 1000, false);
            }

            return EMPTY_CLIP;
        }
    }
}
