/*
 * Requests a show with two ints and is told back through NotifyCompleted.
 */
using System;
using UnityEngine;
using Raltero.Slots.Audio;
using Raltero.Slots.Signals;

namespace Raltero.Slots.GameFeatures.Freespins {
   public interface IFreeSpinsAwardedPM {
      event Action <int, int> ShowRequested;
      void NotifyCompleted();
   }
}
