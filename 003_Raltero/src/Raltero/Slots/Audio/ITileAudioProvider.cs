/*
 * Returns the AudioClip for a tile symbol given its id.
 */
using UnityEngine;

namespace Raltero.Slots.Audio {
   public interface ITileAudioProvider {
      AudioClip GetAudioForSymbol(string symbolId);
   }
}
