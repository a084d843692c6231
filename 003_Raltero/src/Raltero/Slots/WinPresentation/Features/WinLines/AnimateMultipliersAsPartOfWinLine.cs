/*
 * Multiplier selection that always returns an empty list, so no separate multiplier tiles join the
 * win-line animations.
 */
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.GameFeatures.Multiplier;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class AnimateMultipliersAsPartOfWinLine : IAnimateMultiplierPM
    {
        public List<Vector2> GetMultipliers(IMultiplierModel multiplierModel)
        {
            return new List<Vector2>();
        }
    }
}
