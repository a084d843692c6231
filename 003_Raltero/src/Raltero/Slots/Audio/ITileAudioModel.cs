/*
 * Registers a string-keyed AudioClip map for one tile symbol set.
 */
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Audio {
   public interface ITileAudioModel {
      void RegisterTileAudioSet(TileSymbolSets id, Dictionary<string, AudioClip> audioMap);
   }
}
