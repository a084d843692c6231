/*
 * Delegate for a parameterless call that returns an AudioClip.
 */
using UnityEngine;

namespace Raltero.Slots.Audio.Tasks {
  public delegate AudioClip AudioClipProvider();
}
