/*
 * Accepts an AnimationDrivenAudioVO to add as feature audio.
 */
using UnityEngine;

namespace Raltero.Slots.Audio {
  public interface IAddFeatureAudio {
    void AddAnimationDrivenFeatureAudio(AnimationDrivenAudioVO audio);
  }
}
