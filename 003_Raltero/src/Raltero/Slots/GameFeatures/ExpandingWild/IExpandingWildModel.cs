/*
 * Returns wild coordinates as a list of Vector2.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.ExpandingWild {
  public interface IExpandingWildModel {
    List<Vector2> GetWildCoords();
  }
}
