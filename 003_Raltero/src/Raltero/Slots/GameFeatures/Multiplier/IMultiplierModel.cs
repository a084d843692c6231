/*
 * Returns a multiplier amount and the list of multiplier entries.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Multiplier {
  public interface IMultiplierModel {
    int GetMultiplierAmount();

    List<MultiplierVO> GetMultipliers();
  }
}
