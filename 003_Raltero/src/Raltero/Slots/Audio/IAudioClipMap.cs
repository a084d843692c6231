/*
 * Returns enum-keyed AudioClip pairs for a struct, IConvertible type T.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Audio {
  public interface IAudioClipMap {
    KeyValuePair<Enum, AudioClip>[] GetValues<T>() 
      where T : struct, IConvertible;
  }
}
