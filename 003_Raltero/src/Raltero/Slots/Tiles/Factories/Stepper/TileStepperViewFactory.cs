/*
 * Builds stepper tiles without pooling: each call makes a new symbol GameObject, adds a
 * TileStepperView to it and initialises it with the index and symbol ID.
 */
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Stepper;

namespace Raltero.Slots.Tiles.Factories.Stepper
{
    public class TileStepperViewFactory : ITileStepperViewFactory
    {
        private IReelSymbolFactory _symbolFactory;
        public TileStepperViewFactory(IReelSymbolFactory reelSymbolsFactory)
		{
			_symbolFactory = reelSymbolsFactory;
		}

		public TileStepperView Create(string reelSymbolsId, int index)
		{
			TileStepperView tile = _symbolFactory.Create(reelSymbolsId).AddComponent<TileStepperView>();
			tile.Init(index, reelSymbolsId);
			return tile;
		}
    }
}
