/*
 * Requests a show carrying a long amount and is told back through NotifyCompleted.
 */
using System;
using Raltero.Slots.Signals;
using UnityEngine;
using Raltero.Slots.Audio;

namespace Raltero.Slots.GameFeatures.Freespins {
   public interface IFreeSpinsRewardPM {
      event Action<long> ShowRequested;
      void NotifyCompleted();
   }
}
