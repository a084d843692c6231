/*
 * Registers and looks up AudioClips by enum or string id, one at a time or as an array of
 * string-keyed pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Audio {
  public interface IAudioClipModel {
    AudioClip GetAudioClip(Enum soundID);
    AudioClip GetAudioClip(string soundID);
    void RegisterAudioClip(Enum soundId, AudioClip audioClip);
    void RegisterAudioClip(string soundId, AudioClip audioClip);
    void RegisterPair(KeyValuePair<string, AudioClip>[] pairs);
  }
}
