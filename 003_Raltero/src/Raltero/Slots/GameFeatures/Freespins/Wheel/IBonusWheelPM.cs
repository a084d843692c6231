/*
 * Returns the bonus wheel's values as an RSBonusValuesVO.
 */
#region

using Raltero.Slots.Signals;
using UnityEngine;

#endregion

namespace Raltero.Slots.GameFeatures.Freespins.Wheel {
  public interface IBonusWheelPM {
    RSBonusValuesVO GetBonusValues();
  }
}
