/*
 * Multiplier selection that returns the grid coordinates of every multiplier in the model, so all
 * of them animate alongside each win line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Raltero.Slots.GameFeatures.Multiplier;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class AnimateAllMultipliers : IAnimateMultiplierPM
    {
        public List<Vector2> GetMultipliers(IMultiplierModel multiplierModel)
        {
            return multiplierModel.GetMultipliers().Select(x => x.Coordinates).ToList();
        }
    }
}
