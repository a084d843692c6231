/*
 * Shows the free spins awarded display and raises Completed.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins {
   public interface IFreeSpinsAwardedExecutor {
      void Show();
      event Action Completed;
   }
}
