/*
 * Returns a list of Vector2 values for the multipliers of a given IMultiplierModel.
 */
using Raltero.Slots.GameFeatures.Multiplier;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines {
    public interface IAnimateMultiplierPM {
        List<Vector2> GetMultipliers( IMultiplierModel multiplierModel );
    }
}
