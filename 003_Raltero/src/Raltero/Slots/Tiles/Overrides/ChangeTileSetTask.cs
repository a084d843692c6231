/*
 * A task registered as ChangeTileSet that matches the tile set to the upcoming game mode:
 * FREESPINS selects FreeSpins, BASEGAME selects Base, and any other state leaves the set as it is.
 * Complete is called in every case.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

using Raltero.Slots.Tiles.Factories;
using Zenject;
namespace Raltero.Slots.Tiles.Overrides
{
    [SPKTask("ChangeTileSet")]
    public class ChangeTileSetTask : AbstractTask
    {
        ITileSetSelector tileSetSelector;
        ISpinDataProvider spinDataProvider;

        [Inject]
        public void Init(ITileSetSelector tileSetSelector, ISpinDataProvider spinDataProvider)
        {
            this.tileSetSelector = tileSetSelector;
            this.spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {

            // The check compares strings with the enum member names, so NextGameState must be
            // exactly "FREESPINS" or "BASEGAME" to cause a switch.
            if (spinDataProvider.NextGameState == GameModeEnum.FREESPINS.ToString())
            {
                tileSetSelector.SelectTileSet(TileSymbolSets.FreeSpins);
            }
            else if (spinDataProvider.NextGameState == GameModeEnum.BASEGAME.ToString())
            {
                tileSetSelector.SelectTileSet(TileSymbolSets.Base);
            }

            Complete();
        }
    }
}
