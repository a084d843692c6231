/*
 * Shows the free spins reward display and raises Completed.
 */
using System;
using UnityEngine;
using Raltero.Slots.Balance.Rollup.Executors;

namespace Raltero.Slots.GameFeatures.Freespins {
   public interface IFreeSpinsRewardExecutor {
      void Show();
      event Action Completed;
   }
}
