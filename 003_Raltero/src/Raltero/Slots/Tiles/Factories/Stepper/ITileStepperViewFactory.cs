/*
 * Creates stepper tile views from a symbol id and an index.
 */
using UnityEngine;

namespace Raltero.Slots.Tiles.Factories.Stepper {
    public interface ITileStepperViewFactory  {
        Raltero.Slots.Tiles.Stepper.TileStepperView Create(string reelSymbolsId, int index);
	}
}
